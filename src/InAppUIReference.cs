/*
 * Holds the purchase UI of the current scene for IAPManager and forwards its buttons to it. Awake
 * overwrites the static instance each time, so the copy that woke most recently is used. Start
 * disables the remove-ads button when "showAds" is already 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class InAppUIReference : MonoBehaviour {
    public static InAppUIReference instance = null;

    public GameObject RestoreMessageDialog;
    public Text RestoreMessagetext;
    public Button removeAds;

    private void Awake()
    {
        instance = this;
    }


    void Start ()
    {
        if (PlayerPrefs.GetInt("showAds") == 0)
        {
            removeAds.interactable = false;
        }
	}

    // for remove ADS purchase
    public void BuyNoAds()
    {
        IAPManager.instance.BuyThisProduct(IAPManager.instance.nonConsumableProduct[0]);
    }


    public void RestorePurchase()
    {
        IAPManager.instance.RestorePurchases();
    }
    public void Ok(GameObject ok)
    {
        ok.SetActive(false);
    }
}
