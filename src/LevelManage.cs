/*
 * Sets up either first-person or third-person play at scene start, based on the PlayerPrefs key
 * "GamePlayType". OnPoint writes 1 there before it reloads StoryMode. This branch then switches to
 * the FPS rig at FPSposition, waits three seconds, activates every soldier and writes 2, so later
 * loads take the third-person setup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelManage : MonoBehaviour {
    public GameObject FPS;
    public GameObject FPSPanel;
    public GameObject TPC;
    public GameObject TPCPanel;
    public GameObject Camera;
    public GameObject Point;
    public GameObject[] Soldiers;
    public Transform FPSposition;
    IEnumerator Start()
    {
        if (PlayerPrefs.GetInt("GamePlayType") == 1)
        {
            Debug.Log("in second game play");
            Point.gameObject.SetActive(true);
            TPC.gameObject.SetActive(false);
            TPCPanel.gameObject.SetActive(false);
            Camera.gameObject.SetActive(false);
            FPS.gameObject.SetActive(true);
            FPS.transform.position = FPSposition.transform.position;
            FPSPanel.gameObject.SetActive(true);
            // WaitForSeconds uses scaled time, so with timeScale at 0 the wait below would not
            // end; this sets it to 1 first.
            Time.timeScale = 1;
            yield return new WaitForSeconds(3f);

            for (int i = 0; i < Soldiers.Length; i++)
            {
                Soldiers[i].gameObject.SetActive(true);
            }
            PlayerPrefs.SetInt("GamePlayType", 2);
        }
        else
        {
            TPC.gameObject.SetActive(true);
            TPCPanel.gameObject.SetActive(true);
            Camera.gameObject.SetActive(true);
            FPS.gameObject.SetActive(false);
            FPSPanel.gameObject.SetActive(false);
        }
    }
    void Update()
    {
    }
}
