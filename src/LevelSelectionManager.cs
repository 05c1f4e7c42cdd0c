/*
 * The level-selection buttons play the click sound through SoundManager, turn on the loading
 * screen and then load the story scene or the free-roam scene. The loading screen is activated
 * before LoadScene is called.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class LevelSelectionManager : MonoBehaviour
{
    public Button[] LevelBottons;
    int LevelReached;
    public GameObject LoadingScreen;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void StoryMode()
    {
        SoundManager.instance.OnButtonPressedSound();
        LoadingScreenOn();
        SceneManager.LoadScene("StoryMode");
    }
    public void FreeMode()
    {
        SoundManager.instance.OnButtonPressedSound();
        LoadingScreenOn();
        SceneManager.LoadScene("CruiseMode");
    }
    public void LoadingScreenOn()
    {
        LoadingScreen.gameObject.SetActive(true);
    }
}
