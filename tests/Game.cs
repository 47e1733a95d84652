using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One game for all tests, started as the example starts it; each test goes to the start screen first.
/// </summary>
static class Game
{
    public static readonly Player Player = Start();

    private static Player Start()
    {
        File.Delete("PlayerPrefs.txt");
        Player player = new Player();
        player.Start();
        return player;
    }

    /// <summary>Lets running tweens end, sets the progress and goes to the start screen, as UISet's Home does.</summary>
    public static void Home(int coins = 0, int level = 1, int passed = 0)
    {
        Player.Run("wait 2");
        PlayerPrefsManager.Instance().PlayerCoin = coins;
        PlayerPrefsManager.Instance().CurrentLevel = level;
        PlayerPrefsManager.Instance().PassedLevel = passed;
        UIManager.HideAll();
        UIManager.ShowUI("UIStart");
    }

    public static string Run(string command) => Player.Run(command);
    public static GameObject Find(string name) => Player.Find(name);
    public static string Text(string name) => Find(name).GetComponent<Text>().text;
    public static bool Shown(string name) => Player.Screen().Split('\n').Any(line => line.Trim().Split(' ')[0] == name);
    public static string Music(int source = 0) => Find("MusicManager").GetComponents<AudioSource>()[source].clip.name;
    public static GameObject Tile(int index, string row = "WordContent") => Find(row).transform.GetChild(index).GetChild(0).gameObject;

    /// <summary>The row's letters in order, '.' where a tile shows none.</summary>
    public static string Letters(string row = "WordContent")
    {
        Transform content = Find(row).transform;
        return string.Concat(Enumerable.Range(0, content.childCount).Select(i => Tile(i, row).transform.GetChild(0).GetComponent<Text>())
            .Select(text => text.enabled ? text.text : "."));
    }

    /// <summary>Swipes over the board's letters in the order of the word.</summary>
    public static void Swipe(string word)
    {
        string board = Letters();
        bool[] used = new bool[board.Length];
        foreach (char letter in word.ToUpper())
        {
            int i = Enumerable.Range(0, board.Length).First(k => !used[k] && board[k] == letter);
            used[i] = true;
            Host.Enter(Tile(i));
        }
    }

    /// <summary>Runs the example in a folder of its own, with these commands, and gives what it prints.</summary>
    public static string Example(string folder, string commands)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(System.AppContext.BaseDirectory, "Example.dll"))
        {
            WorkingDirectory = folder, RedirectStandardInput = true, RedirectStandardOutput = true,
        };
        using Process example = Process.Start(start);
        example.StandardInput.Write(commands);
        example.StandardInput.Close();
        string output = example.StandardOutput.ReadToEnd();
        example.WaitForExit();
        return output;
    }
}
