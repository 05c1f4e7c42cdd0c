/*
 * Drives the main menu panels and routes its buttons to the persistent singletons: SoundManager
 * for clicks, AdsManager for ads and store links, and IAPManager for purchases. Start shows scene
 * ads for id 1 along with the main panel. Play swaps to the level-selection panel and shows ads
 * for id 4.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour {
    public GameObject MainMenuPanel;
    public GameObject LevelSelectionPanel;
    LevelSelectionManager lSM;
    // Use this for initialization
    void Start()
    {
        Debug.Log("in main menu");
        AdsManager.instance.ShowThisSceneAds(1);
        MainMenuPanel.gameObject.SetActive(true);
        lSM = FindObjectOfType<LevelSelectionManager>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlayButton()
    {
        Debug.Log("in level");
        SoundManager.instance.OnButtonPressedSound();
        MainMenuPanel.gameObject.SetActive(false);
        AdsManager.instance.ShowThisSceneAds(4);
        LevelSelectionPanel.gameObject.SetActive(true);
        // GameObject.Find returns only active objects, so this lookup runs after the
        // level-selection panel is turned on.
        if (PlayerPrefs.GetInt("CruiseUnlock") == 1)
        {
            GameObject.Find("Freemode").GetComponent<Button>().interactable = true;

        }
    }
    public void BackButton()
    {
        SoundManager.instance.OnButtonPressedSound();
        MainMenuPanel.gameObject.SetActive(true);
        LevelSelectionPanel.gameObject.SetActive(false);
    }

    public void RateUS()
    {
        SoundManager.instance.OnButtonPressedSound();
        AdsManager.instance.RateUs();
    }

    public void MoreGames()
    {
        SoundManager.instance.OnButtonPressedSound();
        AdsManager.instance.MoreGames();
    }

    public void RestorePurchase()
    {
        IAPManager.instance.RestorePurchases();
    }

    public void Video()
    {
        SoundManager.instance.OnButtonPressedSound();
        AdsManager.instance.ShowRewardedVideo();
    }

    public void NoAds()
    {
        SoundManager.instance.OnButtonPressedSound();
        // Buys the first non-consumable id, which ProcessPurchase treats as the remove-ads
        // purchase.
        IAPManager.instance.BuyThisProduct(IAPManager.instance.nonConsumableProduct[0]);
    }

    public void LeaderBoard()
    {
        // Only the click sound plays; no leaderboard is opened from here.
        SoundManager.instance.OnButtonPressedSound();
    }
}
