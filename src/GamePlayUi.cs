/*
 * Runs the gameplay HUD and connects its buttons to the player's InputControl flags. Each Pressed
 * handler sets a flag to true and its Released partner sets it back to false. Start sets up
 * level-specific pickups and flags from the saved LevelSelected value. Update refreshes the flag
 * count, enables the Assistance and Laser buttons from saved coins, and opens the fail panel on
 * death. Pause, complete and fail all freeze the game with Time.timeScale = 0, and every path that
 * resumes play or loads a scene sets it back to 1. NextPressed moves LevelInfo forward for
 * GameManager to read in the next StoryMode load.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GamePlayUi : MonoBehaviour
{
    public Image PauseImage;
    public Image LevelCompleteImage;
    public Image LevelFailImage;
    public Image ObjectiveImage;
    public Image loadingImage;
    public Image CounterImage;


    public Text ObjectiveText;
    public Text BulletText;
    public Text PlayerHealth;
    public Text CoinsText;
    public Text FlagsCount; 

    InputControl InputComponent;
    public GameObject playerObj;
    public GameObject TimerImage;
    public GameObject[] PickUps;
    public GameObject[] WaveSpawners;
    public GameObject Points;
    public GameObject Assistance;
    public Button LaserBtn;
    public Button AssistanceBtn;
    public string[] ObjectiveString;

    int i;
    int panelCounter;
    int LaserCount;

    public GameObject[] PlayerSpawnPoints;
    public GameObject[] flags;

    bool isEmpty = true;
    bool isAlive = true;


    /// <summary>
    /// The HUD shows this as "7 Left". FlagsCollider decrements it on each flag pickup and
    /// completes the level when it reaches zero.
    /// </summary>
    public int FlagsCounter = 7;
    // Start is called before the first frame update
    void Start()
    {
        // Time.timeScale carries over between scene loads, so a scene entered from a frozen pause
        // or fail panel would otherwise start frozen.
        Time.timeScale = 1;


        PlayerPrefs.SetInt("Game Type", 2);
        // Caps LevelSelected at 10, so a saved 12 becomes 10 before the checks below read it.
        if (PlayerPrefs.GetInt("LevelSelected") > 10)
        {
            PlayerPrefs.SetInt("LevelSelected", 10);
        }
        InputComponent = playerObj.GetComponent<InputControl>();

        if (PlayerPrefs.GetInt("LevelSelected") == 5)
        {
            Debug.Log("in if");
            // On level 5 only, the first six pickups (indices 0 to 5) are hidden and every pickup
            // from index 6 onward is shown.
            for (i = 0; i < PickUps.Length; i++)
            {
                if (i >= 6)
                {
                    PickUps[i].gameObject.SetActive(true);
                }
                else
                {
                    PickUps[i].gameObject.SetActive(false);
                }
            }
        }


        // Levels 3 and 7 turn on every flag, which gives FlagsCollider something to count.
        if (PlayerPrefs.GetInt("LevelSelected") == 3 || PlayerPrefs.GetInt("LevelSelected") == 7)
        {
            for (i = 0; i < flags.Length; i++)
            {
                flags[i].gameObject.SetActive(true);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        FlagsCount.text = FlagsCounter + " Left";
        // The two coin thresholds are checked separately. For example, 4000 saved coins enables
        // Assistance but leaves Laser disabled, and 5000 or more enables both.
        if(PlayerPrefs.GetInt("CoinsEarned" )>= 3000)
        {
            AssistanceBtn.interactable = true;
        }
        else{
            AssistanceBtn.interactable = false;
        }


        if(PlayerPrefs.GetInt("CoinsEarned" )>= 5000)
        {
            LaserBtn.interactable = true;
        } else{
            LaserBtn.interactable = false;
        }

        // isAlive lets the fail panel, pause and ad fire once when hit points drop to zero or
        // below.
        if(playerObj.GetComponent<FPSPlayer>().hitPoints <= 0 && isAlive)
        {
            isAlive = false;
            LevelFailImage.gameObject.SetActive(true);
            Time.timeScale = 0;
            Debug.Log("in Level failed");
            AdsManager.instance.ShowThisSceneAds(2);

        }


    }

    public void SprintPressed()
    {
        SoundManager.instance.OnButtonPressedSound();
        // These handlers find the player by the object name "FPS Player" on every press instead of
        // using the cached InputComponent. Renaming that object would break them.
        GameObject.Find("FPS Player").GetComponent<InputControl>().sprintHold = true;

    }

    public void SprintReleased()
    {
        SoundManager.instance.OnButtonPressedSound();
        GameObject.Find("FPS Player").GetComponent<InputControl>().sprintHold = false;
    }


    public void GunChangePressed()
    {
        // Uses the InputControl cached in Start from playerObj.
        InputComponent.selectNextPress = true;
        SoundManager.instance.OnButtonPressedSound();

    }

    public void GunChangeReleased()
    {
        InputComponent.selectNextPress = false;
        SoundManager.instance.OnButtonPressedSound();

    }

    public void GrenadePrssed()
    {
        SoundManager.instance.OnButtonPressedSound();
        GameObject.Find("FPS Player").GetComponent<InputControl>().selectGrenPress = true;
        GameObject.Find("FPS Player").GetComponent<InputControl>().grenadeHold = true;

    }

    public void grenadeReleased()
    {
        SoundManager.instance.OnButtonPressedSound();
        GameObject.Find("FPS Player").GetComponent<InputControl>().grenadeHold = false;
        GameObject.Find("FPS Player").GetComponent<InputControl>().selectGrenPress = false;

    }

    public void ReloadPrssed()
    {
        SoundManager.instance.OnButtonPressedSound();
        GameObject.Find("FPS Player").GetComponent<InputControl>().reloadPress = true;

    }

    public void ReloadReleased()
    {
        SoundManager.instance.OnButtonPressedSound();
        GameObject.Find("FPS Player").GetComponent<InputControl>().reloadPress = false;
    }


    public void CrouchPressed()
    {
        SoundManager.instance.OnButtonPressedSound();
        GameObject.Find("FPS Player").GetComponent<InputControl>().crouchHold = true;
    }

    public void CrouchReleased()
    {
        SoundManager.instance.OnButtonPressedSound();
        GameObject.Find("FPS Player").GetComponent<InputControl>().crouchHold = false;
    }

    public void ZoomPressed()
    {
        SoundManager.instance.OnButtonPressedSound();
        GameObject.Find("FPS Player").GetComponent<InputControl>().zoomHold = true;
    }

    public void ZoomReleased()
    {
        SoundManager.instance.OnButtonPressedSound();
        GameObject.Find("FPS Player").GetComponent<InputControl>().zoomHold = false;
    }

    public void PausePressed()
    {
        Debug.Log("in pause");
        SoundManager.instance.OnButtonPressedSound();
        // The pause ad uses id 3, while the complete and fail panels use id 2.
        AdsManager.instance.ShowThisSceneAds(3);
        Time.timeScale = 0;
        PauseImage.gameObject.SetActive(true);

        TimerImage.gameObject.SetActive(false);
    }

    public void ResumePressed()
    {
        SoundManager.instance.OnButtonPressedSound();
        Time.timeScale = 1;
        PauseImage.gameObject.SetActive(false);

        TimerImage.gameObject.SetActive(true);
    }

    public void RestartPressed()
    {
        SoundManager.instance.OnButtonPressedSound();
        loadingImage.gameObject.SetActive(true);
        // timeScale is reset before the reload so the restarted scene does not start frozen.
        Time.timeScale = 1;
        SceneManager.LoadScene("StoryMode");
    }

    public void NextPressed()
    {
        SoundManager.instance.OnButtonPressedSound();
        loadingImage.gameObject.SetActive(true);
        // LevelInfo 6 is the last story level, so Next sets CruiseUnlock and returns to the main
        // menu instead of advancing.
        if (PlayerPrefs.GetInt("LevelInfo") == 6)
        {
            PlayerPrefs.SetInt("CruiseUnlock", 1);
            SceneManager.LoadScene("MainMenuScene");
        }
        else
        {
            // For example, LevelInfo 3 becomes 4, and the reloaded StoryMode then opens Levels[4]
            // through GameManager.
            PlayerPrefs.SetInt("LevelInfo", PlayerPrefs.GetInt("LevelInfo") + 1);
            SceneManager.LoadScene("StoryMode");
        }
    }

    public void HomePressed()
    {
        SoundManager.instance.OnButtonPressedSound();
        loadingImage.gameObject.SetActive(true);
        SceneManager.LoadScene("MainMenuScene");
    }

    public void OkPressed()
    {
        SoundManager.instance.OnButtonPressedSound();
        // Closing the objective panel starts time and shows the timer.
        Time.timeScale = 1;
        ObjectiveImage.gameObject.SetActive(false);

        TimerImage.gameObject.SetActive(true);
    }

    public void LevelComplete()
    {
        // Called by both FlagsCollider and GameManager; each guards its own call with a once-only
        // flag.
        LevelCompleteImage.gameObject.SetActive(true);
        Time.timeScale = 0;
        TimerImage.gameObject.SetActive(false);
        AdsManager.instance.ShowThisSceneAds(2);


    }

}
