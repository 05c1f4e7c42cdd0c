/*
 * Shows a splash screen whose bar fills over MaxTime seconds, then loads the main menu. Update
 * drives the bar while the coroutine waits the same five seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;



public class SplashManager : MonoBehaviour {
    public Image LoadingBar;
    private float TimeLeft;
    private float MaxTime = 5f;
    // Use this for initialization
    void Start()
    {
        LoadingBar = LoadingBar.GetComponent<Image>();
        // The coroutine is started by name, so this string must match the method name exactly.
        StartCoroutine("SpalshScreenWait");
        if (PlayerPrefs.GetInt("LevelInfo") == 0)
        {
            // GetInt returns 0 for a missing key, so this stores 0 to create the key; an existing
            // nonzero value is left alone.
            PlayerPrefs.SetInt("LevelInfo", 0);
        }


    }

    // Update is called once per frame
    void Update()
    {
        TimeLeft += Time.deltaTime;
        // After 2.5 seconds the fill is 2.5 / 5 = 0.5; Image.fillAmount clamps values to the range
        // 0 to 1.
        LoadingBar.fillAmount = TimeLeft / MaxTime;
    }
    IEnumerator SpalshScreenWait()
    {
        yield return new WaitForSeconds(MaxTime);
        SceneManager.LoadScene("MainMenuScene");
    }
}
