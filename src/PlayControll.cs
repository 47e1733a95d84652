using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Plays a level on UIPlay: lays the word's letters out over the board, fills the answer row as
/// they are swiped, checks the answer and gives tips.
/// </summary>
public class PlayControll
{
    private static PlayControll instance;
    //游戏界面
    private UIPlay Panel;
    //当前关卡
    private WordConfig Config;
    //棋盘上的文字
    private Word[] Words;
    //答案
    private List<char> Result = new List<char>();
    //本关的免费提示
    private bool FreeTip;
    //提示的价格, 与过关所得相同
    private const int TIPCOST = 10;
    private System.Random Rand = new System.Random();

    public static PlayControll Instance()
    {
        if (instance == null) instance = new PlayControll();
        return instance;
    }
    /// <summary>
    /// Keeps the panel; its widgets do not exist yet.
    /// </summary>
    public void Init(UIPlay Panel)
    {
        this.Panel = Panel;
    }
    /// <summary>
    /// Builds the board and the answer row of the level in MidDataManager's "Level".
    /// </summary>
    public void Play()
    {
        int Level = (int)MidDataManager.Instance().GetData("Level");
        Config = WordConfigManager.Instance().levelInfor[Level - 1];
        Panel.DestroyWord();
        Panel.InitWordContent(Config.SourceString.Length, Config.MapLength);
        FreeTip = Config.ShowTips;
        ReSetUI();
    }
    /// <summary>
    /// Scatters the letters over distinct random cells and empties the answer row.
    /// </summary>
    public void ReSetUI()
    {
        UIComponentBase[] Board = Panel.WComponents;
        List<int> Cells = new List<int>();
        for (int i = 0; i < Board.Length; i++)
        {
            Cells.Insert(Rand.Next(Cells.Count + 1), i);
            Board[i].RefleshComponent(0, ' ', WordState.None);
        }
        Words = new Word[Config.SourceString.Length];
        for (int i = 0; i < Words.Length; i++)
        {
            Words[i].Char = Config.SourceString[i];
            Words[i].CurState = WordState.Normal;
            Words[i].Position = Cells[i] + 1;
            Board[Cells[i]].RefleshComponent(Words[i].Position, Words[i].Char, WordState.Normal);
        }
        Result.Clear();
        foreach (UIComponentBase Answer in Panel.RComponents)
        {
            Answer.RefleshComponent(0, ' ', WordState.None);
        }
    }
    /// <summary>
    /// A swipe entered the letter at board position Index (1-based).
    /// </summary>
    public void Press(int Index)
    {
        for (int i = 0; i < Words.Length; i++)
        {
            if (Words[i].Position != Index || Words[i].CurState == WordState.Pressed)
            {
                continue;
            }
            Words[i].CurState = WordState.Pressed;
            Panel.WComponents[Index - 1].RefleshComponent(Index, Words[i].Char, WordState.Pressed);
            Panel.RComponents[Result.Count].RefleshComponent(0, Words[i].Char, WordState.Normal);
            Result.Add(Words[i].Char);
            if (Result.Count == Words.Length)
            {
                if (new string(Result.ToArray()) == Config.SourceString)
                {
                    Panel.SuccessAction();
                }
                else
                {
                    ReSetUI();
                }
            }
            return;
        }
    }
    /// <summary>
    /// Bounces the tile of the next letter that the answer needs, for TIPCOST coins.
    /// </summary>
    public void SetTips()
    {
        if (Result.Count == Words.Length)
        {
            return;
        }
        int Tip = System.Array.FindIndex(Words, w => w.Char == Config.SourceString[Result.Count] && w.CurState == WordState.Normal);
        if (Tip < 0)
        {
            return;
        }
        if (!FreeTip)
        {
            if (PlayerPrefsManager.Instance().PlayerCoin < TIPCOST)
            {
                return;
            }
            PlayerPrefsManager.Instance().PlayerCoin -= TIPCOST;
            Panel.RefreshCoin();
        }
        FreeTip = false;
        ((WordComponent)Panel.WComponents[Words[Tip].Position - 1]).WordAnimation();
    }
}
