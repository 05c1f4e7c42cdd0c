// Stand-in for the Game Center plug-in (KTGameCenter): a local player signs in a second after
// Authenticate; best scores are kept in memory, achievements are printed. No server is contacted.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KTGameCenter : MonoBehaviour
{
    static KTGameCenter shared;
    bool signedIn;
    readonly Dictionary<string, float> scores = new Dictionary<string, float>();

    public event Action<string> GCUserAuthenticated;
    public event Action<string, string> GCScoreSubmitted;
    public event Action<string, string> GCAchievementSubmitted;
#pragma warning disable CS0067 // raised by calls that the game does not make
    public event Action<string> GCAchievementsReset;
    public event Action<string, int, string> GCMyScoreFetched;
#pragma warning restore CS0067

    public string PlayerAlias => signedIn ? "LocalPlayer" : null;
    public string PlayerName => signedIn ? "Local Player" : null;
    public string PlayerId => signedIn ? "G:" + Environment.UserName : null;

    public static KTGameCenter SharedCenter()
    {
        if (shared == null)
        {
            var center = new GameObject("KTGameCenter");
            DontDestroyOnLoad(center);
            shared = center.AddComponent<KTGameCenter>();
        }
        return shared;
    }

    public void Authenticate() => StartCoroutine(SignIn());

    IEnumerator SignIn()
    {
        yield return new WaitForSeconds(1);
        signedIn = true;
        GCUserAuthenticated?.Invoke("authenticated");
    }

    public bool IsGameCenterAuthenticated() => signedIn;

    public void SubmitFloatScore(float score, int decimals, string leaderboardId)
    {
        if (signedIn)
        {
            scores[leaderboardId] = Math.Max((float)Math.Round(score, decimals), scores.GetValueOrDefault(leaderboardId));
            Debug.Log("Game Center: score " + score.ToString("F" + decimals) + " submitted to " + leaderboardId);
        }
        GCScoreSubmitted?.Invoke(leaderboardId, signedIn ? "" : "player not authenticated");
    }

    public void SubmitAchievement(int percent, string achievementId, bool showBanner)
    {
        if (signedIn) Debug.Log("Game Center: achievement " + achievementId + " at " + percent + "%" + (showBanner ? ", banner shown" : ""));
        GCAchievementSubmitted?.Invoke(achievementId, signedIn ? "" : "player not authenticated");
    }

    public void ShowLeaderboard(string leaderboardId)
    {
        Debug.Log("Game Center: leaderboard " + leaderboardId + ", best score " + (scores.TryGetValue(leaderboardId, out var best) ? best.ToString() : "none"));
    }
}
