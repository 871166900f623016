// The start: does Unity's part for the game. Loads the scene from its root objects' views, runs frames
// on game time, hands in the player's events and prints the screen as text. The game does the rest.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public static class GameHost
{
    // The scene "0_1": its root objects, in the order Unity wakes them.
    public static readonly string[] Scene = { "UIManager", "Scene/Player", "SystemPrefab/InGameManager", "SystemPrefab/GameManager", "Scene/Main Camera" };

    /// <summary>
    /// Strips a "(Clone)" suffix from each root's name, so Find and Show see plain names
    /// ("Player(Clone)" becomes "Player"); one frame step follows the load.
    /// </summary>
    public static void Load()
    {
        foreach (GameObject root in EngineLoop.LoadScene(Scene)) root.name = root.name.Replace("(Clone)", "");
        EngineLoop.Step();
    }

    // Runs one event line; returns what it prints.
    public static string Do(string line)
    {
        string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return "";
        // Only show works as a lone word; it then prints the whole scene.
        if (w.Length == 1 && w[0] != "show") return w[0] + " needs an object or a value\n";
        // Every event but wait, key and show needs an active object whose collider, if it has one,
        // is enabled; an unknown event word is checked this way too before the switch rejects it.
        bool touch = w.Length > 1 && w[0] != "wait" && w[0] != "key" && w[0] != "show";
        // show needs no match: a name that finds nothing leaves target null, and the whole scene
        // is printed.
        GameObject target = w.Length > 1 && w[0] != "wait" && w[0] != "key" ? Find(w[1]) : null;
        if (touch && target == null) return "no active object " + w[1] + "\n";
        Collider touchable = touch ? target.GetComponent<Collider>() : null;
        if (touchable != null && !touchable.enabled) return w[1] + " can't be touched now\n";
        switch (w[0])
        {
            case "click": target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver); break;
            case "press":
                // OnPress handlers read the touch from UICamera, so the main camera and the
                // target's position are set first.
                UICamera.currentCamera = Camera.main;
                UICamera.lastTouchPosition = target.transform.position;
                target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
                break;
            case "drag":
                // drag reads two numbers after the object, as in "drag Slider 10 -5", and moves
                // the touch point on from where press left it.
                Vector2 delta = new Vector2(Number(w[2]), Number(w[3]));
                UICamera.lastTouchPosition += delta;
                target.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
                break;
            case "release": target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver); break;
            case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
            case "wait": EngineLoop.Run(Number(w[1])); break;
            case "show": return Show(target);
            default: return "unknown event " + w[0] + "\n";
        }
        // Each event but wait is followed by one frame step; wait instead hands its number to
        // EngineLoop.Run.
        if (w[0] != "wait") EngineLoop.Step();
        // A scene asked for during the event, as Application.LoadLevel sets RequestedScene, reruns
        // Load on the fixed Scene list, whatever name was asked.
        if (EngineLoop.RequestedScene != null) Load();
        return "";
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    // An object by its name or by the end of its path, active ones only.
    public static GameObject Find(string spec)
    {
        // Exact name matches sort first; a spec with slashes, such as "Panel/Label", can only
        // match through the end of the full path.
        return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
            .Where(g => g.activeInHierarchy)
            .OrderBy(g => g.name == spec ? 0 : 1)
            .FirstOrDefault(g => g.name == spec || Path(g.transform).EndsWith("/" + spec));
    }

    static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

    public static string Show(GameObject under)
    {
        StringBuilder sb = new StringBuilder();
        Transform[] roots = under != null ? new[] { under.transform }
            : UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).ToArray();
        foreach (Transform root in roots) Show(root, 0, sb);
        return sb.ToString();
    }

    static void Show(Transform t, int depth, StringBuilder sb)
    {
        // An object inactive in itself is left out together with its whole subtree.
        if (!t.gameObject.activeSelf) return;
        sb.Append(' ', depth * 2).Append(t.name);
        UILabel label = t.GetComponent<UILabel>();
        UISprite sprite = t.GetComponent<UISprite>();
        if (label != null && label.enabled) sb.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
        // Fill is added only below 1, with two decimals: a sprite "bar" at 0.5 prints as [bar
        // 0.50].
        if (sprite != null && sprite.enabled && sprite.spriteName != "") sb.Append(" [").Append(sprite.spriteName).Append(sprite.fillAmount < 1f ? " " + sprite.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : "").Append(']');
        sb.Append('\n');
        foreach (Transform child in t) Show(child, depth + 1, sb);
    }

    public static void Main()
    {
        Load();
        string line;
        while ((line = Console.ReadLine()) != null) Console.Write(Do(line));
    }
}
