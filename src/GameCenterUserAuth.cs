/*
 * Signs the player into Game Center through KTGameCenter and logs the results of its callbacks.
 * Start requests authentication, OnEnable subscribes five handlers after a half-second delay, and
 * OnDisable removes them. When authentication reports back, a second delayed coroutine prints the
 * player's alias, name and id.
 */
using UnityEngine;
using System.Collections;

public class GameCenterUserAuth : MonoBehaviour {
    [TextArea]
    public string leaderBoardId;

	void Start () {
		// Authenticate user for Game center
		KTGameCenter.SharedCenter().Authenticate();
	}
    private void OnEnable()
    {
        // OnEnable runs before Start, so the handlers are attached about half a second after
        // authentication has already been requested. A callback raised before then is not handled
        // here.
        StartCoroutine(RegisterForGameCenter());
    }
	
	void OnDisable () {
        // Removing a handler that was never added leaves the delegate unchanged, so this has no
        // effect if the delayed subscription has not run yet.
        KTGameCenter.SharedCenter().GCUserAuthenticated -= GCAuthentication;
        KTGameCenter.SharedCenter().GCScoreSubmitted -= ScoreSubmitted;
        KTGameCenter.SharedCenter().GCAchievementSubmitted -= AchievementSubmitted;
        KTGameCenter.SharedCenter().GCAchievementsReset -= AchivementsReset;
        KTGameCenter.SharedCenter().GCMyScoreFetched -= MyScoreFetched;
	}

    IEnumerator RegisterForGameCenter()
    {
        yield return new WaitForSeconds(.5f);
        KTGameCenter.SharedCenter().GCUserAuthenticated += GCAuthentication;
        KTGameCenter.SharedCenter().GCScoreSubmitted += ScoreSubmitted;
        KTGameCenter.SharedCenter().GCAchievementSubmitted +=AchievementSubmitted;
        KTGameCenter.SharedCenter().GCAchievementsReset +=AchivementsReset;
        KTGameCenter.SharedCenter().GCMyScoreFetched +=MyScoreFetched;
    }
    void OnGUI()
    {
        if (KTGameCenter.SharedCenter().IsGameCenterAuthenticated())
        {
        }
    }
    public void ShowLeaderboard()
    {
        Debug.Log("Show Leaderboard Called");

        // Opens the leaderboard whose id is set in the inspector field above.
        KTGameCenter.SharedCenter().ShowLeaderboard(leaderBoardId);
    }

    void GCAuthentication(string status)
    {
        print("delegate call back status= " + status);
        // CheckAttributes waits one more second before it reads the player attributes.
        StartCoroutine(CheckAttributes());
    }


    void ScoreSubmitted(string leaderboardId, string error)
    {
        print("score submitted with id " + leaderboardId + " and error= " + error);
    }


    void AchievementSubmitted(string achId, string error)
    {
        print("achievement submitted with id " + achId + " and error= " + error);
    }

    void AchivementsReset(string error)
    {
        print("Achievment reset with error= " + error);
    }


    void MyScoreFetched(string leaderboardId, int score, string error)
    {
        print("My score for leaderboardId= " + leaderboardId + " is " + score + " with error= " + error);
    }


    IEnumerator CheckAttributes()
    {
        yield return new WaitForSeconds(1);
        print(" alias= " + KTGameCenter.SharedCenter().PlayerAlias + " name= " + KTGameCenter.SharedCenter().PlayerName + " id= " + KTGameCenter.SharedCenter().PlayerId);
    }

}
