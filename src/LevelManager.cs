/*
 * Unlocks level-select buttons up to the saved LevelInfo progress and starts gameplay with the
 * chosen level stored in LevelSelected. A missing or zero LevelInfo becomes 1, so level 1 is
 * always playable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    public Image LoadingImage;
    void Start()
    {
        // When the key already exists, this resets LevelSelected to 0 each time the menu opens.
        if (PlayerPrefs.HasKey("LevelSelected"))
        {
            PlayerPrefs.SetInt("LevelSelected", 0);
        }

        if (PlayerPrefs.GetInt("LevelInfo") == 0)
        {
            PlayerPrefs.SetInt("LevelInfo", 1);
        }

        // The buttons must be named "Level_1" to "Level_N". LevelInfo 3 enables three of them.
        for (int i = 1; i <= PlayerPrefs.GetInt("LevelInfo"); i++)
        {
            GameObject.Find("Level_" + i).GetComponent<Button>().interactable = true;
        }


    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SelectLevel(int lvl)
    {
        PlayerPrefs.SetInt("LevelSelected", lvl);
        SceneManager.LoadScene("GamePlay");
        LoadingImage.gameObject.SetActive(true);
    }

    public void HomePresed()
    {
        SceneManager.LoadScene("MainMenu");
        LoadingImage.gameObject.SetActive(true);
    }
}
