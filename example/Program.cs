// The host's part, which Unity and the game's scenes would do, and no more: it builds the level map
// "0" and the level "1-1" as scene builders, loads "0" and reads commands from standard input, one a
// line, until the input ends or the game quits:
//   click NAME   OnMouseDown, or the Button's onClick, on the active object of that name
//   touch NAME   the player enters that object's trigger
//   key KEYCODE  that key is pressed for one frame (e.g. key Keypad3)
//   wait N       N frames
// After each command it prints the active scene, the slot bar (ui_dic: key and character) and the
// queue row (the drawn m_kanji_small texts, left to right). The game's own classes do the rest.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using dic = kanji.dictionary_unicode;

// Prefab assets, as the editor would keep them.
var kanji_text = EngineHost.to_asset(new GameObject("kanji", typeof(RectTransform), typeof(Text)));
var kanji_small = EngineHost.to_asset(new GameObject("kanji_small", typeof(RectTransform), typeof(Text)));
var tianzige = EngineHost.to_asset(new GameObject("tianzige", typeof(RectTransform), typeof(Image)));
var mask = EngineHost.to_asset(new GameObject("mask", typeof(RectTransform), typeof(Image)));
foreach (string tree in new[] { "lin", "sen" })
{
    var g = new GameObject(tree, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(tree_code));
    g.tag = "Wood";
    EngineHost.register_resource("Prefabs/" + tree, EngineHost.to_asset(g));
}

EngineHost.register_scene("0", () =>
{
    make("load_saved_data", typeof(load_saved_data)).SetActive(true);
    foreach (string target in new[] { "1-0", "1-1" })
    {
        var button = make(target, typeof(BoxCollider2D), typeof(go_to_sence));
        button.GetComponent<go_to_sence>().targetSence = target;
        button.SetActive(true);
    }
});

EngineHost.register_scene("1-1", () =>
{
    var canvas = new GameObject("Canvas", typeof(RectTransform)).transform;
    var body = make("player", typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(BoxCollider2D),
        typeof(AudioSource), typeof(AudioSource), typeof(AudioSource), typeof(player));
    body.tag = "Player";
    var wings = make("wings", typeof(SpriteRenderer), typeof(wings_code));
    wings.transform.SetParent(body.transform, false);
    body.GetComponent<player>().wings = wings;
    body.SetActive(true);

    var cam = make("Main Camera", typeof(Camera), typeof(camera));
    cam.tag = "MainCamera";
    cam.transform.position = new Vector3(0, 1, -10);
    var follow = cam.GetComponent<camera>();
    follow.cam = cam.GetComponent<Camera>();
    follow.target = body.transform;
    follow.briSatConShader = new Shader("BriSatCon");
    follow.minPos = new Vector2(-20, -10);
    follow.maxPos = new Vector2(40, 20);
    cam.SetActive(true);

    var control = make("kanji_press_control", typeof(kanji_press_anime));
    var press = control.GetComponent<kanji_press_anime>();
    press.m_kanji = kanji_text;
    press.m_kanji_small = kanji_small;
    press.m_tianzige = tianzige;
    press.m_mask = mask;
    press.m_player = body;
    press.wings_object = wings;
    press.parent = canvas;
    control.SetActive(true);

    int x = 0;
    foreach (int code in new[] { dic.一, dic.口, dic.木 })
    {
        x += 3;
        var frame = new GameObject("tianzige", typeof(SpriteRenderer));
        frame.transform.position = new Vector3(x, 0, 0);
        var g = make(dic.int_to_string_dic[code], typeof(BoxCollider2D), typeof(kanji_pickup_able));
        g.transform.position = new Vector3(x, 0, 0);
        var p = g.GetComponent<kanji_pickup_able>();
        p.kanji_unicode = code;
        p.tianzige = frame;
        p.m_kanji_text = kanji_text;
        p.parent = canvas;
        p.kanji_press_control = control;
        g.SetActive(true);
    }
});

EngineHost.load_scene("0");
EngineHost.frame();
show();
string line;
while (!EngineHost.quit_requested && (line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    string arg = words.Length > 1 ? words[1].Trim() : "";
    Console.WriteLine("> " + line.Trim());
    run(words[0], arg);
    show();
}

// An object built as a scene holds it: inactive while its components and fields are set.
static GameObject make(string name, params Type[] types)
{
    var g = new GameObject(name);
    g.SetActive(false);
    foreach (var t in types)
    {
        g.AddComponent(t);
    }
    return g;
}

static void run(string command, string arg)
{
    var target = GameObject.Find(arg);
    KeyCode key;
    int count;
    if ((command == "click" || command == "touch") && target == null)
    {
        Console.WriteLine("no active object named " + arg);
    }
    else if (command == "click")
    {
        if (target.GetComponent<Button>() != null)
        {
            target.GetComponent<Button>().onClick.Invoke();
        }
        else
        {
            target.SendMessage("OnMouseDown");
        }
        EngineHost.frame();
    }
    else if (command == "touch")
    {
        var body = GameObject.Find("player");
        if (body == null)
        {
            Console.WriteLine("no player in this scene");
            return;
        }
        target.SendMessage("OnTriggerEnter2D", body.GetComponent<Collider2D>());
        EngineHost.frame();
    }
    else if (command == "key" && Enum.TryParse(arg, out key) && Enum.IsDefined(key))
    {
        EngineHost.press(key);
        EngineHost.frame();
        EngineHost.release(key);
    }
    else if (command == "wait" && int.TryParse(arg, out count) && count >= 0)
    {
        EngineHost.frames(count);
    }
    else
    {
        Console.WriteLine("unknown command: " + (command + " " + arg).Trim());
    }
}

static string character(int code)
{
    return code > 0 ? dic.int_to_string_dic[code] : "-";
}

static void show()
{
    string slots = dic.ui_dic == null ? "none" : string.Join(" ", dic.char_to_keyCode_dic.Select(k => k.Value + ":" + character(dic.ui_dic[k.Key])));
    string row = "";
    var press = UnityEngine.Object.FindObjectOfType<kanji_press_anime>();
    if (press != null)
    {
        var cells = Enumerable.Range(0, press.parent.childCount).Select(press.parent.GetChild);
        row = string.Join(" ", cells.Where(t => t != null && t.name == press.m_kanji_small.name + "(Clone)")
            .OrderBy(t => t.position.x).Select(t => t.GetComponent<Text>().text));
    }
    Console.WriteLine("scene " + SceneManager.GetActiveScene().name + " | slots " + slots + " | queue " + row);
}
