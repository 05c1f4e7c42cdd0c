// Starts the game as the Unity host would: loads the first scene, then plays one command a line
// from standard input (wait, tap, enter, stay, show; see README.md) until its end.
// Optional argument: the RuntimePlatform to run as, for instance IPhonePlayer or Android.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

if (args.Length > 0) Application.platform = Enum.Parse<RuntimePlatform>(args[0]);
Scenes.Register();
SceneManager.LoadScene(Host.Scenes[0].name);
Host.Run(0);

for (string line; (line = Console.ReadLine()) != null;)
{
    var words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
    if (words.Length == 0) continue;
    switch (words[0])
    {
        case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
            Host.Run(seconds);
            break;
        case "tap" when words.Length is 3 or 4:
            var button = Named(words[1], true);
            object argument = words.Length < 4 ? null : int.TryParse(words[3], out int number) ? number : Named(words[3], false);
            if (button != null && (words.Length < 4 || argument != null)) button.SendMessage(words[2], argument);
            break;
        case "enter" or "stay" when words.Length == 3:
            var trigger = Named(words[1], true);
            var collider = Named(words[2], true)?.GetComponent<Collider>();
            if (trigger != null && collider != null) trigger.SendMessage(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerStay", collider);
            break;
        case "show" when words.Length == 2:
            if (Named(words[1], false) is GameObject shown)
                Console.WriteLine(shown.name + ": " + (shown.activeInHierarchy ? "shown" : "hidden")
                    + (shown.GetComponent<Text>() is Text text ? ", text \"" + text.text + "\"" : "")
                    + (shown.GetComponent<Button>() is Button b ? ", interactable " + b.interactable : "")
                    + (shown.GetComponent<Image>() is Image image ? ", fillAmount " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : ""));
            break;
        default:
            Console.WriteLine("Unknown command: " + line);
            break;
    }
}

// An object by name: only an active one where a player or physics reaches it, any one to show.
static GameObject Named(string name, bool activeOnly)
{
    var found = Host.Objects.Where(g => g.name == name && (g.activeInHierarchy || !activeOnly)).OrderByDescending(g => g.activeInHierarchy).FirstOrDefault();
    if (found == null) Console.WriteLine("No " + (activeOnly ? "active " : "") + "object named " + name);
    return found;
}
