/*
 * Keeps one persistent audio object across scenes and plays the button click on demand. On each
 * scene load it stops the AudioSource for build index 3 and plays it for index 1. For any other
 * index it plays only while BgSound is active and enabled.
 */
using UnityEngine.UI;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource BgSound;
    public AudioClip ButtonClickedSound;
    public static SoundManager instance = null;

    /// <summary>
    /// Any later copy destroys itself, so the music is not duplicated when a scene loads again.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void OnLevelWasLoaded(int level)
    {
        if (level == 3)
        {
            GetComponent<AudioSource>().Stop();
        }
        else if (level == 1)
        {
            GetComponent<AudioSource>().Play();
        }
        else if (BgSound.isActiveAndEnabled)
        {
            GetComponent<AudioSource>().Play();
        }
    }

    public void OnButtonPressedSound()
    {
        GetComponent<AudioSource>().PlayOneShot(ButtonClickedSound);

    }


}
