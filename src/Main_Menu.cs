using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Main menu buttons; rate, more-games and video hand on to AdsManager.
/// </summary>
public class Main_Menu : MonoBehaviour
{
    public Image loadingImage;
    /// <summary>
    /// Start waits one second and then does nothing more.
    /// </summary>
    IEnumerator Start()
    {
        yield return new WaitForSeconds(1f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlayPressed()
    {
        // The load completes after this frame, so setting the loading image afterwards still shows
        // it.
        SceneManager.LoadScene("LevelSelection");
        loadingImage.gameObject.SetActive(true);
    }
    public void RateUs()
    {
        AdsManager.instance.RateUs();
    }
    public void MoreGame()
    {
        AdsManager.instance.MoreGames();
    }
    public void Video()
    {
        AdsManager.instance.ShowRewardedVideo();
    }
}
