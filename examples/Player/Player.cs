// The host's part that Unity's player does for the game: it registers the scenes, builds each one's
// objects as its scene file would, runs the frames in real time, prints the screen whenever it changes,
// and turns a typed button name into that button's click.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    /// <summary>
    /// Input is read on its own thread so frames keep running while Console.ReadLine waits; only
    /// this loop touches the engine, handling the queued lines between frames.
    /// </summary>
    public static void Main()
    {
        Register();
        ConcurrentQueue<string> typed = new ConcurrentQueue<string>();
        bool ended = false;
        new Thread(() =>
        {
            for (string line; (line = Console.ReadLine()) != null;)
            {
                typed.Enqueue(line);
            }
            // Set only after the last line has been queued, so nothing typed can arrive after it.
            ended = true;
        }) { IsBackground = true }.Start();

        Engine.LoadScene("Intro");
        string scene = null, screen = null;
        Stopwatch clock = Stopwatch.StartNew();
        for (bool done = false; !done;)
        {
            // done is read before the frame, so once input ends the loop still runs one more frame
            // and clicks every line queued before ended was set.
            done = ended;
            Thread.Sleep(33);
            // The step is the real time since the last restart, so it covers the sleep, the frame
            // and any clicks: about 0.033 s or a little more.
            float deltaTime = (float)clock.Elapsed.TotalSeconds;
            clock.Restart();
            Engine.Frame(deltaTime);
            Show(ref scene, ref screen);
            while (typed.TryDequeue(out string line))
            {
                // A line that names no shown object, or a shown object without a Button, prints
                // the message and the loop goes on.
                if (!Click(line.Trim()))
                {
                    Console.WriteLine("no button " + line.Trim() + " is shown");
                }
                // Shown again after each click, since a click can change the screen before the
                // next frame runs.
                Show(ref scene, ref screen);
            }
        }
    }

    /// <summary>
    /// scene and screen hold what was last printed, so the header or the screen is printed only
    /// when it differs; both start null, so the first call prints both.
    /// </summary>
    static void Show(ref string scene, ref string screen)
    {
        if (scene != Engine.scene)
        {
            scene = Engine.scene;
            Console.WriteLine("== scene " + scene + " ==");
        }
        string now = Screen();
        if (screen != now)
        {
            screen = now;
            Console.WriteLine("-- screen --\n" + screen);
        }
    }

    // Each visible object by name, indented under its parent, with its text and its Animator's true bools.
    public static string Screen()
    {
        return string.Join("\n", Engine.Active().Select(o =>
        {
            // Depth counts ancestors: the Text child of UIbutton1, which sits under Canvas, gets
            // depth 2 and so four spaces.
            int depth = 0;
            for (GameObject p = o.parent; p != null; p = p.parent)
            {
                depth++;
            }
            Text text = o.GetComponent<Text>();
            Animator animator = o.GetComponent<Animator>();
            // An Animator with no true bool still shows empty brackets, and true bools come in the
            // dictionary's order.
            return new string(' ', 2 * depth) + o.name + (text != null ? " \"" + text.text + "\"" : "")
                + (animator != null ? " [" + string.Join(" ", animator.bools.Where(b => b.Value).Select(b => b.Key)) + "]" : "");
        }));
    }

    public static bool Click(string name)
    {
        // Find returns the first shown object of that name, so a hidden button, or a same-named
        // object without a Button found first, gives false.
        Button button = GameObject.Find(name)?.GetComponent<Button>();
        if (button != null)
        {
            // Run prints any exception the click throws instead of ending the player.
            Engine.Run(button.onClick);
        }
        return button != null;
    }

    public static void Register()
    {
        Engine.AddScene("Intro", () => new GameObject("intro_delay").AddComponent<intro_delay>());
        Engine.AddScene("Menu", Menu);
        // The three stages share one builder; they differ only in the name Engine.scene reports.
        Engine.AddScene("Game", Game);
        Engine.AddScene("Game_STG2", Game);
        Engine.AddScene("Game_STG3", Game);
    }

    static void Menu()
    {
        menuscript menu = new GameObject("menuscript").AddComponent<menuscript>();
        GameObject buttons = new GameObject("CanvasButtons");
        AddButton("btn_START", buttons, menu.StartGame);
        AddButton("btn_TOPscores", buttons, menu.ShowHighScores);
        AddButton("btn_LikeRate", buttons, menu.RateGplay);
        AddButton("btn_LikeFB", buttons, menu.LikeFB);
        AddButton("btn_SendUsTrivia", buttons, menu.SendUsTrivia);
        AddButton("btn_Start_STG1", buttons, menu.StartGame_Stage1);
        AddButton("btn_Start_STG2", buttons, menu.StartGame_Stage2);
        AddButton("btn_Start_STG3", buttons, menu.StartGame_Stage3);
        // Fill runs after the buttons exist, so a field named like a button gets that button's
        // object rather than a new one.
        Fill(menu);
    }

    static void Game()
    {
        MainScript game = new GameObject("MainScript").AddComponent<MainScript>();
        GameObject canvas = new GameObject("Canvas");
        for (int i = 1; i <= 3; i++)
        {
            GameObject answer = new GameObject("UIbutton" + i, canvas);
            Button button = answer.AddComponent<Button>();
            answer.AddComponent<Image>();
            new GameObject("Text", answer).AddComponent<Text>();
            // button is declared inside the loop, so each lambda captures its own Button and
            // passes that answer to OnClickButton.
            button.onClick = () => game.OnClickButton(button);
        }
        // Set before Fill, which skips fields that already hold a value.
        game.m_TextQtn = new GameObject("UIquestion", canvas).AddComponent<Text>();
        AddButton("UIbuttonOK", canvas, game.Ok_Button);
        AddButton("UIbuttonGameOver", canvas, game.Back2Menu);
        new GameObject("Du30").AddComponent<Animator>();
        new GameObject("Enemy").AddComponent<Animator>();
        Fill(game);

        // After Fill everything is hidden except these names and any object holding a Text other
        // than BossTimer_txt; a Text under a hidden parent stays active but is not shown, because
        // Active skips a hidden object's children.
        string[] shown = { "MainScript", "Canvas", "UIquestion", "UIbutton1", "UIbutton2", "UIbutton3", "UIbuttonOK",
            "aldenNORM", "yayaNORM", "du30_step00_gunUP", "Du30", "Enemy" };
        // ToList takes the objects first, since hiding a parent while Active is still being
        // enumerated would skip its children.
        foreach (GameObject o in Engine.Active().ToList())
        {
            o.SetActive(shown.Contains(o.name) || (o.GetComponent<Text>() != null && o.name != "BossTimer_txt"));
        }
    }

    static void AddButton(string name, GameObject parent, Action click)
    {
        new GameObject(name, parent).AddComponent<Button>().onClick = click;
    }

    // Sets each of the script's public fields that the scene has not set: an object of that name, made
    // beside the others unless the scene nested it, a component on it, or a named sound or picture.
    static void Fill(MonoBehaviour script)
    {
        foreach (FieldInfo field in script.GetType().GetFields())
        {
            Type type = field.FieldType;
            // Fields already set, and fields of types outside UnityEngine.Object such as strings
            // and numbers, are left alone.
            if (field.GetValue(script) != null || !type.IsSubclassOf(typeof(UnityEngine.Object)))
            {
                continue;
            }
            GameObject Named() => GameObject.Find(field.Name) ?? new GameObject(field.Name);
            // Each AudioSource goes on the script's own object, so several sources share it; a
            // GameObject or Component field reuses a shown object of the field's name or makes a
            // new root object; anything else is constructed directly.
            UnityEngine.Object value = type == typeof(AudioSource) ? script.gameObject.AddComponent(type)
                : type == typeof(GameObject) ? Named()
                : type.IsSubclassOf(typeof(Component)) ? Named().AddComponent(type)
                : (UnityEngine.Object)Activator.CreateInstance(type);
            // A sound or sprite takes its field's name, so a sprite held in a field buttonGood
            // reports buttonGood; an AudioSource loses the script object's name that AddComponent
            // copied.
            value.name = field.Name;
            field.SetValue(script, value);
        }
    }
}
