/*
 * Handles arrival at a parking point in a sequence. The first qualifying trigger marks the point
 * as parked, makes the driver leave the vehicle and lets the on-foot character move for five
 * seconds. It then hides the person, shrinks the reached point to nothing and calls CheckLevel.
 * CheckLevel resets the Timer, activates the next point and advances the shared GameManager.i
 * counter. It also has GamePlayUi complete the level once enough points are reached for the
 * current "LevelInfo".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level1 : MonoBehaviour {
    public GameObject[] Parking_Points;
    public GameObject person;
    bool Check = true;
    bool AdCheck = true;
    bool Parked;
	// Use this for initialization
    private void Start()
    {
       
    }
	
	// Update is called once per frame
    void Update()
    {
       
	}
    IEnumerator OnTriggerEnter(Collider col)
    {
        // Parked is never cleared, so each Level1 component reacts to only one arrival.
        if (!Parked && (col.gameObject.tag == "Player" || col.gameObject.tag == "Vehicle" || col.gameObject.tag == "Bus"))
        {
            Parked = true;
            FindObjectOfType<GameControl>().GetOutVehicle();
            FindObjectOfType<CharacterMovement>().GetComponent<Animator>().enabled = true;
            FindObjectOfType<CharacterMovement>().enabled = true;
            Debug.Log("agay dekho");
            yield return new WaitForSeconds(5f);
            FindObjectOfType<CharacterMovement>().enabled = false;
            FindObjectOfType<CharacterMovement>().GetComponent<Animator>().enabled = false;
            person.gameObject.SetActive(false);
            // i - 1 indexes the point just reached, so i must be at least 1 when this runs.
            Parking_Points[FindObjectOfType<GameManager>().i - 1].transform.localScale = new Vector3(0f, 0f, 0f);
            CheckLevel();
            Check = true;
        }
    }
    public void CheckLevel()
    {
        // Each reached point restarts the countdown at 1 minute 59 seconds.
        FindObjectOfType<Timer>().Minute = 1;
        FindObjectOfType<Timer>().Seconds = 59;
        Debug.Log("hi");
        if (FindObjectOfType<GameManager>().i < Parking_Points.Length)
        {
            if (Check)
            {
                Debug.Log("agayyyyyyyyyyy dekho");
                Parking_Points[FindObjectOfType<GameManager>().i].gameObject.SetActive(true);
            }
            Check = false;
        }
        FindObjectOfType<GameManager>().i++;
        Debug.Log(FindObjectOfType<GameManager>().i);
        // The number of points needed depends on "LevelInfo". With 5 the level completes once i is
        // above 0, with 0 once it is above 1, and with 1 once it is above 2. For example, with
        // LevelInfo 0, i going from 1 to 2 completes the level. AdCheck keeps LevelComplete to one
        // call.
        if (FindObjectOfType<GameManager>().i > 0 && PlayerPrefs.GetInt("LevelInfo") == 5 && AdCheck)
        {
            AdCheck = false;
            FindObjectOfType<GamePlayUi>().LevelComplete();
            Debug.Log("level Complete");
        }
        if (FindObjectOfType<GameManager>().i > 1 && PlayerPrefs.GetInt("LevelInfo") == 0 && AdCheck)
        {
            AdCheck = false;
            FindObjectOfType<GamePlayUi>().LevelComplete();
            Debug.Log("level Complete");
        }
        if (FindObjectOfType<GameManager>().i > 2 && PlayerPrefs.GetInt("LevelInfo") == 1 && AdCheck)
        {

            AdCheck = false;
            FindObjectOfType<GamePlayUi>().LevelComplete();
            Debug.Log("level Complete");
        }
    }
    
}
