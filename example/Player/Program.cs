// The game's start: loads the Init scene, runs frames and reads typed commands (see Help).
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    public const string Help =
        "commands: click <object name> | tap | drag <object name> <dx> | escape | wait <frames> | show | help | quit";

    public static void Main(string[] args)
    {
        Start(args.Contains("--useHP"));
        Console.WriteLine(Help);
        Console.WriteLine(Show());
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            Console.WriteLine(Run(line));
        }
    }

    /// <summary>Registers the scenes and prefabs, loads Init and runs frames up to the home screen.</summary>
    public static void Start(bool useHP)
    {
        Scenes.Register(useHP);
        EngineHost.LoadScene("Init");
        EngineHost.Step(10);
    }

    /// <summary>Runs one typed command, then the frames that it takes, and says what happened.</summary>
    public static string Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        switch (words[0])
        {
            case "click":
                if (words.Length < 2) return Help;
                bool clicked = EngineHost.Click(Find(words[1]));
                EngineHost.Step(30);
                return clicked ? "clicked " + words[1] : "nothing to click named " + words[1];
            case "tap":
                EngineHost.Tap();
                EngineHost.Step(30);
                return "tapped";
            case "drag":
                if (words.Length < 3 || !float.TryParse(words[2], out float dx)) return Help;
                bool dragged = EngineHost.Drag(Find(words[1]), new Vector2(dx, 0));
                EngineHost.Step(30);
                return dragged ? "dragged " + words[1] : "nothing to drag named " + words[1];
            case "escape":
                EngineHost.PressKey(KeyCode.Escape);
                EngineHost.Step(30);
                return "escape";
            case "wait":
                EngineHost.Step(words.Length > 1 && int.TryParse(words[1], out int n) ? n : 60);
                return "waited";
            case "show":
                return Show();
            default:
                return Help;
        }
    }

    /// <summary>The active object of that name that was made last (the top panel's, when several share it).</summary>
    public static GameObject Find(string name) =>
        EngineHost.Objects.LastOrDefault(g => g.activeInHierarchy && g.name == name);

    /// <summary>The scene, then its active objects that show something, as a tree, with their texts and controls.</summary>
    public static string Show()
    {
        var sb = new StringBuilder("== scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + " ==\n");
        foreach (var root in EngineHost.Objects.Where(g => g.transform.parent == null && g.activeInHierarchy))
            Describe(root.transform, 0, sb);
        return sb.ToString().TrimEnd();
    }

    static bool Shows(Transform t) =>
        t.GetComponentsInChildren<Component>().Any(c => c is Text text && text.text.Length > 0 || c is Selectable
            || c is SpriteRenderer || c is UnityEngine.EventSystems.IPointerClickHandler);

    static void Describe(Transform t, int depth, StringBuilder sb)
    {
        var go = t.gameObject;
        if (!go.activeInHierarchy || !Shows(t)) return;
        sb.Append(new string(' ', depth * 2)).Append(go.name);
        if (go.GetComponent<Text>() is Text text && text.text.Length > 0) sb.Append(" \"").Append(text.text.Replace("\n", " ")).Append('"');
        if (go.GetComponent<Button>() != null) sb.Append(" [button]");
        if (go.GetComponent<Toggle>() is Toggle toggle) sb.Append(toggle.isOn ? " [on]" : " [off]");
        if (go.GetComponent<Slider>() is Slider slider) sb.Append(" [" + slider.value + " of " + slider.minValue + ".." + slider.maxValue + "]");
        sb.Append('\n');
        foreach (Transform child in t) Describe(child, depth + 1, sb);
    }
}
