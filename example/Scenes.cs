using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CinematicEffects;

/// <summary>
/// Builds the scenes as their scene files would hold them (the engine's scenes are not part of the
/// project): the objects, their components, and the scripts' public fields.
/// </summary>
public static class Scenes
{
    public static mainMenu menu;
    public static Models models;
    public static MonoBehaviour script;
    public static GameObject[] items;
    public static GameObject final;
    public static GameObject camera;
    /// <summary>The objects of the loaded scene by name.</summary>
    public static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();
    static int placed;

    /// <summary>Lengths of the level scripts' arrays where the scene file holds more than the declared default.</summary>
    static readonly Dictionary<string, int> lengths = new Dictionary<string, int>
    {
        { "level1.working", 7 }, { "level2.working", 18 }, { "level2.tutors", 4 }, { "level8.working", 36 },
        { "level9.working", 31 }, { "level10.working", 71 }, { "level12.working", 39 }, { "level19.working", 34 },
        { "level20.working", 36 }, { "level21.working", 34 }, { "level22.working", 68 }, { "level25.working", 60 },
        { "level25.workingLevel2", 41 },
    };

    /// <summary>Objects of the level scripts' arrays that the scene file holds hidden at the start.</summary>
    static readonly Dictionary<string, string> hidden = new Dictionary<string, string>
    {
        { "level1.working", "1,3" }, { "level1.tutors", "1" },
        { "level2.working", "1,3,5,6,9,11,13" },
        { "level7.working", "1,3,5,7,9,11,13-15,17,18,20,22,24,27-31,33,34" },
        { "level8.working", "1,2,4,6,8,11,12,14,16,18,21,27-30,32,33" },
        { "level9.working", "0-4,15-20,22,26,28" },
        { "level10.working", "0-2,9,11,13" }, { "level10.golden", "0" }, { "level10.red", "0-5" },
        { "level10.green", "0-5" }, { "level10.blue", "0-5" }, { "level10.apples", "0,2-5" },
        { "level11.working", "1,8-10,12,14" }, { "level11.camera1", "0" }, { "level11.player1", "0" }, { "level11.player2", "0" },
        { "level12.working", "1,2,5,7-12,17-20,25-27,29,30,33-37" }, { "level12.vishka", "0-7" },
        { "level13.working", "1,4" }, { "level14.working", "6-9" }, { "level15.working", "3,6,8,10,12,14,16,18,19" },
        { "level16.working", "4,6,7,9,11,13,15" }, { "level17.working", "4" },
        { "level18.working", "4,6,8,10,12,14,19,21,24" },
        { "level19.working", "2,4,14,16,18,19,21,23,25,27,29,31" },
        { "level20.working", "2-4,8,11,12,15,17,19,21,23,25-31,34" },
        { "level21.working", "2,4,8,10,13,16,18,20,22,26-29,33" }, { "level21.game", "20-29" },
        { "level22.working", "2,4,23-30,35-38,48-56,58,60,62,64,66" },
        { "level23.working", "3,5,7,10,14-17,20,21" }, { "level24.working", "4,6,8,10,12,14,15,17,21,22,26" },
        { "level25.working", "8,21,24,37,40,46,49,54-57" }, { "level25.levels", "1-7" },
        { "level26.working", "1-9,13" },
    };

    /// <summary>Objects of the level scripts' arrays whose one collider is a BoxCollider, as a script switches it;
    /// the others have a MeshCollider.</summary>
    static readonly Dictionary<string, string> boxes = new Dictionary<string, string> { { "level12.vishka", "3,5,6" } };

    static bool Listed(Dictionary<string, string> lists, string array, int i)
    {
        if (!lists.TryGetValue(array, out string list)) return false;
        foreach (string part in list.Split(','))
        {
            string[] ends = part.Split('-');
            if (i >= int.Parse(ends[0]) && i <= int.Parse(ends[ends.Length - 1])) return true;
        }
        return false;
    }

    public static void Build(int scene)
    {
        if (scene == 0) Menu();
        else Level(scene);
    }

    /// <summary>A new object at its own place on the screen grid, so that a tap hits it alone.</summary>
    static GameObject Make(string name, bool active = true)
    {
        var o = new GameObject(name);
        named[name] = o;
        o.transform.position = new Vector3(-900 + placed % 90 * 20, -500 + placed / 90 * 20, 0);
        placed++;
        o.SetActive(active);
        return o;
    }

    static GameObject Tappable(string name, bool active = true)
    {
        GameObject o = Make(name, active);
        o.AddComponent<BoxCollider>();
        return o;
    }

    static GameObject[] Many(int n, Func<int, GameObject> make)
    {
        var a = new GameObject[n];
        for (int i = 0; i < n; i++) a[i] = make(i);
        return a;
    }

