// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): the
// plain types the game's scripts use. There is no sound device, browser or screen: sounds and URLs
// are printed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Every frame lasts a fixed 0.02 seconds times timeScale, unlike Unity, where deltaTime is
        /// the measured length of the last frame.
        /// </summary>
        public static float deltaTime => Host.Step * timeScale;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory while the process runs, unlike Unity, which stores them
        /// between runs.
        /// </summary>
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key) => prefs.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static float GetFloat(string key) => prefs.TryGetValue(key, out var v) && v is float f ? f : 0;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteAll() => prefs.Clear();
    }

    /// <summary>The stand-in runs as LinuxPlayer unless the host sets another platform.</summary>
    public enum RuntimePlatform { LinuxPlayer, OSXPlayer, IPhonePlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static string identifier = "com.DefaultCompany.Game";
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class ScriptableObject : Object { }
    public class TextAreaAttribute : Attribute { }
    public class Collider : Component { }
    public class Animator : Behaviour { }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; Debug.Log("Music plays"); }
        public void Stop() { isPlaying = false; Debug.Log("Music stops"); }
        public void PlayOneShot(AudioClip clip) => Debug.Log("PlayOneShot " + clip.name);
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour { public float fillAmount = 1; }
    public class Text : Behaviour { public string text = ""; }
    public class Button : Behaviour { public bool interactable = true; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame, as in Unity.</summary>
        public static void LoadScene(string sceneName)
        {
            int index = Host.Scenes.FindIndex(s => s.name == sceneName);
            if (index < 0) Console.Error.WriteLine("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            else Host.pending = index;
        }
    }
}
