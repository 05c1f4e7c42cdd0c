/*
 * Loads the level object picked by the saved LevelInfo index, then checks each frame whether
 * checkSoldiers has reached that level's threshold. The thresholds are 4 at index 2, 5 at index 3
 * and 10 at index 4, and any match calls GamePlayUi.LevelComplete. AdCheck lets only one
 * completion fire per scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public GameObject[] Levels;

    public int checkSoldiers;
    bool AdCheck = true;

    public int i = 1;
    // Start is called before the first frame update
    void Start()
    {
        // Levels is indexed directly by LevelInfo, so it needs an entry at every index that
        // LevelInfo can take.
        Levels[PlayerPrefs.GetInt("LevelInfo")].gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        if (checkSoldiers >= 4 && PlayerPrefs.GetInt("LevelInfo") == 2 && AdCheck)
        {
            AdCheck = false;
            FindObjectOfType<GamePlayUi>().LevelComplete();
            Debug.Log("level 3 complete ho gya hy");
        }

        if (checkSoldiers >= 5 && PlayerPrefs.GetInt("LevelInfo") == 3 && AdCheck)
        {
            AdCheck = false;
            FindObjectOfType<GamePlayUi>().LevelComplete();
            Debug.Log("level 4 complete ho gya hy");
        }

        if (checkSoldiers >= 10 && PlayerPrefs.GetInt("LevelInfo") == 4 && AdCheck)
        {
            AdCheck = false;
            FindObjectOfType<GamePlayUi>().LevelComplete();
            Debug.Log("level 5 complete ho gya hy");
        }

    }

}
