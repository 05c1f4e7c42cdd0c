/*
 * Counts play time while a level runs and, once stopped, adds it to a running total kept in
 * PlayerPrefs under "finalScore". StopTimer sets the flag that Update checks. On the next frame
 * Update calls SubmitScore once, which saves the new total, posts it to the leaderboard and
 * reports progress on four timed achievements through KTGameCenter. Because the total carries over
 * between sessions, the achievements track accumulated play time in seconds.
 */
using UnityEngine;

public class CountUp : MonoBehaviour
{
    [TextArea]
    public string leaderBoardId;
    [TextArea]
    public string RookieId;
    [TextArea]
    public string EnthusiastId;
    [TextArea]
    public string LoverId;
    [TextArea]
    public string AddictId;
    public bool stopTimerOnLevelComplete;
    public float countUp;
    /// <summary>
    /// Holds the total loaded in Start; GetFloat yields 0 when no total has been saved yet.
    /// </summary>
    float previousScore;
    float finalScore;
    bool once = true;

    /// <summary>
    /// Thresholds in seconds, checked in ascending order. With the defaults they are 10 minutes, 30
    /// minutes, 90 minutes and 5 hours.
    /// </summary>
    public float rookieTime = 600f;
    public float enthusiastTime = 1800f;
    public float loverTime = 5400f;
    public float addictTime = 18000f;

    void Start()
    {
        stopTimerOnLevelComplete = false;
        previousScore = PlayerPrefs.GetFloat("finalScore");
        Debug.Log(" Previous Score Value :  " + previousScore);
    }

    void Update()
    {
        if (!stopTimerOnLevelComplete)
        {
            // Time.deltaTime is scaled by Time.timeScale, so countUp holds game seconds and does
            // not grow while timeScale is 0.
            countUp += Time.deltaTime;
        }
        else
        {
            Debug.Log("Submit Score function called");
            // After the stop, Update enters this branch every frame, so once limits the submission
            // to a single call.
            if (once)
            {
                SubmitScore();
                once = false;
            }
        }
    }

    public void SubmitScore()
    {
        // Adds this session's time to the saved total; for example, 300 saved plus 600 counted
        // gives 900.
        finalScore = previousScore + countUp;
        Debug.Log("Final Score:  " +finalScore);
        PlayerPrefs.SetFloat("finalScore", finalScore);

        KTGameCenter.SharedCenter().SubmitFloatScore(finalScore, 0, leaderBoardId);
        Debug.Log("---Submit Score value after--- " + finalScore);
    
        #region Achievement Logic
        // Each tier the score has passed is sent as 100 with true, and each tier above it as a
        // truncated percentage with false. Tracing 900: the second branch runs, so Rookie gets
        // 100, Enthusiast gets (int)(900 / 1800 * 100) = 50, Lover gets 16 and Addict gets 5.
        if (finalScore < rookieTime)
            {
                KTGameCenter.SharedCenter().SubmitAchievement((int)(finalScore / rookieTime * 100), RookieId,false);
                KTGameCenter.SharedCenter().SubmitAchievement((int)(finalScore / enthusiastTime * 100), EnthusiastId,false);
                KTGameCenter.SharedCenter().SubmitAchievement((int)(finalScore / loverTime * 100), LoverId,false);
                KTGameCenter.SharedCenter().SubmitAchievement((int)(finalScore / addictTime * 100), AddictId,false);
            }
            else if (finalScore >= rookieTime && finalScore < enthusiastTime)
            {
                KTGameCenter.SharedCenter().SubmitAchievement(100,RookieId,true);
                KTGameCenter.SharedCenter().SubmitAchievement((int)(finalScore / enthusiastTime * 100), EnthusiastId,false);
                KTGameCenter.SharedCenter().SubmitAchievement((int)(finalScore / loverTime * 100), LoverId,false);
                KTGameCenter.SharedCenter().SubmitAchievement((int)(finalScore / addictTime * 100), AddictId, false);
            }
            else if (finalScore >= enthusiastTime && finalScore < loverTime)
            {
                KTGameCenter.SharedCenter().SubmitAchievement(100, RookieId, true);
                KTGameCenter.SharedCenter().SubmitAchievement(100, EnthusiastId,true);
                KTGameCenter.SharedCenter().SubmitAchievement((int)(finalScore / loverTime * 100), LoverId,false);
                KTGameCenter.SharedCenter().SubmitAchievement((int)(finalScore / addictTime * 100), AddictId,false);
            }
            else if (finalScore >= loverTime && finalScore < addictTime)
            {
                KTGameCenter.SharedCenter().SubmitAchievement(100, RookieId, true);
                KTGameCenter.SharedCenter().SubmitAchievement(100, EnthusiastId, true);
                KTGameCenter.SharedCenter().SubmitAchievement(100, LoverId,true);
                KTGameCenter.SharedCenter().SubmitAchievement((int)(finalScore / addictTime * 100), AddictId,false);
            }
            else if (finalScore >= addictTime)
            {
                KTGameCenter.SharedCenter().SubmitAchievement(100, RookieId,true);
                KTGameCenter.SharedCenter().SubmitAchievement(100, EnthusiastId,true);
                KTGameCenter.SharedCenter().SubmitAchievement(100, LoverId,true);
                KTGameCenter.SharedCenter().SubmitAchievement(100, AddictId, true);
              }

            
        #endregion
    }
    /// <summary>
    /// Only sets the flag; the submission happens on the next Update, not inside this call.
    /// </summary>
    public void StopTimer()
    {

        if (!stopTimerOnLevelComplete)
        { stopTimerOnLevelComplete = true; }

    }

}
