/*
 * Tests for the splash screen, both main menus, level selection, in-app purchases, sound and Game
 * Center. Each test opens or loads a scene, taps named objects by message, and sometimes switches
 * Application.platform or StandInStore.Paid to choose a branch. It then checks panels, button
 * states, saved PlayerPrefs values and lines in the captured log. Scene changes requested by a tap
 * appear in LastScene only after the next Host.Run.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void splash_fills_the_loading_bar_then_opens_the_main_menu()
    {
        Load("Splash");
        Host.Run(2.5f);
        // After 2.5 of the run, the bar is expected at half, to two decimal places, with the menu
        // not yet loaded.
        Assert.Equal(0.5, Find<SplashManager>().LoadingBar.fillAmount, 2);
        Assert.Null(Find<MainMenuManager>());
        Host.Run(2.6f);
        Assert.NotNull(Find<MainMenuManager>());
    }

    [Fact]
    public void Play_and_Back_switch_panels_with_ads_and_clicks()
    {
        Open("MainMenuScene");
        var menu = Find<MainMenuManager>();
        Assert.True(menu.MainMenuPanel.activeSelf);
        Assert.Contains("Ad shown for scene slot 1", Log);
        Tap("MainMenuManager", "PlayButton");
        Assert.True(menu.LevelSelectionPanel.activeSelf);
        Assert.False(menu.MainMenuPanel.activeSelf);
        Assert.Contains("Ad shown for scene slot 4", Log);
        Assert.False(GameObject.Find("Freemode").GetComponent<Button>().interactable);
        Tap("MainMenuManager", "BackButton");
        Assert.True(menu.MainMenuPanel.activeSelf);
        Assert.False(menu.LevelSelectionPanel.activeSelf);
        PlayerPrefs.SetInt("CruiseUnlock", 1);
        Tap("MainMenuManager", "PlayButton");
        Assert.True(GameObject.Find("Freemode").GetComponent<Button>().interactable);
        // Three taps (Play, Back, Play) give three click sounds; the second Play tap also sees the
        // CruiseUnlock value of 1 and makes the Freemode button interactable.
        Assert.Equal(3, Count("PlayOneShot ButtonClickedSound"));
    }

    [Fact]
    public void rate_us_opens_the_store_page_of_the_platform()
    {
        Open("MainMenuScene");
        Tap("MainMenuManager", "RateUS");
        // On the default platform the rate link goes to the Android store page for
        // Application.identifier; switching to IPhonePlayer makes it use iosRateusAppId instead.
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=" + Application.identifier, Log);
        Application.platform = RuntimePlatform.IPhonePlayer;
        Tap("MainMenuManager", "RateUS");
        Assert.Contains("OpenURL https://itunes.apple.com/us/app/id" + PluginManager.instance.iosRateusAppId, Log);
    }

    [Fact]
    public void second_menu_hands_rate_us_and_more_games_to_the_ads_manager()
    {
        Open("MainMenu");
        Tap("Main_Menu", "MoreGame");
        // The default platform is neither Android nor iPhone, so MoreGame opens nothing.
        Assert.DoesNotContain("OpenURL", Log);
        Application.platform = RuntimePlatform.Android;
        Tap("Main_Menu", "MoreGame");
        Assert.Contains("OpenURL " + PluginManager.instance.androidMoreGamesUrl, Log);
        Application.platform = RuntimePlatform.IPhonePlayer;
        Tap("Main_Menu", "MoreGame");
        // On iPhone, MoreGame uses solroniaGallanexUrl rather than the Android URL.
        Assert.Contains("OpenURL " + PluginManager.instance.solroniaGallanexUrl, Log);
        Tap("Main_Menu", "RateUs");
        Assert.Contains("OpenURL https://itunes.apple.com/us/app/id", Log);
    }

    [Fact]
    public void first_run_turns_ads_on_and_Video_asks_for_the_rewarded_video()
    {
        Open("MainMenu");
        // With nothing saved, opening this menu is expected to write showAds as 1.
        Assert.Equal(1, PlayerPrefs.GetInt("showAds"));
        Tap("Main_Menu", "Video");
        Assert.Contains("Rewarded video shown", Log);
    }

    [Fact]
    public void ads_turned_off_are_not_asked_for()
    {
        PlayerPrefs.SetInt("showAds", 0);
        Open("MainMenuScene");
        // With showAds at 0, the refusal message is logged and no ad at all may be shown.
        Assert.Contains("**Ad Calling Failed Due To Personal Reasons**", Log);
        Assert.DoesNotContain("Ad shown", Log);
    }

    [Fact]
    public void No_Ads_fails_on_the_unpaid_store_and_ads_stay_on()
    {
        Open("MainMenuScene");
        Tap("MainMenuManager", "NoAds");
        // Paid is false, so the purchase fails; showAds stays 1 and the remove-ads button stays
        // usable.
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'remove_ads'", Log);
        Assert.Equal(1, PlayerPrefs.GetInt("showAds"));
        Assert.True(InAppUIReference.instance.removeAds.interactable);
    }

    [Fact]
    public void a_paid_remove_ads_purchase_turns_ads_off()
    {
        StandInStore.Paid = true;
        Open("MainMenuScene");
        Tap("InAppUIReference", "BuyNoAds");
        Assert.Equal(0, PlayerPrefs.GetInt("showAds"));
        // A paid purchase sets showAds to 0, removes the banner and turns the button off.
        Assert.Contains("Banner destroyed", Log);
        Assert.False(InAppUIReference.instance.removeAds.interactable);
    }

    [Fact]
    public void buying_fails_before_set_up_and_for_an_unknown_product()
    {
        Load("Splash");
        // Right after the Splash load, before any frame has run, the store is not yet set up, so
        // the first failure is the not-initialized one. After one run, an unknown product id fails
        // with a different message.
        IAPManager.instance.BuyThisProduct("remove_ads");
        Assert.Contains("BuyProductID FAIL. Not initialized.", Log);
        Host.Run(0);
        IAPManager.instance.BuyThisProduct("gold_pack");
        Assert.Contains("BuyProductID: FAIL. Not purchasing product", Log);
    }

    [Fact]
    public void restore_on_iPhone_reports_the_failure_and_Ok_hides_the_dialog()
    {
        Application.platform = RuntimePlatform.IPhonePlayer;
        Open("MainMenuScene");
        var ui = InAppUIReference.instance;
        Tap("InAppUIReference", "RestorePurchase");
        Assert.True(ui.RestoreMessageDialog.activeSelf);
        Assert.Equal("Restore purchase failed due to some reason", ui.RestoreMessagetext.text);
        // A failed restore leaves the remove-ads button usable.
        Assert.True(ui.removeAds.interactable);
        // Ok receives the dialog as its argument and hides that object.
        Tap("InAppUIReference", "Ok", ui.RestoreMessageDialog);
        Assert.False(ui.RestoreMessageDialog.activeSelf);
    }

    [Fact]
    public void a_successful_restore_turns_ads_off()
    {
        StandInStore.Paid = true;
        // Restore succeeds on OSXPlayer as well as on iPhone, here started from the main menu
        // manager rather than the purchase UI.
        Application.platform = RuntimePlatform.OSXPlayer;
        Open("MainMenuScene");
        Tap("MainMenuManager", "RestorePurchase");
        Assert.Equal("Restore purchase completed successfully", InAppUIReference.instance.RestoreMessagetext.text);
        Assert.Equal(0, PlayerPrefs.GetInt("showAds"));
        Assert.False(InAppUIReference.instance.removeAds.interactable);
    }

    [Fact]
    public void restore_is_not_supported_elsewhere_and_the_button_starts_off_without_ads()
    {
        PlayerPrefs.SetInt("showAds", 0);
        Open("MainMenuScene");
        // With showAds already 0, the remove-ads button starts non-interactable.
        Assert.False(InAppUIReference.instance.removeAds.interactable);
        Tap("InAppUIReference", "RestorePurchase");
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform", Log);
        // On the default platform the restore is refused before any dialog opens.
        Assert.False(InAppUIReference.instance.RestoreMessageDialog.activeSelf);
    }

    [Fact]
    public void music_follows_the_scene_index_and_one_SoundManager_survives()
    {
        Open("StoryMode");
        var music = SoundManager.instance.BgSound;
        Assert.False(music.isPlaying);
        // The music source is disabled, yet the main menu is still expected to have it playing.
        music.enabled = false;
        Load("CruiseMode");
        Assert.False(music.isPlaying);
        Load("MainMenuScene");
        Assert.True(music.isPlaying);
        music.enabled = true;
        Load("StoryMode");
        Load("LevelSelection");
        Assert.True(music.isPlaying);
        var sound = SoundManager.instance;
        Load("Splash");
        // Loading Splash again must keep the existing SoundManager, not replace it with a second
        // one.
        Assert.Same(sound, SoundManager.instance);
        // Unity's overloaded != is false for a destroyed object, so this checks that the kept
        // instance was not destroyed.
        Assert.True(sound != null);
    }

    [Theory]
    [InlineData("StoryMode", "StoryMode")]
    [InlineData("FreeMode", "CruiseMode")]
    public void mode_select_shows_the_loading_screen_and_loads_the_mode(string button, string scene)
    {
        Open("MainMenuScene");
        Tap("MainMenuManager", "PlayButton");
        Tap("LevelSelectionManager", button);
        Assert.True(Find<LevelSelectionManager>().LoadingScreen.activeSelf);
        Host.Run(0);
        Assert.Equal(scene, LastScene);
    }

    [Fact]
    public void Game_Center_signs_in_prints_the_player_and_shows_the_leaderboard()
    {
        Open("MainMenuScene");
        Host.Run(2.5f);
        Assert.Contains("delegate call back status= authenticated", Log);
        var center = KTGameCenter.SharedCenter();
        // The logged line joins the alias, name and id of the signed-in player in this order.
        Assert.Contains(" alias= " + center.PlayerAlias + " name= " + center.PlayerName + " id= " + center.PlayerId, Log);
        Tap("GameCenterUserAuth", "ShowLeaderboard");
        Assert.Contains("Game Center: leaderboard playtime", Log);
    }

    [Fact]
    public void second_menu_unlocks_level_1_and_starts_the_picked_level()
    {
        PlayerPrefs.SetInt("LevelSelected", 4);
        Open("MainMenu");
        Tap("Main_Menu", "PlayPressed");
        Assert.True(Find<Main_Menu>().loadingImage.gameObject.activeSelf);
        Host.Run(0.04f);
        // After 0.04 of the run, the menu has written LevelInfo 1 and reset LevelSelected to 0.
        // This is why level 1 is open and level 2 is locked in the picker.
        Assert.Equal(1, PlayerPrefs.GetInt("LevelInfo"));
        Assert.Equal(0, PlayerPrefs.GetInt("LevelSelected"));
        Assert.True(GameObject.Find("Level_1").GetComponent<Button>().interactable);
        Assert.False(GameObject.Find("Level_2").GetComponent<Button>().interactable);
        // SelectLevel takes the level number as its argument and saves it as LevelSelected before
        // the GamePlay load.
        Tap("LevelManager", "SelectLevel", 3);
        Assert.Equal(3, PlayerPrefs.GetInt("LevelSelected"));
        Assert.True(Find<LevelManager>().LoadingImage.gameObject.activeSelf);
        Host.Run(0);
        Assert.Equal("GamePlay", LastScene);
    }

    [Fact]
    public void reached_levels_are_on_and_Home_goes_back()
    {
        PlayerPrefs.SetInt("LevelInfo", 3);
        Open("LevelSelection");
        // LevelInfo 3 opens buttons up to Level_3, and Level_4 stays locked.
        Assert.True(GameObject.Find("Level_3").GetComponent<Button>().interactable);
        Assert.False(GameObject.Find("Level_4").GetComponent<Button>().interactable);
        Tap("LevelManager", "HomePresed");
        Host.Run(0);
        Assert.Equal("MainMenu", LastScene);
    }
}
