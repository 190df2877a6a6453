/*
 * The start: does Unity's part for the game's scripts. It builds each scene from the scene table
 * (scripts on the main object, fields filled as the scene file would), runs frames of 1/30 s,
 * loads the scenes that the scripts ask for, and takes typed commands, telling after each what
 * changed on screen and what was heard.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Player
{
    /// <summary>
    /// Maps each scene name to the script types put on that scene's main object, in this order.
    /// Load throws KeyNotFoundException for a name that is not listed here.
    /// </summary>
    public static readonly Dictionary<string, Type[]> scenes = new Dictionary<string, Type[]>
    {
        ["Scene1"] = new[] { typeof(TitleControll) },
        ["OpeningScene"] = new[] { typeof(OpeningControll) },
        ["LoadScene"] = new[] { typeof(LoadScript) },
        ["SCHOOL_twilight"] = new[] { typeof(GameControll), typeof(StageControll1), typeof(StageControll5), typeof(StageControll7) },
        ["School Corridor"] = new[] { typeof(GameControll), typeof(StageControll2) },
        ["Classroom"] = new[] { typeof(GameControll), typeof(StageControll3) },
        ["School Restroom_WOMEN"] = new[] { typeof(GameControll), typeof(StageControll4) },
        ["School Infirmery2"] = new[] { typeof(GameControll), typeof(StageControll6) },
        ["School Gymnasium"] = new[] { typeof(GameControll), typeof(StageControll8), typeof(StageControll9), typeof(StageControll10) },
        ["EndingScene"] = new[] { typeof(EndingScript) },
    };

    public string scene;
    readonly List<string> lines = new List<string>();
    /// <summary>
    /// Holds the state line of each component as last shown. Changes reports a component only when
    /// its line differs from this one, and Output takes a new baseline after every command.
    /// </summary>
    Dictionary<Component, string> before = new Dictionary<Component, string>();
    GameObject main;
    Dictionary<string, GameObject> named;

    public Player(string firstScene = "Scene1")
    {
        Engine.Unload();
        // Unload keeps the objects marked DontDestroyOnLoad; clearing the list drops those as
        // well, so every Player starts from an empty engine.
        Engine.objects.Clear();
        Engine.quit = false;
        // Log, error, ad and share output goes into lines rather than to the console, so Output
        // and Do return it.
        Engine.output = lines.Add;
        SceneManager.pending = null;
        PlayerPrefs.Reload();
        Enter(firstScene);
    }

    public bool quit => Engine.quit;

    /// <summary>What was printed since the start or the last command.</summary>
    public string Output()
    {
        var s = string.Join("\n", lines);
        lines.Clear();
        // Taking the snapshot here makes the next Changes compare against what the caller has just
        // been given.
        before = Snapshot();
        return s;
    }

    /// <summary>
    /// Only objects made by Obj are found here, that is, those named by script fields. The main
    /// object and objects that scripts create themselves give null.
    /// </summary>
    public GameObject Find(string name) => named.TryGetValue(name, out var go) ? go : null;

    public T Script<T>() where T : Component => main.GetComponent<T>();

    // シーンを作る：メインオブジェクトにスクリプトを並べ、フィールドをシーンのオブジェクトで埋める
    void Load(string name)
    {
        // Runs OnDestroy on the started scripts and drops every object not kept on load before the
        // new scene is built. This also starts the collider screen points again from zero.
        Engine.Unload();
        scene = name;
        named = new Dictionary<string, GameObject>();
        main = new GameObject(name);
        // Components are added in table order. Because Get returns the first match, a field typed
        // as a base class gets the first matching script in this order.
        foreach (var t in scenes[name]) main.AddComponent(t);
        // Only fields declared by each script's own class are filled (DeclaredOnly), and of those
        // only public ones or ones marked SerializeField; inherited fields keep their defaults.
        foreach (var script in main.components.OfType<MonoBehaviour>())
            foreach (var f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                    Fill(script, f);
        // Extra adds components only to objects that some script field already named. An object
        // that no field mentions is not created.
        Extra("mainCamera", typeof(Camera));
        Extra("mummy01", typeof(control_script), typeof(Animator));
        if (name == "School Infirmery2") Extra("ghost01", typeof(ControlScriptNe), typeof(Animator));
        if (name == "School Gymnasium") { Extra("ghost01", typeof(Animation)); Extra("bat01", typeof(Animation)); }
        lines.Add("scene: " + name);
    }

    void Fill(MonoBehaviour script, FieldInfo f)
    {
        // The field type decides what is filled in, checked in this order: a script type gets the
        // script on main, or null if it is not there; GameObject gets the object of the field's
        // name; any other Component gets that component on the object of the field's name; Sprite
        // gets a new sprite named after the field; a component array is handled below. Fields of
        // any other type are left as they are.
        var t = f.FieldType;
        if (typeof(MonoBehaviour).IsAssignableFrom(t)) f.SetValue(script, Get(main, t));
        else if (t == typeof(GameObject)) f.SetValue(script, Obj(f.Name));
        else if (typeof(Component).IsAssignableFrom(t)) f.SetValue(script, Part(f.Name, t));
        else if (t == typeof(Sprite)) f.SetValue(script, new Sprite { name = f.Name });
        else if (t.IsArray && typeof(Component).IsAssignableFrom(t.GetElementType()))
        {
            // Arrays always get five elements. For example, a Light[] field named lamps gives
            // objects lamps[0] to lamps[4], each holding a Light.
            var a = Array.CreateInstance(t.GetElementType(), 5);
            for (int i = 0; i < 5; i++) a.SetValue(Part(f.Name + "[" + i + "]", t.GetElementType()), i);
            f.SetValue(script, a);
        }
    }

    GameObject Obj(string name)
    {
        // Objects are shared by name, so two fields with the same name get the same object. Each
        // new object gets a Collider, which takes the next screen point, so that tap NAME can hit
        // it.
        if (!named.TryGetValue(name, out var go))
        {
            named[name] = go = new GameObject(name);
            go.AddComponent<Collider>();
        }
        return go;
    }

    static Component Get(GameObject o, Type t) => o.components.FirstOrDefault(t.IsInstanceOfType);

    /// <summary>
    /// A component of type t already on the object is reused, so a GameObject field and a component
    /// field with the same name end up on one object.
    /// </summary>
    Component Part(string name, Type t) => Get(Obj(name), t) ?? Obj(name).AddComponent(t);

    void Extra(string name, params Type[] types)
    {
        if (named.ContainsKey(name)) foreach (var t in types) Part(name, t);
    }

    // シーンを読み込み、最初のフレーム（Start）を流してから画面を見せる
    void Enter(string name)
    {
        // Runs first so that anything the old scene changed before leaving is reported ahead of
        // the new scene line.
        Changes();
        Load(name);
        // This first frame runs Start for the new scripts. If Start requests another scene, Frame
        // enters that one inside this call; scene then names the newer scene, and this call prints
        // no view.
        Frame();
        if (scene != name) return;
        lines.Add(View());
        before = Snapshot();
    }

    void Frame()
    {
        // Touches and mouseUp are cleared after the frame, so an input is seen only by the Update
        // calls of this one frame.
        Engine.Frame();
        Input.touches.Clear();
        Input.mouseUp = false;
        while (SceneManager.pending != null && !Engine.quit)
        {
            var next = SceneManager.pending;
            // Pending is cleared before Enter so that the new scene's first frame can request yet
            // another scene.
            SceneManager.pending = null;
            Enter(next);
        }
    }

    void Frames(int count)
    {
        for (int i = 0; i < count && !Engine.quit; i++) Frame();
    }

    void Touch(TouchPhase phase, Vector2 pos)
    {
        // Each Touch call is one frame with a single touch in it.
        Input.touches.Add(new Touch { phase = phase, position = pos });
        Frames(1);
    }

    /// <summary>Runs one typed command and returns what it printed.</summary>
    public string Do(string command)
    {
        // Splits off the first word. For example, "tap 100 200" gives the command tap and the
        // argument "100 200"; a bare "tap" gives an empty argument.
        var w = command.Trim().Split(' ', 2);
        var arg = w.Length > 1 ? w[1].Trim() : string.Empty;
        switch (w[0])
        {
            case "tap":
                var xy = arg.Split(' ');
                Vector2 pos;
                // Two words whose first word parses as a number are read as coordinates, and the
                // second must then parse too or float.Parse throws. Anything else is taken as an
                // object name and tapped at its collider's screen point.
                if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var x))
                    pos = new Vector2(x, float.Parse(xy[1], CultureInfo.InvariantCulture));
                else if (Find(arg)?.GetComponent<Collider>() is Collider c) pos = c.screenPoint;
                else { lines.Add("no object " + arg); break; }
                // A tap takes two frames: Began, then Ended at the same point.
                Touch(TouchPhase.Began, pos);
                Touch(TouchPhase.Ended, pos);
                break;
            case "swipe":
                // Swipes start at the screen centre, which is (360, 640) at 720x1280, and move 60
                // px. Any argument other than left, right or up counts as down.
                var from = new Vector2(Screen.width / 2f, Screen.height / 2f);
                var d = arg == "left" ? new Vector2(-60, 0) : arg == "right" ? new Vector2(60, 0)
                    : arg == "up" ? new Vector2(0, 60) : new Vector2(0, -60);
                // A swipe takes three frames: Began, then Moved and Ended at the end point.
                Touch(TouchPhase.Began, from);
                Touch(TouchPhase.Moved, new Vector2(from.x + d.x, from.y + d.y));
                Touch(TouchPhase.Ended, new Vector2(from.x + d.x, from.y + d.y));
                break;
            case "click":
                var found = false;
                // Calls the public method with no parameters of that name on every script of every
                // loaded object, inactive ones included, as a button's click would. ToList lets
                // the call add or remove objects while the loop runs.
                foreach (var mb in Engine.objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
                {
                    var m = mb.GetType().GetMethod(arg, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
                    if (m == null) continue;
                    found = true;
                    m.Invoke(mb, null);
                }
                if (!found) lines.Add("no button " + arg);
                // The frame after the click lets Update react to it.
                Frames(1);
                break;
            case "wait":
                // Seconds are turned into frames by dividing by deltaTime. For example, wait 2
                // gives 2 / (1/30) = 60 frames, while wait 0.01 rounds to 0 frames. A non-numeric
                // argument throws.
                Frames((int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / Time.deltaTime));
                break;
            case "show":
                lines.Add("scene: " + scene);
                lines.Add(View());
                break;
            case "quit":
                Engine.quit = true;
                break;
            default:
                lines.Add("commands: tap NAME | tap X Y | swipe left|right|up|down | click METHOD | wait SECONDS | show | quit");
                break;
        }
        // Every command ends by listing what it changed; Output then returns that and takes the
        // new baseline.
        Changes();
        return Output();
    }

    // 画面に出ているか：有効で、(5000,-5000) などの画面外に置かれていない
    static bool OnScreen(GameObject o) =>
        o.activeSelf && Math.Abs(o.transform.localPosition.x) < 5000 && Math.Abs(o.transform.localPosition.y) < 5000;

    /// <summary>
    /// Quotes a text and shows its line breaks as " / ", so a text with lines A and B prints as "A
    /// / B".
    /// </summary>
    static string Text(string s) => "\"" + s.Replace("\n", " / ") + "\"";

    // 各コンポーネントの見た目と音の状態を一行にする
    static string State(Component c) => c switch
    {
        Transform t => (OnScreen(t.gameObject) ? "on screen" : "off screen") + (t.name == "mainCamera" ? " turned " + t.localEulerAngles : ""),
        Text t => "text " + Text(t.text ?? ""),
        Image i => "image " + (i.sprite?.name ?? "none") + (i.color.a < 1 ? " alpha " + Math.Max(i.color.a, 0).ToString("0.00", CultureInfo.InvariantCulture) : ""),
        AudioSource a => (a.isPlaying ? "sound: " : "sound stopped: ") + (a.clip?.name ?? a.name) + "\u001f" + a.playCount,
        ParticleSystem p => "particles playing\u001f" + p.playCount,
        Animator a => "animator " + a.last + "\u001f" + a.setCount,
        Animation a => "animation " + a.last + "\u001f" + a.playCount,
        Light l => "light " + l.intensity.ToString("0.0#", CultureInfo.InvariantCulture),
        _ => null,
    };

    /// <summary>
    /// Maps every component of every loaded object that has a state line to that line; components
    /// for which State gives null are left out.
    /// </summary>
    Dictionary<Component, string> Snapshot() =>
        Engine.objects.SelectMany(o => o.components).Select(c => (c, s: State(c))).Where(p => p.s != null).ToDictionary(p => p.c, p => p.s);

    void Changes()
    {
        // A component seen before is reported when its line has changed. A new one, such as one in
        // a scene just entered, is reported only if its line carries a count after U+001F that is
        // not 0, so a sound that already played shows up while idle ones stay quiet. The count
        // also turns a replay of the same clip into a change. It is cut off before printing, and
        // sound lines are printed without the object name.
        foreach (var (c, s) in Snapshot())
            if (before.TryGetValue(c, out var old) ? old != s : s.Contains('\u001f') && !s.EndsWith("\u001f0"))
                lines.Add((s.StartsWith("sound") ? "" : c.name + ": ") + s.Split('\u001f')[0]);
    }

    /// <summary>The whole screen: texts, images with their sprites, what is on screen.</summary>
    public string View()
    {
        // The main object, which holds the scripts, is left out. Texts are listed even when off
        // screen or inactive, but images only when on screen with a sprite. "on screen" lists
        // objects that have a Collider and no sound, particles or light.
        var objs = Engine.objects.Where(o => o != main).ToList();
        var texts = objs.Select(o => o.GetComponent<Text>()).Where(t => t != null && !string.IsNullOrEmpty(t.text));
        var images = objs.Select(o => o.GetComponent<Image>()).Where(i => i != null && OnScreen(i.gameObject) && i.sprite != null);
        var camera = Find("mainCamera");
        return string.Concat(texts.Select(t => t.name + ": " + Text(t.text) + "\n"))
            + "images: " + string.Join(", ", images.Select(i => i.name + "=" + i.sprite.name))
            + "\non screen: " + string.Join(", ", objs.Where(o => o.GetComponent<Collider>() != null && OnScreen(o)
                && !o.components.Any(c => c is AudioSource || c is ParticleSystem || c is Light)).Select(o => o.name))
            + "\nplaying: " + string.Join(", ", objs.SelectMany(o => o.components.OfType<AudioSource>()).Where(a => a.isPlaying).Select(a => a.clip?.name ?? a.name))
            + (camera == null ? "" : "\nmainCamera: turned " + camera.transform.localEulerAngles);
    }
}