    static GameObject CameraObject(string name)
    {
        GameObject o = Make(name);
        o.tag = "MainCamera";
        o.transform.position = new Vector3(0, 0, -100);
        o.AddComponent<Camera>();
        o.AddComponent<MotionBlur>();
        o.AddComponent<Bloom>();
        o.AddComponent<DepthOfField>();
        return o;
    }

    /// <summary>Scene 0: the main menu.</summary>
    public static mainMenu Menu()
    {
        placed = 0;
        named.Clear();
        camera = CameraObject("Main Camera");
        GameObject root = Make("Menu");
        // SaveLoad's Update runs before the menu's: the requests the menu makes as it loads a scene are carried out there.
        root.AddComponent<SaveLoad>();
        menu = root.AddComponent<mainMenu>();
        root.AddComponent<multyResolution>();
        var hidden = new HashSet<int> { 5, 23, 24, 25, 26, 27, 29 };
        menu.preStart = Many(30, i =>
        {
            GameObject o = Make("preStart" + i, !hidden.Contains(i));
            if (i <= 4) o.AddComponent<MeshCollider>().enabled = false;
            else o.AddComponent<BoxCollider>();
            if (i >= 11 && i <= 26) o.AddComponent<TextMesh>();
            return o;
        });
        menu.buttons = Many(9, i => Tappable("button" + i, i != 5));
        menu.buttons[0].tag = "Work";
        menu.Qbuttons = Many(11, i => Tappable("Qbutton" + i));
        menu.QualityLevel = Many(6, i => Make("QualityLevel" + i));
        menu.VolumeLevel = Many(10, i =>
        {
            GameObject o = Tappable("VolumeLevel" + i);
            o.tag = "Work";
            o.AddComponent<Renderer>();
            return o;
        });
        menu.levelsss = Many(25, i => Tappable("level" + (i + 1), false));
        menu.p1 = Make("p1").AddComponent<Animator>();
        menu.p2 = Make("p2").AddComponent<Animator>();
        menu.c1 = Make("c1").AddComponent<Animator>();
        menu.sound = Make("sound").AddComponent<AudioSource>();
        menu.music = Make("music").AddComponent<AudioSource>();
        menu.mySlider = Make("slider").AddComponent<Slider>();
        menu.cameraQ = camera;
        menu.buy1 = Make("buy1", false);
        menu.buy = Tappable("buy");
        menu.buy.transform.parent = menu.buy1.transform;
        // The loading cover lies over the whole screen in front of the menu.
        menu.buttons[5].transform.position = new Vector3(0, 0, -50);
        menu.buttons[5].GetComponent<BoxCollider>().size = new Vector3(Screen.width, Screen.height, 1);
        // The menu's buttons and lists lie under preStart[5], hidden until a language is stored.
        foreach (GameObject o in menu.buttons.Concat(menu.Qbuttons).Concat(menu.VolumeLevel).Concat(menu.levelsss))
            o.transform.parent = menu.preStart[5].transform;
        // The language flags lie on the language panel preStart[7].
        foreach (int i in new[] { 6, 8, 9, 10 })
            menu.preStart[i].transform.parent = menu.preStart[7].transform;
        return menu;
    }

    /// <summary>Level scene n: Models, SaveLoad, the camera with OrbitCam, two items tagged Models, the
    /// Final object and the level's own script (levels 3 to 6 have none).</summary>
    public static MonoBehaviour Level(int n)
    {
        placed = 0;
        named.Clear();
        camera = CameraObject("Level Camera");
        OrbitCam orbit = camera.AddComponent<OrbitCam>();
        orbit.target = Make("Camera Target").transform;
        orbit.target.position = Vector3.zero;
        orbit.distance = 100;
        orbit.minDistance = 20;
        orbit.maxDistance = 200;
        orbit.finishDistance = 150;

        GameObject root = Make("Models");
        models = root.AddComponent<Models>();
        root.AddComponent<SaveLoad>();
        models.pause = Make("pause", false);
        models.finish = Many(3, i => Make("finish" + i, i == 0));
        models.sounds = Make("sounds").AddComponent<AudioSource>();
        models.music = Make("music").AddComponent<AudioSource>();
        models.music.Play();
        models.yes = new AudioClip("yes");
        models.no = new AudioClip("no");
        models.final = new AudioClip("final");
        models.clickWork = new AudioClip("clickWork");
        models.craft = new AudioClip("craft");
        models.CameraQuality = camera;
        models.particleWork = Make("particleWork").AddComponent<ParticleSystem>();
        items = Many(2, i => { GameObject o = Tappable("item" + i); o.tag = "Models"; return o; });
        final = Tappable("Final");
        final.tag = "Final";
        final.transform.parent = models.finish[2].transform;

        Type type = Type.GetType("level" + n + ", Assembly-CSharp");
        script = type == null ? null : (MonoBehaviour)Make("level" + n).AddComponent(type);
        if (script != null) Fill(script);
        if (script is level9) Level9();
        if (script is level10 ten) Level10(ten);
        if (script is level11 eleven) Level11(eleven);
        if (script is level12 twelve) Level12(twelve);
        if (script is level19 || script is level20 || script is level21)
        {
            GameObject[] w = (GameObject[])script.GetType().GetField("working").GetValue(script);
            Floor(new Vector3(-100, 35.4f, 0), 400, 200);
            Walker(w[0], new Vector3(-64, 35.9f, 58.1f));
        }
        if (script is level22 lift) Level22(lift);
        if (script is level23 run) Level23(run);
        if (script is level25 box) Level25(box);
        GameObject light = (GameObject)script?.GetType().GetField("lightObj")?.GetValue(script);
        if (light != null) light.GetComponent<MeshCollider>().enabled = false;
        return script;
    }

