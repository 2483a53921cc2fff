// The game's scenes as the Unity editor lays them out: each scene's objects, their components and
// the fields and toggle calls set in the Inspector. Sprites are blank placeholders named after what
// they show; no Unity scene file is written.
using System;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public const string First = "StartScene";

    // The dress-up categories in the menu's order: toggle and list names, the girls' list fields
    // (hairList ...), sprite arrays (Hairs ...), toggle calls (HairOn ...) and sprite objects.
    static readonly string[] Kinds = { "Hair", "Dress", "Shoe", "Ear", "Neck", "Purse" };
    /// <summary>
    /// Kinds, Arrays, Worn and Counts are read by one index k, so they must keep the same length
    /// and order.
    /// </summary>
    static readonly string[] Arrays = { "Hairs", "Dresses", "Shoes", "Ears", "Necks", "Purses" };
    /// <summary>
    /// The last kind's worn object is named Bag, e.g. Bag1, not Purse1.
    /// </summary>
    static readonly string[] Worn = { "Hair", "Dress", "Shoe", "Ear", "Neck", "Bag" };
    /// <summary>
    /// Item toggles and sprites per kind: Dress, at k = 1, gets 14, named Dress1_1 to Dress1_14 for
    /// girl 1.
    /// </summary>
    static readonly int[] Counts = { 6, 14, 6, 7, 7, 7 };

    /// <summary>
    /// Called by Engine.Load while its loading flag is set, so AddComponent and SetActive wake
    /// nothing here; Awake runs only after the whole scene is built, when every Wire below has
    /// already filled the scripts' fields.
    /// </summary>
    public static void Build(string scene)
    {
        switch (scene)
        {
            case First:
                Picture("Splash", "splash").AddComponent<LoadScene>();
                break;
            case "LoadScene":
                Picture("Loading", "loading").AddComponent<LoadSc>();
                break;
            case "MenuScene":
                Menu();
                break;
            case "SelectScene":
                Control select = Controller();
                select.GirlBtn1 = Picture("GirlBtn1", "girl 1 button");
                select.GirlBtn2 = Picture("GirlBtn2", "girl 2 button");
                select.lockGroup = new[] { Lock("Lock1", m_Type.m1), Lock("Lock2", m_Type.m2), Lock("Lock3", m_Type.m1) };
                break;
            case "GameScene":
                Game();
                break;
            default:
                // The old scene's objects are already gone by now, so an unknown name leaves
                // nothing but the objects kept by DontDestroyOnLoad.
                Debug.LogError("Scene '" + scene + "' is not in the build");
                break;
        }
    }

    static void Menu()
    {
        Control c = Controller();
        c.Girl1 = Picture("Girl1", "girl 1", -11.05f, -3.78f, 77);
        c.Girl2 = Picture("Girl2", "girl 2", 11.25f, -3.78f, 77);
        // Made inactive, so GameObject.Find and look miss it until the game sets it active.
        c.PlayBtn = Picture("PlayBtn", "play button", active: false);
        // Starts on; the value is set before the listener is added, so MuteSound is not called
        // while the menu is built, only on a later tap.
        c.soundBtn = Toggle("soundBtn", null, null, true, Call(c, "MuteSound"));
        c.exitBd = Picture("exitBd", "exit board", active: false);
        new GameObject("SDKManager").AddComponent<SDKManager>();
        ExitUI exit = new GameObject("ExitUI").AddComponent<ExitUI>();
        exit.Exit = Picture("Exit", "exit panel", active: false, parent: exit.transform);
    }

    static void Game()
    {
        Control c = Controller();
        c.ChangeRoom = Picture("ChangeRoom", "dressing room");
        c.Girl1 = Girl(1, c, girl => girl.AddComponent<girl1>());
        c.Girl2 = Girl(2, c, girl => girl.AddComponent<girl2>());
        c.exitBtn = Picture("exitBtn", "exit button");
        c.exitBd = Picture("exitBd", "exit board", active: false);
        c.pointBd1 = Picture("pointBd1", "score board", -2.35f, 3, 80, false);
        c.result1Text = new GameObject("result1Text").AddComponent<TextMeshProUGUI>();
        // The result texts sit under boards that start inactive, so they stay hidden from look and
        // Find until their board is activated.
        c.result1Text.transform.parent = c.pointBd1.transform;
        c.pointBd2 = Picture("pointBd2", "score board", 2.17f, 3, 80, false);
        c.result2Text = new GameObject("result2Text").AddComponent<TextMeshProUGUI>();
        c.result2Text.transform.parent = c.pointBd2.transform;
        c.fireworks = Picture("fireworks", "fireworks", -4.25f, 0, 76, false);
        c.replayBtn = Picture("replayBtn", "replay button", active: false);
    }

    /// <summary>
    /// Girl n with her worn sprites, her list (a menu of category toggles and an item list with
    /// one toggle list per category) and her done button, wired into her script and Control.
    /// </summary>
    static GameObject Girl(int n, Control c, Func<GameObject, MonoBehaviour> script)
    {
        // Both girls are placed at (0, -0.5, 82); the list built below is a separate root object,
        // not her child.
        GameObject girl = Picture("Girl" + n, "girl " + n, 0, -0.5f, 82);
        MonoBehaviour g = script(girl);
        foreach (string worn in Worn)
        {
            // Renderers such as Hair1 or Bag1, made with no sprite.
            new GameObject(worn + n).AddComponent<SpriteRenderer>().transform.parent = girl.transform;
        }
        GameObject list = new GameObject("GirlList" + n);
        GameObject menu = Child("menuList" + n, list);
        GameObject items = Child("itemList" + n, list);
        ToggleGroup tabs = menu.AddComponent<ToggleGroup>();
        Wire(g, "menuList", menu);
        Wire(g, "itemList", items);
        for (int k = 0; k < Kinds.Length; k++)
        {
            // The tabs share one group, so one always stays on; HairTab starts on, and each tab
            // change calls the script's MenuChange.
            Toggle(Kinds[k] + "Tab" + n, menu, tabs, k == 0, Call(g, "MenuChange"));
            GameObject kind = Child(Kinds[k] + "List" + n, items);
            ToggleGroup group = kind.AddComponent<ToggleGroup>();
            Sprite[] sprites = new Sprite[Counts[k]];
            for (int i = 0; i < sprites.Length; i++)
            {
                sprites[i] = new Sprite(Kinds[k].ToLower() + " " + (i + 1) + " of girl " + n);
                // The first item of each kind starts on. Each change calls the same method
                // whatever the value: tapping Hair1_3 while Hair1_1 is on turns Hair1_1 off first,
                // so HairOn runs twice.
                Toggle(Kinds[k] + n + "_" + (i + 1), kind, group, i == 0, Call(g, Kinds[k] + "On"));
            }
            // Fields such as hairList and purseList get the toggle list; Hairs to Purses get the
            // sprites.
            Wire(g, Kinds[k].ToLower() + "List", kind);
            Wire(g, Arrays[k], sprites);
        }
        GameObject done = Picture("doneBtn" + n, "done button");
        // The script's field is doneBtn1 for either girl, while Control gets doneBtn1 or doneBtn2
        // by n.
        Wire(g, "doneBtn1", done);
        Wire(c, "doneBtn" + n, done);
        Wire(c, "GirlList" + n, list);
        return girl;
    }

    static Control Controller()
    {
        GameObject control = new GameObject("Control");
        control.AddComponent<AudioSource>();
        Control c = control.AddComponent<Control>();
        c.buttonsd = new AudioClip();
        // A root object whose Animator starts with no flags set, so look shows trans False.
        c.Curtain = new GameObject("Curtain");
        c.Curtain.AddComponent<Animator>();
        return c;
    }

    static GameObject Lock(string name, m_Type type)
    {
        GameObject lockObject = Picture(name, "lock");
        lockObject.AddComponent<LockCtrl>().m_type = type;
        return lockObject;
    }

    /// <summary>
    /// Defaults place the picture at the origin as a root object; an object set inactive here gets
    /// no Awake, Start or Update until SetActive(true).
    /// </summary>
    static GameObject Picture(string name, string sprite, float x = 0, float y = 0, float z = 0, bool active = true, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<SpriteRenderer>().sprite = new Sprite(sprite);
        go.transform.position = new Vector3(x, y, z);
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// A toggle whose value is set as in the Inspector, before its call is wired to its
    /// onValueChanged.
    /// </summary>
    static Toggle Toggle(string name, GameObject parent, ToggleGroup group, bool on, Action call)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        Toggle toggle = go.AddComponent<Toggle>();
        if (group != null)
        {
            toggle.group = group;
        }
        // Set before the listener is added, so building calls no game method; a toggle made off
        // returns early in the setter, since it is already off.
        toggle.isOn = on;
        toggle.onValueChanged.AddListener(value => call());
        return toggle;
    }

    static void Wire(object script, string field, object value)
    {
        // Only a public instance field of exactly that name is found.
        script.GetType().GetField(field).SetValue(script, value);
    }

    static Action Call(object script, string method)
    {
        // Looked up once while wiring; the method must be public and take no parameters, and its
        // errors are logged by Engine.Invoke.
        MethodInfo m = script.GetType().GetMethod(method);
        return () => Engine.Invoke(script, m, new object[0]);
    }
}
