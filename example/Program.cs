// The start: plays the Unity player's part. It builds the scene (a Canvas, and the UIManager that
// shows the start screen), runs frames of 1/60 s and reads the commands of shared/DESIGN.md, one a
// line, from standard input until it ends.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Player
{
    private const float FRAME = 1f / 60;

    public void Start()
    {
        GameObject canvas = new GameObject("Canvas");
        GameObject manager = new GameObject("UIManager");
        // Inactive until the canvas is set, so that UIManager's Awake sees it.
        manager.SetActive(false);
        manager.AddComponent<UIManager>().Target2DCanvas = canvas;
        manager.SetActive(true);
        Host.Frame(FRAME);
    }

    /// <summary>Runs one command, then one frame; gives what the command prints.</summary>
    public string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string output = "";
        switch (words.Length == 0 ? "" : words[0])
        {
            case "click": Host.Click(Find(words[1])); break;
            case "enter": Host.Enter(Find(words[1])); break;
            case "drag": Host.Drag(Find(words[1]), new Vector2(float.Parse(words[2], CultureInfo.InvariantCulture), 0)); break;
            case "wait":
                for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FRAME); i > 0; i--) Host.Frame(FRAME);
                break;
            case "ui": UIManager.ShowUI(words[1]); break;
            case "screen": output = Screen(); break;
            case "": break;
            default: return "unknown command: " + words[0] + "\n";
        }
        Host.Frame(FRAME);
        return output;
    }

    /// <summary>NAME, or NAME#k: the k-th active object of that name in screen order.</summary>
    public GameObject Find(string name)
    {
        string[] parts = name.Split('#');
        int k = parts.Length > 1 ? int.Parse(parts[1]) : 1;
        GameObject found = Active().Select(item => item.Item1).Where(go => go.name == parts[0]).ElementAtOrDefault(k - 1);
        if (found == null) throw new ArgumentException("no active object " + name);
        return found;
    }

    /// <summary>The active objects, indented, with each Text's text, Image's sprite and AudioSource's clip.</summary>
    public string Screen()
    {
        StringBuilder screen = new StringBuilder();
        foreach ((GameObject go, int depth) in Active())
        {
            screen.Append(' ', depth * 2).Append(go.name);
            Vector3 at = go.transform.localPosition;
            if (at.x != 0 || at.y != 0) screen.Append(string.Format(CultureInfo.InvariantCulture, " @{0:0.#},{1:0.#}", at.x, at.y));
            foreach (Text text in go.GetComponents<Text>().Where(text => text.enabled)) screen.Append(" \"").Append(text.text).Append('"');
            foreach (Image image in go.GetComponents<Image>().Where(image => image.sprite != null))
            {
                screen.Append(" image:").Append(image.sprite.name);
                if (image.material != null) screen.Append('+').Append(image.material.name);
            }
            foreach (AudioSource source in go.GetComponents<AudioSource>().Where(source => source.clip != null))
            {
                screen.Append(" audio:").Append(source.clip.name).Append(source.mute ? "(muted)" : "");
            }
            screen.Append('\n');
        }
        return screen.ToString();
    }

    private static IEnumerable<(GameObject, int)> Active()
    {
        return Host.Roots.SelectMany(root => Below(root, 0));
    }

    private static IEnumerable<(GameObject, int)> Below(Transform transform, int depth)
    {
        if (!transform.gameObject.activeSelf) yield break;
        yield return (transform.gameObject, depth);
        for (int i = 0; i < transform.childCount; i++)
        {
            foreach ((GameObject, int) item in Below(transform.GetChild(i), depth + 1)) yield return item;
        }
    }
}

public static class Program
{
    public static void Main()
    {
        Player player = new Player();
        player.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Console.Write(player.Run(line));
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }
}