    /// <summary>Fills the script's public object fields, as the scene file would, with objects that hold the
    /// parts the level scripts fetch.</summary>
    static void Fill(MonoBehaviour s)
    {
        foreach (FieldInfo f in s.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            Type t = f.FieldType;
            string array = s.GetType().Name + "." + f.Name;
            if (t.IsArray && !t.GetElementType().IsPrimitive)
            {
                int n = Math.Max(((Array)f.GetValue(s))?.Length ?? 0, lengths.GetValueOrDefault(array));
                Array a = Array.CreateInstance(t.GetElementType(), n);
                for (int i = 0; i < n; i++)
                    a.SetValue(Part(Full(f.Name + i, !Listed(hidden, array, i), Listed(boxes, array, i)), t.GetElementType()), i);
                f.SetValue(s, a);
            }
            else if (typeof(UnityEngine.Object).IsAssignableFrom(t))
                f.SetValue(s, Part(Full(f.Name, !Listed(hidden, array, 0)), t));
        }
    }

    static object Part(GameObject o, Type t) => t == typeof(GameObject) ? o : o.GetComponent(t);

    static GameObject Full(string name, bool active = true, bool box = false)
    {
        GameObject o = Make(name, active);
        if (box) o.AddComponent<BoxCollider>();
        else o.AddComponent<MeshCollider>();
        o.AddComponent<Image>();
        o.AddComponent<Text>();
        o.AddComponent<TextMesh>();
        o.AddComponent<Animator>().enabled = false;
        o.AddComponent<AudioSource>();
        o.AddComponent<ParticleSystem>();
        o.AddComponent<Renderer>();
        o.AddComponent<Rigidbody>().useGravity = false;
        o.AddComponent<Bloom>();
        o.AddComponent<DepthOfField>();
        o.AddComponent<MotionBlur>();
        return o;
    }

    /// <summary>Level 9: water to fill the bucket from (tagged Work), the fish and the trigger it swims into.</summary>
    static void Level9()
    {
        Many(6, i => { GameObject o = Tappable("water" + i); o.tag = "Work"; return o; });
        Make("ribaN").AddComponent<BoxCollider>();
        Trigger<level9_test>("net", Vector3.one);
    }

    /// <summary>Level 10: the six cube slots (tagged Work, named 1 to 6) and the two children of each switch;
    /// the second child of switches 34 to 51 is an indicator, working[52..70] without 58.</summary>
    static void Level10(level10 s)
    {
        Many(6, i => { GameObject o = Tappable((i + 1).ToString()); o.tag = "Work"; return o; });
        for (int i = 16; i <= 51; i++)
        {
            int light = i - 34 < 6 ? 52 + i - 34 : 53 + i - 34;
            GameObject first = Make("child" + i), second = i >= 34 ? s.working[light] : Make("child" + i + "b", false);
            second.SetActive(false);
            first.transform.parent = s.working[i].transform;
            second.transform.parent = s.working[i].transform;
        }
    }

    /// <summary>A floor: a box whose top lies at the given point.</summary>
    static GameObject Floor(Vector3 top, float width, float depth)
    {
        GameObject o = Make("floor" + placed);
        o.transform.position = top - new Vector3(0, 1, 0);
        o.AddComponent<BoxCollider>().size = new Vector3(width, 2, depth);
        return o;
    }

    static void Walker(GameObject o, Vector3 at)
    {
        o.transform.position = at;
        o.AddComponent<CharacterController>();
    }

