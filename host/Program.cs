// The start: plays the engine's part. It builds the game's scene from the real classes, with blank
// placeholder prefabs and clips in every field the scene would fill, starts the config server
// stand-in and points WWW at it, loads the scene, then runs the commands typed on standard input,
// one a line (see README.md), and prints what happens.
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// A touch point far from every spot that Spot hands out (those sit at y 10000), for touches
    /// that should land on no object.
    /// </summary>
    static readonly Vector2 blank = new Vector2(-10000, -10000);
    /// <summary>
    /// Shared by Main, which starts and stops it, and by the server and config commands, which turn
    /// it off or on and change its settings between downloads.
    /// </summary>
    static ConfigServer server;
    /// <summary>
    /// Counts the colliders Spot has placed, so each new one lands 10 units to the right of the one
    /// before.
    /// </summary>
    static int spots;

    static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        string prefs = "game.prefs";
        // Arguments are read in pairs, so a trailing flag with no value is ignored, as is any pair
        // with an unknown flag; for example --prefs a.prefs --device X sets both.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--prefs") prefs = args[i + 1];
            if (args[i] == "--device") SystemInfo.deviceModel = args[i + 1];
        }
        // Prefs, the server and its address are all set before PlayerLoop.Load, so they are in
        // place when the scene's behaviours get Awake.
        PlayerPrefs.Load(prefs);
        server = new ConfigServer();
        server.Start();
        Environment.SetEnvironmentVariable("WWW_ADDRESS", server.address);
        BuildScene();
        // Must follow BuildScene: AddComponent calls Awake only once loaded is set, so the
        // components added while building get Awake exactly once, here.
        PlayerLoop.Load();
        string line;
        // Input ends at end of stream or at a quit line; blank lines are skipped, and every other
        // line is echoed before it runs.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (line.Trim() == "") continue;
            Console.WriteLine("> " + line.Trim());
            try
            {
                // Splitting into at most three parts keeps the rest of the line whole: send Foo
                // Bar baz gives send, Foo and Bar baz.
                Run(line.Trim().Split(' ', 3));
            }
            catch (Exception e)
            {
                // A failing command only prints its exception, and the loop goes on to the next
                // line.
                Console.WriteLine("Exception: " + e);
            }
        }
        // OnApplicationQuit is broadcast before PlayerPrefs.Save, so values written by quit
        // handlers are saved too.
        PlayerLoop.Broadcast("OnApplicationQuit", null);
        PlayerPrefs.Save();
        server.Stop();
        return 0;
    }

    /// <summary>
    /// Unlike a bare new GameObject, which stays outside the scene, this registers the object as a
    /// scene root.
    /// </summary>
    static GameObject Root(string name)
    {
        GameObject gameObject = new GameObject(name);
        PlayerLoop.roots.Add(gameObject);
        return gameObject;
    }

    /// <summary>
    /// The scene as the game's scene holds it; a prefab is a blank object outside the scene, named
    /// after its field.
    /// </summary>
    static void BuildScene()
    {
        Transform system = Root("System").transform;
        Type[] codes = { typeof(MainProcessCode), typeof(ConnectionCode), typeof(ResourceCode), typeof(IntroCode), typeof(SiriesCode), typeof(MenuCode), typeof(PlayCode), typeof(MissCode), typeof(SuccessCode), typeof(DataCode), typeof(InputCode), typeof(SoundCode) };
        foreach (Type code in codes)
        {
            // system.Find makes a child named after each class on demand; the components are added
            // before loading, so they get no Awake yet.
            Component component = system.Find(code.Name).gameObject.AddComponent(code);
            // Every public GameObject field gets its own blank object, named after the field with
            // prefab removed (prefabMenu becomes Menu); it sits outside the scene until it is
            // instantiated.
            foreach (FieldInfo field in code.GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (field.FieldType == typeof(GameObject)) field.SetValue(component, new GameObject(field.Name.Replace("prefab", "")));
        }
        system.Find("Main Camera").gameObject.AddComponent(typeof(Camera));
        foreach (string name in new[] { "AudioBGM", "AudioSE0", "AudioSE1", "AudioSE2", "AudioSE3" })
            system.Find(name).gameObject.AddComponent(typeof(AudioSource));
        // Get rather than GetComponent, which would add a blank component if none were found.
        SoundCode sound = (SoundCode)system.Find("SoundCode").gameObject.Get(typeof(SoundCode));
        // Each slot of the clip arrays gets a named blank clip; the arrays keep their length.
        for (int i = 0; i < sound.bgmClip.Length; i++) sound.bgmClip[i] = new AudioClip { name = "bgm" + i };
        for (int i = 0; i < sound.seClip.Length; i++) sound.seClip[i] = new AudioClip { name = "se" + i };
        // Empty roots with no MonoBehaviour, so a SendMessage to one of them prints the call
        // instead of running code.
        foreach (string name in new[] { "ADGenerationMovieCode", "ADGenerationRectangleCode", "AdMobBannerCode", "AdMobInterstitialCode", "AdMobMediumRectangleCode", "AdMobMediumRectangleCode2", "AdMobNativeExpressAdCode", "AdMobRewardVideoCode", "FirebaseAnalyticsCode", "FiveAdObject", "IgaworksAndroidInit", "IronSourceCode", "NativeDialogCode", "Sap2Tcp2Share", "SimpleAndroidNotificationsCode", "TTADCode", "UniClipboardCode" })
            Root(name);
        Root("MaioInitializer").AddComponent(typeof(MaioInitializer));
        Root("DebugText").AddComponent(typeof(TextMesh));
    }

    static void Run(string[] words)
    {
        // Null when the line is only the verb.
        string argument = words.Length > 1 ? words[1] : null;
        GameObject target;
        switch (words[0])
        {
            case "wait":
                // Seconds become frames at 60 per second, rounded: wait 0.5 runs 30 frames. The
                // invariant culture makes 0.5 parse the same everywhere; zero or a negative value
                // runs no frame.
                for (int frames = (int)Math.Round(float.Parse(argument, CultureInfo.InvariantCulture) * 60); frames > 0; frames--) PlayerLoop.Frame();
                break;
            case "tap":
                if (argument == null)
                {
                    // A tap with no target lands on nothing, at the blank point.
                    Touch(TouchPhase.Began, blank);
                    Touch(TouchPhase.Ended, blank);
                }
                else if ((target = Target(argument, "tap")) != null)
                {
                    // Each Touch is one frame, so a tap takes two; the second Spot call returns
                    // the same point, because the collider already exists.
                    Touch(TouchPhase.Began, Spot(target));
                    Touch(TouchPhase.Ended, Spot(target));
                }
                break;
            case "drag":
                if ((target = Target(argument, "drag")) != null)
                {
                    // A drag starts on the target, then moves to the blank point and ends there,
                    // over three frames.
                    Touch(TouchPhase.Began, Spot(target));
                    Touch(TouchPhase.Moved, blank);
                    Touch(TouchPhase.Ended, blank);
                }
                break;
            case "click":
                if ((target = Target(argument, "click")) == null) break;
                Button button = (Button)target.Get(typeof(Button));
                // Only an existing Button that is not interactable refuses the click; an object
                // with no Button is clicked.
                if (button != null && !button.interactable)
                {
                    Console.WriteLine("click " + argument + ": refused, not interactable");
                    break;
                }
                UIButtonInputListenerCode listener = (UIButtonInputListenerCode)target.Get(typeof(UIButtonInputListenerCode));
                // A listener is added only if none exists, taking its code from the third word
                // (default 0); an existing listener keeps its own code, and the third word is then
                // ignored.
                if (listener == null)
                {
                    listener = (UIButtonInputListenerCode)target.AddComponent(typeof(UIButtonInputListenerCode));
                    listener.code = words.Length > 2 ? int.Parse(words[2]) : 0;
                }
                listener.UIButtonInputListener();
                // One frame runs after the click, so what it started is processed.
                PlayerLoop.Frame();
                break;
            case "type":
                InputField field = null;
                // All walks the roots in the order they were added, so the last active InputField
                // found is the one on the newest screen.
                foreach (GameObject gameObject in PlayerLoop.All())
                    if (gameObject.activeInHierarchy && gameObject.Get(typeof(InputField)) != null) field = (InputField)gameObject.Get(typeof(InputField));
                if (field == null) Console.WriteLine("type: no input field is shown");
                else field.text = string.Join(" ", words, 1, words.Length - 1);
                break;
            case "send":
                // The third word holds the method name, then an optional value that goes on as a
                // string; Call converts it to the parameter's type.
                string[] message = words[2].Split(' ', 2);
                target = GameObject.Find(argument);
                if (target == null) Console.WriteLine("send: no active object " + argument);
                else target.SendMessage(message[0], message.Length > 1 ? message[1] : null);
                break;
            case "pause":
            case "resume":
                // Both send OnApplicationPause to every active behaviour, with true for pause and
                // false for resume.
                PlayerLoop.Broadcast("OnApplicationPause", words[0] == "pause");
                break;
            case "server":
                if (argument == "off") server.Stop();
                else server.Start();
                break;
            case "config":
                // With a value the key is set; without one it is removed, so the next reply leaves
                // it out.
                if (words.Length > 2) server.settings[argument] = words[2];
                else server.settings.Remove(argument);
                break;
            case "screen":
                ShowScreen();
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    static void Touch(TouchPhase phase, Vector2 position)
    {
        // The touch is visible for exactly one frame and is then cleared, so the next frame sees
        // no touch.
        Input.touches = new[] { new Touch { phase = phase, position = position } };
        PlayerLoop.Frame();
        Input.touches = new Touch[0];
    }

    /// <summary>
    /// The newest active object of that name; a name only hidden objects have is refused, and a name
    /// no object has gets a placeholder on the newest screen, as its prefab would hold it.
    /// </summary>
    static GameObject Target(string name, string verb)
    {
        GameObject found = null;
        bool hidden = false;
        GameObject screen = null;
        foreach (GameObject gameObject in PlayerLoop.All())
        {
            // A later match overwrites an earlier one, so the newest active object wins; hidden
            // counts only when no active object has the name.
            if (gameObject.name == name && gameObject.activeInHierarchy) found = gameObject;
            else if (gameObject.name == name) hidden = true;
            // A screen is an active root whose name ends in (Clone), the suffix Instantiate gives;
            // the last one found is the newest.
            if (gameObject.transform.parentTransform == null && gameObject.activeInHierarchy && gameObject.name.EndsWith("(Clone)")) screen = gameObject;
        }
        if (found != null) return found;
        if (hidden) Console.WriteLine(verb + " " + name + ": refused, it is hidden");
        else if (screen != null) return screen.transform.Find(name).gameObject;
        else Console.WriteLine(verb + " " + name + ": no screen is shown");
        return null;
    }

    /// <summary>
    /// Gives the object a collider, at a spot of its own as the prefab's layout would, and returns
    /// where it is.
    /// </summary>
    static Vector2 Spot(GameObject target)
    {
        // Only the first call places the object; one that already has a collider keeps its
        // position.
        if (target.Get(typeof(Collider2D)) == null)
        {
            target.AddComponent(typeof(BoxCollider2D));
            Vector3 parent = target.transform.parentTransform == null ? new Vector3(0, 0, 0) : target.transform.parentTransform.position;
            spots++;
            // The local position subtracts the parent's, so the world point is (10 × spots,
            // 10000): the third spot under a parent at (5, 2) gets local (25, 9998) and world (30,
            // 10000).
            target.transform.localPosition = new Vector3(10 * spots - parent.x, 10000 - parent.y, 0);
        }
        return target.transform.position;
    }

    static void ShowScreen()
    {
        // Prints main_state, then one line per active object that has anything to show: its text,
        // its last animation, and whether it takes a tap or a click.
        Console.WriteLine("main_state " + MainProcessCode.main_state);
        foreach (GameObject gameObject in PlayerLoop.All())
        {
            if (!gameObject.activeInHierarchy) continue;
            string shown = "";
            string text = null;
            // The later checks win, so an InputField's text beats a Text's, and a Text's beats a
            // TextMesh's.
            if (gameObject.Get(typeof(TextMesh)) != null) text = ((TextMesh)gameObject.Get(typeof(TextMesh))).text;
            if (gameObject.Get(typeof(Text)) != null) text = ((Text)gameObject.Get(typeof(Text))).text;
            if (gameObject.Get(typeof(InputField)) != null) text = ((InputField)gameObject.Get(typeof(InputField))).text;
            // Newlines are escaped so each object stays on one output line.
            if (!string.IsNullOrEmpty(text)) shown += " \"" + text.Replace("\n", "\\n") + "\"";
            Animation animation = (Animation)gameObject.Get(typeof(Animation));
            if (animation != null && animation.last != null) shown += " [" + animation.last + "]";
            if (gameObject.name.StartsWith("INPUT_BUTTON_") || gameObject.Get(typeof(Collider2D)) != null) shown += " (tap)";
            UIButtonInputListenerCode listener = (UIButtonInputListenerCode)gameObject.Get(typeof(UIButtonInputListenerCode));
            Button button = (Button)gameObject.Get(typeof(Button));
            if (listener != null) shown += " (click " + listener.code + (button != null && !button.interactable ? ", not interactable" : "") + ")";
            // Objects that have nothing to show are left out; the rest are printed with their path
            // from the root.
            if (shown != "") Console.WriteLine(gameObject.transform.path + shown);
        }
    }
}
