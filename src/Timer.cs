/*
 * Counts down a minutes-and-seconds clock every frame and shows it as "M:S". The timeout fires
 * once, when the clock reaches 0:00.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public int Minute;
    public float Seconds;
    public Text TimerText;

    bool CanTimeOut = true;

    // Update is called once per frame
    void Update()
    {
        ShowTimer();

    }

    public void ShowTimer()
    {
        Seconds -= Time.deltaTime;

        // The minute rollover runs before the timeout check, so timeout needs Minute already at 0.
        // For example, 1:0.02 minus a 0.03 frame gives Seconds -0.01, which rolls over to 0:59.
        if (Minute > 0 && Seconds <= 0)
        {
            Minute--;
            Seconds = 59;
        }

        if (Minute == 0 && Seconds <= 0 && CanTimeOut)
        {
            CanTimeOut = false;
            Debug.Log("in Level failed");
            AdsManager.instance.ShowThisSceneAds(2);
            // Sets a near-zero scale instead of zero.
            Time.timeScale = 0.0000001f;
            // Every GamePlayType shows GamePlayUi's fail panel.
            if (PlayerPrefs.GetInt("GamePlayType") == 2)
            {
                FindObjectOfType<GamePlayUi>().LevelFailImage.gameObject.SetActive(true);
            }
            else
            {
                FindObjectOfType<GamePlayUi>().LevelFailImage.gameObject.SetActive(true);
            }

        }

        // F0 rounds the seconds, so 0.4 displays as "0".
        TimerText.text = Minute + ":" + Seconds.ToString("F0");
    }
}