    /// <summary>A trigger box carrying the script, at its own place.</summary>
    static GameObject Trigger<T>(string name, Vector3 size) where T : MonoBehaviour, new()
    {
        GameObject o = Make(name);
        BoxCollider box = o.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = size;
        o.AddComponent<T>();
        return o;
    }

    /// <summary>Level 11: the two runners on their tracks, a yellow pickup on the second track, a red gate
    /// on the first, and the walker on its floor.</summary>
    static void Level11(level11 s)
    {
        Floor(new Vector3(-4964.4f, 0, 300), 20, 1000);
        Floor(new Vector3(-4964.4f, 21, 300), 20, 1000);
        s.player1.name = "Player1";
        s.player2.name = "Player2";
        Walker(s.player1, new Vector3(-4964.4f, 2.7f, -122.4f));
        Walker(s.player2, new Vector3(-4964.4f, 22.4f, -122.4f));
        Trigger<level11_red>("cYellow", new Vector3(10, 3, 4)).transform.position = new Vector3(-4964.4f, 22, -50);
        Trigger<level11_red>("Red", new Vector3(10, 3, 4)).transform.position = new Vector3(-4964.4f, 1, 250);
        Floor(new Vector3(-4850, 0, -1340), 100, 100);
        Walker(s.working[9], new Vector3(-4850, 0.5f, -1340));
    }

    /// <summary>Level 12: the tower's blocks (tagged Work) stacked just above their floor, each with a
    /// character controller and its collider off; the death zone beside it; the walker's floor.</summary>
    static void Level12(level12 s)
    {
        Floor(new Vector3(500, 0, 0), 100, 10);
        for (int i = 0; i <= 7; i++)
        {
            GameObject block = s.vishka[i];
            block.GetComponent<Collider>().enabled = false;
            Walker(block, new Vector3(500, 0.55f + i, 0));
            block.tag = "Work";
        }
        Trigger<level12_testBlocks>("death zone", new Vector3(10, 10, 10)).transform.position = new Vector3(600, 0, 0);
        Floor(new Vector3(700, 0, 0), 100, 100);
        Walker(s.working[36], new Vector3(700, 0.501f, 0));
    }

    /// <summary>Level 22: the player on floor 0 of the six floors, 100 apart.</summary>
    static void Level22(level22 s)
    {
        for (int n = 0; n <= 5; n++) Floor(new Vector3(19.5f, 35.4f + 100 * n, 58.1f), 200, 20);
        Walker(s.working[0], new Vector3(19.5f, 35.9f, 58.1f));
    }

    /// <summary>Level 23: the run's floor, the runner (its collider a trigger carrying level23_testDead) at the
    /// start, the obstacle named TargetFlyY ahead of it, the marker tagged Respawn, and the run's goal
    /// working[26], one of the level's items.</summary>
    static void Level23(level23 s)
    {
        Floor(new Vector3(14, -1.5f, 300), 20, 600);
        Walker(s.working[20], new Vector3(14, -1, 74.5f));
        s.working[20].GetComponent<MeshCollider>().isTrigger = true;
        s.working[20].AddComponent<level23_testDead>();
        GameObject obstacle = Make("TargetFlyY");
        obstacle.transform.position = new Vector3(14, -1, 100);
        obstacle.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        s.working[24].tag = "Respawn";
        s.working[26] = items[1];
    }

    /// <summary>Level 25: the rotation tiles (tagged 10Red), the first swap puzzle as a 3 x 3 grid in x and y
    /// with tiles 10 and 11 swapped, the second in x and z with tiles 29 and 34 swapped, the lifted depth
    /// and height markers working[19] and working[35], and the buttons tagged but.</summary>
    static void Level25(level25 s)
    {
        GameObject[] w = s.working;
        foreach (GameObject tile in s.workingLevel2) tile.tag = "10Red";
        float[] across = { 30, 0, -30 }, up = { 66, 36, 6 };
        for (int i = 10; i <= 18; i++)
        {
            w[i].tag = "10Red";
            int k = i == 10 ? 1 : i == 11 ? 0 : i - 10;
            w[i].transform.position = new Vector3(across[k % 3], up[k / 3], 0);
        }
        w[19].transform.position = new Vector3(600, 400, 3);
        int[] order = { 29, 34, 33, 28, 26, 31, 30, 27, 32 };
        float[] x = { 27.5f, -1.5f, -29.5f }, z = { -25.5f, 4.5f, 34.5f };
        for (int k = 0; k < 9; k++)
        {
            w[order[k]].tag = "10Red";
            w[order[k]].transform.position = new Vector3(x[k % 3], 80, z[k / 3]);
        }
        w[35].transform.position = new Vector3(700, 83, 0);
        for (int i = 43; i <= 45; i++) w[i].tag = "but";
    }
}
