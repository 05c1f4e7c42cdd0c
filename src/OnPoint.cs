/*
 * Ends the first story stage when the player or a vehicle enters this trigger. The driver leaves
 * the vehicle, and the on-foot character moves for five seconds. "GamePlayType" is then set to 1
 * and StoryMode reloads, where LevelManage reads that value and switches to first-person play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class OnPoint : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    IEnumerator OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player" || col.gameObject.tag == "Vehicle")
        {
            Debug.Log("in vehicle");
            FindObjectOfType<GameControl>().GetOutVehicle();
            Debug.Log("out vehicle");
            FindObjectOfType<CharacterMovement>().GetComponent<Animator>().enabled = true;
            FindObjectOfType<CharacterMovement>().enabled = true;
            yield return new WaitForSeconds(5f);
            FindObjectOfType<CharacterMovement>().GetComponent<Animator>().enabled = false;
            Debug.Log("level Complete");
            // LevelManage.Start in the reloaded scene reads this value to choose the play mode.
            PlayerPrefs.SetInt("GamePlayType", 1);
            SceneManager.LoadScene("StoryMode");
        }
    }
}
