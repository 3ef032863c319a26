using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Starts the server stand-in and the game, then turns typed commands into clicks, keys, drags and frames.
public static class Program
{
    const string Usage = "commands: send <object> [message=OnClick] [arg] | key <KeyCode> [seconds] | stick <x> <y> [stick] | lift [stick] | drag <dx> <dy> | mouse <x> <y> [click] | wait <seconds> | goto <object> <x> <y> <z> | load <scene> (e.g. Shooter3) | show | scene | quit";

    public static void Main()
    {
        var server = new GameServer(0);
        server.Start();
        if (Environment.GetEnvironmentVariable("CONTROLLER_URL") == null) Environment.SetEnvironmentVariable("CONTROLLER_URL", server.Url);
        Scenes.Use();
        Console.WriteLine(Usage);
        Host.LoadScene("LoadingScene");
        Frames("");
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit") Run(line);
        server.Stop();
    }

    // Runs one command, then steps a frame (and through any scene load it started).
    public static void Run(string line)
    {
        var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return;
        string scene = Application.loadedLevelName;
        try
        {
            Do(a);
        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message + "\n" + Usage);
            return;
        }
        Frames(scene);
    }

    static void Do(string[] a)
    {
        switch (a[0])
        {
            case "send":
                var go = Find(a[1]);
                string message = a.Length > 2 ? a[2] : "OnClick";
                if (go == null) Console.WriteLine("no object " + a[1]);
                else if (!Taps(go, message)) Console.WriteLine(a[1] + " takes no tap");
                else if (a.Length > 3) go.SendMessage(message, Arg(a[3]));
                else go.SendMessage(message);
                break;
            case "key":
                var key = (KeyCode)Enum.Parse(typeof(KeyCode), a[1], true);
                Input.SetKey(key, true);
                if (a.Length > 2) Host.Run(Num(a[2])); else Host.Step();
                Input.SetKey(key, false);
                break;
            case "stick": Stick(a, 3).Move(new Vector3(Num(a[1]), Num(a[2]), 0)); break;
            case "lift": Stick(a, 1).Lift(); break;
            case "drag": FingerGestures.Drag(new Vector2(Num(a[1]), Num(a[2]))); break;
            case "mouse": // the pointer at screen point (x, y); a click holds the left button for a frame
                Input.mousePosition = new Vector3(Num(a[1]), Num(a[2]), 0);
                if (a.Length > 3) Do(new[] { "key", "Mouse0" });
                break;
            case "wait": Host.Run(Num(a[1])); break;
            case "goto": Find(a[1]).transform.position = new Vector3(Num(a[2]), Num(a[3]), Num(a[4])); break; // no physics: places what the player would drive there
            case "load": Host.LoadScene(a[1]); break;
            case "show":
                foreach (var o in Host.Objects.Where(o => o.activeInHierarchy))
                {
                    var text = o.GetComponent<TextMesh>();
                    var label = o.GetComponent<UILabel>();
                    foreach (var s in new[] { text == null ? null : text.text, label == null ? null : label.text })
                        if (!string.IsNullOrEmpty(s)) Console.WriteLine(o.name + ": " + s.Replace("\n", " "));
                }
                break;
            case "scene": Console.WriteLine(Application.loadedLevelName); break;
            default: throw new ArgumentException("unknown command " + a[0]);
        }
    }

    static void Frames(string scene)
    {
        Host.Step();
        for (int i = 0; i < 10 && Application.loadedLevelName == "LoadingScene"; i++) Host.Step();
        if (Application.loadedLevelName != scene) Host.Run(1);
    }

    // Active objects first.
    static GameObject Find(string name)
    {
        return Host.Objects.Where(o => o.name == name).OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();
    }

    // As in the engine, a tap reaches an object only while it is active and, where it has colliders, through an enabled
    // one; a message that a button forwards (NGUIButtonOnClickFire) is a tap on that button.
    static bool Taps(GameObject go, string message)
    {
        var buttons = Host.Objects.SelectMany(o => o.GetComponents<NGUIButtonOnClickFire>()).Where(b => b.target == go && b.message == message).ToList();
        if (buttons.Count > 0) return buttons.Any(b => Taps(b.gameObject, "OnClick"));
        var colliders = go.GetComponents<Collider>();
        return go.activeInHierarchy && (colliders.Length == 0 || colliders.Any(c => c.enabled));
    }

    // The named stick (e.g. TurretStick), else the first one on screen.
    static CNJoystick Stick(string[] a, int i)
    {
        return a.Length > i ? Find(a[i]).GetComponent<CNJoystick>() : UnityEngine.Object.FindObjectOfType<CNJoystick>();
    }

    static float Num(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static object Arg(string s)
    {
        if (int.TryParse(s, out int i)) return i;
        if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
        if (bool.TryParse(s, out bool b)) return b;
        return s;
    }
}
