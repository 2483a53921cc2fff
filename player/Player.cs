// Stand-in of the Unity player: starts the game at its first scene, runs the frames and takes the
// player's input, one command a line (see the README). Argument "android": run as on an Android device.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    /// <summary>
    /// DoNotVerify gives the path even when the application-data folder is missing;
    /// PlayerPrefs.Save creates any missing folders on its first write.
    /// </summary>
    static readonly string Prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "DressUp", "PlayerPrefs.txt");

    public static void Main(string[] args)
    {
        // "android" may stand anywhere among the arguments; any other argument is ignored.
        Start(args.Contains("android"), Prefs);
        string line;
        // Stops at end of input, or once a command has made the game call Application.Quit; the
        // flag is checked before each read, so no line is read after a quit.
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            Do(line);
        }
    }

    public static void Start(bool android, string prefsPath)
    {
        // Reset drops every object, routine and held key of an earlier run; Load builds and wakes
        // the first scene, but no Start or Update runs until a wait or key command.
        Engine.Reset(android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer, prefsPath, Scenes.Build);
        Engine.Load(Scenes.First);
    }

    public static void Do(string line)
    {
        // At most four words: the fourth keeps the rest of the line, spaces included, so "send
        // Name Say hello there" passes "hello there" as ARG.
        string[] words = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        // Invariant culture reads "0.5" the same under any locale; Run rounds to whole frames of
        // 1/60 s, so wait 1 runs 60 frames and wait 0.005 runs none.
        if (command == "wait" && words.Length == 2 && float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds))
        {
            Engine.Run(seconds);
        }
        else if (command == "send" && words.Length >= 3)
        {
            Send(words[1], words[2], words.Length > 3 ? words[3] : null);
        }
        else if (command == "tap" && words.Length == 2)
        {
            GameObject target = GameObject.Find(words[1]);
            Toggle toggle = target ? target.GetComponent<Toggle>() : null;
            if (toggle == null)
            {
                Console.WriteLine("no toggle on screen named " + words[1]);
                return;
            }
            // Goes through the setter, so listeners run and the rest of its group turns off;
            // tapping the only toggle that is on in a group changes nothing.
            toggle.isOn = !toggle.isOn;
        }
        else if (command == "key" && words.Length == 2 && Enum.TryParse(words[1], out KeyCode key))
        {
            Engine.Press(key);
        }
        else if (command == "look")
        {
            Console.WriteLine("scene " + SceneManager.GetActiveScene().name + ", volume " + AudioListener.volume);
            foreach (GameObject root in Engine.Roots)
            {
                Show(root, "");
            }
        }
        else if (command != "")
        {
            // An empty line is ignored; an unknown command or a wrong word count prints this help.
            Console.WriteLine("commands: wait SECONDS | send OBJECT METHOD [ARG] | tap TOGGLE | key Escape | look");
        }
    }

    /// <summary>
    /// What a button's OnClick or a message from the Android side does: METHOD is called on each
    /// component of the active object that has it, with ARG turned into its parameter's type.
    /// </summary>
    static void Send(string name, string method, string arg)
    {
        GameObject target = GameObject.Find(name);
        if (target == null)
        {
            Console.WriteLine("no active object named " + name);
            return;
        }
        bool found = false;
        foreach (Component c in target.GetComponents<Component>())
        {
            MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null)
            {
                continue;
            }
            found = true;
            try
            {
                // Only the first parameter takes ARG; later ones, and the first when no ARG is
                // given, get their default or null, so ARG "3" for (int n, bool b = true) gives
                // [3, true].
                object[] args = m.GetParameters().Select((p, i) => i > 0 || arg == null ? (p.HasDefaultValue ? p.DefaultValue : null) : Convert(arg, p.ParameterType)).ToArray();
                Engine.Invoke(c, m, args);
            }
            catch (ArgumentException e)
            {
                // Raised by Convert, or by reflection when the text is passed to a parameter that
                // cannot take a string; errors inside the method are reported by Engine.Invoke
                // instead.
                Console.WriteLine(e.Message);
            }
        }
        if (!found)
        {
            Console.WriteLine(name + " has no method " + method);
        }
    }

    static object Convert(string text, Type type)
    {
        if (type == typeof(int))
        {
            return int.TryParse(text, out int number) ? number : throw new ArgumentException(text + " is not a whole number");
        }
        // Any type other than int and bool gets the text unchanged; bool.TryParse takes true or
        // false in any letter case.
        return type == typeof(bool) ? bool.TryParse(text, out bool flag) ? flag : throw new ArgumentException(text + " is not true or false") : (object)text;
    }

    static void Show(GameObject go, string indent)
    {
        // An inactive object is left out together with all its children.
        if (!go.activeSelf)
        {
            return;
        }
        // One line per object, children indented two spaces more, e.g. "Girl1 (0.00, -0.50, 82.00)
        // sprite 'girl 1'" in the game scene.
        string line = indent + go.name + " " + go.transform.position;
        SpriteRenderer picture = go.GetComponent<SpriteRenderer>();
        if (picture != null && picture.sprite != null)
        {
            line += " sprite '" + picture.sprite.name + "'";
        }
        TMPro.TextMeshProUGUI text = go.GetComponent<TMPro.TextMeshProUGUI>();
        if (text != null)
        {
            line += " text '" + text.text + "'";
        }
        Toggle toggle = go.GetComponent<Toggle>();
        if (toggle != null)
        {
            line += toggle.isOn ? " on" : " off";
        }
        Animator animator = go.GetComponent<Animator>();
        if (animator != null)
        {
            // Shows False while the trans flag has never been set.
            line += " trans " + animator.GetBool("trans");
        }
        Console.WriteLine(line);
        for (int i = 0; i < go.transform.childCount; i++)
        {
            Show(go.transform.GetChild(i).gameObject, indent + "  ");
        }
    }
}
