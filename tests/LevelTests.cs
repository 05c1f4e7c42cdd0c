/*
 * Tests for the in-level flow of story mode and the gameplay scene. Each test sets saved
 * PlayerPrefs values, opens a scene through the shared GameTest helpers, and drives the frame loop
 * with Host.Run. It then triggers buttons by message, or colliders by OnTriggerEnter, and checks
 * panels, saved values, time scale and the captured log. Where a test name says "once", the check
 * counts log lines so that an end state reached again on later frames would fail it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void story_mode_shows_the_saved_level_and_completes_it_once_at_4_kills()
    {
        // LevelInfo 2 picks index 2, so only the third of the seven level objects is expected to
        // be active.
        PlayerPrefs.SetInt("LevelInfo", 2);
        Open("StoryMode");
        var game = Find<GameManager>();
        Assert.Equal(new[] { false, false, true, false, false, false, false }, game.Levels.Select(l => l.activeSelf));
        game.checkSoldiers = 4;
        Host.Run(1);
        Assert.True(Find<GamePlayUi>().LevelCompleteImage.gameObject.activeSelf);
        // The "once" in the name: the slot 2 ad line must appear exactly once, even though the
        // level-complete state is reached before the run of 1 ends.
        Assert.Equal(1, Count("Ad shown for scene slot 2"));
    }

    /// <summary>
    /// Level 3 completes at 5 kills and level 4 at 10, and one kill short must not complete either
    /// level.
    /// </summary>
    [Theory]
    [InlineData(3, 5)]
    [InlineData(4, 10)]
    public void soldier_levels_need_their_own_kill_count(int level, int kills)
    {
        PlayerPrefs.SetInt("LevelInfo", level);
        Open("StoryMode");
        Find<GameManager>().checkSoldiers = kills - 1;
        Host.Run(0);
        Assert.False(Find<GamePlayUi>().LevelCompleteImage.gameObject.activeSelf);
        Find<GameManager>().checkSoldiers = kills;
        Host.Run(0);
        Assert.True(Find<GamePlayUi>().LevelCompleteImage.gameObject.activeSelf);
    }

    [Fact]
    public void HUD_clamps_the_level_and_unlocks_assistance_and_laser_by_coins()
    {
        PlayerPrefs.SetInt("LevelSelected", 12);
        Open("GamePlay");
        var ui = Find<GamePlayUi>();
        // The saved selection of 12 is expected to be rewritten to 10 when the scene opens.
        Assert.Equal(10, PlayerPrefs.GetInt("LevelSelected"));
        Assert.Equal("7 Left", ui.FlagsCount.text);
        Assert.False(ui.AssistanceBtn.interactable);
        // Coin thresholds: 3000 enables the assistance button but not the laser, and 5000 enables
        // both; the HUD rereads CoinsEarned on the next frame.
        PlayerPrefs.SetInt("CoinsEarned", 3000);
        Host.Run(0);
        Assert.True(ui.AssistanceBtn.interactable);
        Assert.False(ui.LaserBtn.interactable);
        PlayerPrefs.SetInt("CoinsEarned", 5000);
        Host.Run(0);
        Assert.True(ui.LaserBtn.interactable);
    }

    /// <summary>
    /// Level 5 shows only the pickups from index 6 on and hides the flags, and level 7 shows every
    /// pickup and every flag.
    /// </summary>
    [Theory]
    [InlineData(5, 6, false)]
    [InlineData(7, 0, true)]
    public void level_picks_the_pickups_and_flags_shown(int level, int firstPickUp, bool flags)
    {
        PlayerPrefs.SetInt("LevelSelected", level);
        Open("GamePlay");
        var ui = Find<GamePlayUi>();
        // Pickup n is expected to be active exactly when n is at least firstPickUp, so a
        // firstPickUp of 0 means all of them.
        Assert.Equal(Enumerable.Range(0, ui.PickUps.Length).Select(n => n >= firstPickUp), ui.PickUps.Select(p => p.activeSelf));
        Assert.All(ui.flags, f => Assert.Equal(flags, f.activeSelf));
    }

    [Fact]
    public void hit_points_at_zero_fail_the_level_once()
    {
        // No OK tap and no saved level are needed; zero hit points alone must bring up the fail
        // panel.
        Open("StoryMode");
        var ui = Find<GamePlayUi>();
        ui.playerObj.GetComponent<FPSPlayer>().hitPoints = 0;
        Host.Run(0.5f);
        Assert.True(ui.LevelFailImage.gameObject.activeSelf);
        // A hit-point failure stops time at exactly 0, unlike the countdown failure below.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Count("Ad shown for scene slot 2"));
    }

    [Fact]
    public void touch_buttons_hold_and_release_the_player_input()
    {
        PlayerPrefs.SetInt("GamePlayType", 1);
        Open("StoryMode");
        var input = GameObject.Find("FPS Player").GetComponent<InputControl>();
        // The grenade pair appears twice because one press is expected to set both selectGrenPress
        // and grenadeHold; the press name is the assertion message, so a failure names the button.
        var buttons = new (string press, string release, System.Func<bool> held)[]
        {
            ("SprintPressed", "SprintReleased", () => input.sprintHold),
            ("GunChangePressed", "GunChangeReleased", () => input.selectNextPress),
            ("GrenadePrssed", "grenadeReleased", () => input.selectGrenPress),
            ("GrenadePrssed", "grenadeReleased", () => input.grenadeHold),
            ("ReloadPrssed", "ReloadReleased", () => input.reloadPress),
            ("CrouchPressed", "CrouchReleased", () => input.crouchHold),
            ("ZoomPressed", "ZoomReleased", () => input.zoomHold),
        };
        foreach (var (press, release, held) in buttons)
        {
            Tap("GamePlayUi", press);
            Assert.True(held(), press);
            Tap("GamePlayUi", release);
            Assert.False(held(), release);
        }
    }

    [Fact]
    public void Ok_Pause_and_Resume_switch_panels_and_time()
    {
        Open("StoryMode");
        var ui = Find<GamePlayUi>();
        Tap("GamePlayUi", "OkPressed");
        Assert.False(ui.ObjectiveImage.gameObject.activeSelf);
        Assert.True(ui.TimerImage.gameObject.activeSelf);
        Tap("GamePlayUi", "PausePressed");
        Assert.True(ui.PauseImage.gameObject.activeSelf);
        Assert.False(ui.TimerImage.gameObject.activeSelf);
        Assert.Equal(0, Time.timeScale);
        // Pausing shows the slot 3 ad, not the slot 2 ad used for level end.
        Assert.Contains("Ad shown for scene slot 3", Log);
        Tap("GamePlayUi", "ResumePressed");
        Assert.False(ui.PauseImage.gameObject.activeSelf);
        Assert.True(ui.TimerImage.gameObject.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Theory]
    [InlineData("RestartPressed", 2, 2, "StoryMode")]
    [InlineData("NextPressed", 2, 3, "StoryMode")]
    [InlineData("NextPressed", 6, 6, "MainMenuScene")]
    [InlineData("HomePressed", 2, 2, "MainMenuScene")]
    public void end_panel_buttons_load_the_next_scene(string button, int level, int levelAfter, string scene)
    {
        PlayerPrefs.SetInt("LevelInfo", level);
        Open("StoryMode");
        Tap("GamePlayUi", button);
        // The tap only requests the load: the log still names StoryMode until the next Host.Run
        // processes it.
        Assert.Equal("StoryMode", LastScene);
        Host.Run(0);
        Assert.Equal(scene, LastScene);
        Assert.Equal(levelAfter, PlayerPrefs.GetInt("LevelInfo"));
        // Only Next on level 6, the last story level here, unlocks the cruise mode, keeps
        // LevelInfo at 6 and goes to the main menu. Next on level 2 advances to 3, and the other
        // buttons keep the level.
        Assert.Equal(button == "NextPressed" && level == 6 ? 1 : 0, PlayerPrefs.GetInt("CruiseUnlock"));
    }

    [Fact]
    public void each_flag_counts_once_other_tags_not_and_the_last_completes_the_level_once()
    {
        PlayerPrefs.SetInt("LevelSelected", 3);
        PlayerPrefs.SetInt("GamePlayType", 1);
        Open("GamePlay");
        var ui = Find<GamePlayUi>();
        var player = GameObject.Find("FPS Player");
        // The car entering the trigger must not count, so the counter stays at the full 7.
        Enter(player, Find<LevelManage>().TPC);
        Assert.Equal(7, ui.FlagsCounter);
        Enter(player, ui.flags[0]);
        Assert.False(ui.flags[0].activeSelf);
        Assert.Equal(6, ui.FlagsCounter);
        Host.Run(0);
        Assert.False(ui.LevelCompleteImage.gameObject.activeSelf);
        // The first flag is already taken, so only the remaining ones are entered.
        foreach (var flag in ui.flags.Skip(1)) Enter(player, flag);
        Host.Run(1);
        Assert.True(ui.LevelCompleteImage.gameObject.activeSelf);
        Assert.Equal(1, Count("Ad shown for scene slot 2"));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(2)]
    public void countdown_borrows_a_minute_then_fails_the_level_once(int gamePlayType)
    {
        PlayerPrefs.SetInt("GamePlayType", gamePlayType);
        Open("StoryMode");
        Tap("GamePlayUi", "OkPressed");
        var timer = Find<Timer>();
        // With the default minute, 0.01 seconds left is expected to roll over to the next minute
        // and show 0:59 rather than end the level.
        timer.Seconds = 0.01f;
        Host.Run(0);
        Assert.Equal("0:59", timer.TimerText.text);
        timer.Seconds = 0.5f;
        Host.Run(1);
        Assert.True(Find<GamePlayUi>().LevelFailImage.gameObject.activeSelf);
        // This failure leaves time at 0.0000001 instead of 0, for both game play types tested.
        Assert.Equal(0.0000001f, Time.timeScale);
        Assert.Equal(1, Count("Ad shown for scene slot 2"));
    }

    [Theory]
    [InlineData(0, 1)]
    [InlineData(1, 2)]
    [InlineData(5, 1)]
    public void parking_lets_the_passenger_out_and_the_last_point_completes_the_level(int level, int points)
    {
        PlayerPrefs.SetInt("LevelInfo", level);
        Open("StoryMode");
        Tap("GamePlayUi", "OkPressed");
        var ui = Find<GamePlayUi>();
        var timer = Find<Timer>();
        for (int n = 0; n < points; n++)
        {
            Assert.False(ui.LevelCompleteImage.gameObject.activeSelf);
            var point = GameObject.Find("Parking_Points" + n);
            var person = point.GetComponent<Level1>().person;
            Enter(point, Find<LevelManage>().TPC);
            Assert.False(Find<GameControl>().TPCPanel.activeSelf);
            Host.Run(1);
            Enter(point, Find<LevelManage>().TPC); // the car rolls out and back in during the wait
            // The passenger has moved to a positive z before the 4.1 wait and is hidden after it.
            Assert.True(person.transform.position.z > 0);
            Host.Run(4.1f);
            Assert.False(person.activeSelf);
            // A used point is shrunk to zero scale, and the timer is reset to a fresh minute for
            // the next point.
            Assert.Equal(0, point.transform.localScale.x);
            Assert.Equal(1, timer.Minute);
            Assert.True(timer.Seconds > 58);
        }
        Assert.True(ui.LevelCompleteImage.gameObject.activeSelf);
    }

    [Fact]
    public void driving_to_the_point_reloads_the_level_in_first_person()
    {
        PlayerPrefs.SetInt("LevelInfo", 2);
        Open("StoryMode");
        var level = Find<LevelManage>();
        Assert.True(level.TPC.activeSelf);
        Assert.False(level.FPS.activeSelf);
        Tap("GamePlayUi", "OkPressed");
        Enter(GameObject.Find("OnPoint"), level.TPC);
        Assert.False(level.TPCPanel.activeSelf);
        Host.Run(5.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("GamePlayType"));
        // The level reloads in first person, so the old LevelManage reference belongs to the
        // unloaded scene and must be looked up again.
        level = Find<LevelManage>();
        Assert.True(level.FPS.activeSelf && level.FPSPanel.activeSelf && level.Point.activeSelf);
        Assert.False(level.TPC.activeSelf || level.TPCPanel.activeSelf || level.Camera.activeSelf);
        Assert.Equal(level.FPSposition.position, level.FPS.transform.position);
        // Soldiers stay hidden right after the reload; after a further run of 3 they appear and
        // GamePlayType moves from 1 to 2.
        Assert.All(level.Soldiers, s => Assert.False(s.activeSelf));
        Host.Run(3);
        Assert.All(level.Soldiers, s => Assert.True(s.activeSelf));
        Assert.Equal(2, PlayerPrefs.GetInt("GamePlayType"));
    }

    [Fact]
    public void healing_zone_restores_health_and_hit_points()
    {
        PlayerPrefs.SetInt("GamePlayType", 1);
        Open("StoryMode");
        var player = GameObject.Find("FPS Player");
        player.GetComponent<FPSPlayer>().hitPoints = 30;
        // A single OnTriggerStay call is expected to bring both values from 30 straight to the
        // full 100.
        GameObject.Find("OnTrigger").SendMessage("OnTriggerStay", player.GetComponent<Collider>());
        Assert.Equal(100, Find<HealthText>().healthGui);
        Assert.Equal(100, player.GetComponent<FPSPlayer>().hitPoints);
    }

    [Fact]
    public void play_time_is_added_to_the_saved_total_and_submitted_once()
    {
        Open("MainMenuScene");
        // The menu is run first, with finalScore still unset; the 2000 written afterwards is the
        // saved total that two seconds of story mode play add to.
        Host.Run(1.1f);
        PlayerPrefs.SetFloat("finalScore", 2000);
        Load("StoryMode");
        Host.Run(2);
        Tap("CountUp", "StopTimer");
        Host.Run(1);
        // 2000 saved plus 2 seconds played gives 2002, compared at zero decimal places.
        Assert.Equal(2002, PlayerPrefs.GetFloat("finalScore"), 0);
        Assert.Equal(1, Count("Game Center: score 2002 submitted to playtime"));
        Assert.Contains("achievement rookie at 100%, banner shown", Log);
        Assert.Contains("achievement enthusiast at 100%, banner shown", Log);
        // The trailing newline checks that the partial achievements end their log line at the
        // percentage, with no banner text after it.
        Assert.Contains("achievement lover at 37%\n", Log);
        Assert.Contains("achievement addict at 11%\n", Log);
    }
}
