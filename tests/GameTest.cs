using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one static world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A new game for each test: the world reset as at launch, the example's scenes, the log captured.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Host.Reset();
        StandInStore.Paid = false;
        foreach (var field in new[] { "m_StoreController", "m_StoreExtensionProvider" })
            typeof(IAPManager).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Scenes.Register();
        Console.SetOut(log);
    }

    public void Dispose() => Console.SetOut(console);

    protected string Log => log.ToString();
    protected int Count(string text) => Regex.Matches(Log, Regex.Escape(text)).Count;
    protected string LastScene => Regex.Match(Log, @"\[host\] scene (\S+) loaded", RegexOptions.RightToLeft).Groups[1].Value;

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Host.Run(0);
    }

    /// <summary>The game from its first scene, then the given scene with its first frame run.</summary>
    protected static void Open(string scene)
    {
        Load("Splash");
        Load(scene);
        Host.Run(0);
    }

    protected static void Tap(string name, string method, object argument = null) => GameObject.Find(name).SendMessage(method, argument);
    protected static void Enter(GameObject trigger, GameObject other) => trigger.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
}
