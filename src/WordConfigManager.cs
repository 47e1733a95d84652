/*
 * Loads every level once, on the first Instance call, from the WordConfig text asset, one level a
 * non-empty line split at commas, into levelInfor in file order.
 */
using UnityEngine;
/// <summary>
/// The levels, read from Resources/WordConfig.txt: one level a line, "Level,MapLength,SourceString,ShowTips".
/// </summary>
public class WordConfigManager
{
    private static WordConfigManager instance;
    //所有关卡数据
    public WordConfig[] levelInfor;

    public static WordConfigManager Instance()
    {
        if (instance == null) instance = new WordConfigManager();
        return instance;
    }

    private WordConfigManager()
    {
        string[] Lines = Resources.Load<TextAsset>("WordConfig").text.Split(new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        levelInfor = new WordConfig[Lines.Length];
        for (int i = 0; i < Lines.Length; i++)
        {
            // Trim drops a carriage return left by the newline-only split; PlayControll indexes
            // levelInfor by Level - 1, so the lines must follow level order.
            string[] Items = Lines[i].Trim().Split(',');
            levelInfor[i].Level = int.Parse(Items[0]);
            levelInfor[i].MapLength = int.Parse(Items[1]);
            levelInfor[i].SourceString = Items[2];
            levelInfor[i].ShowTips = bool.Parse(Items[3]);
        }
    }
}
