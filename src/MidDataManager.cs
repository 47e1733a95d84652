using System.Collections.Generic;
/// <summary>
/// The values that panels hand on to each other, by key.
/// </summary>
public class MidDataManager
{
    private static MidDataManager instance;
    private Dictionary<string, object> Datas = new Dictionary<string, object>();

    public static MidDataManager Instance()
    {
        if (instance == null) instance = new MidDataManager();
        return instance;
    }
    /// <summary>
    /// Sets the key's value, or replaces it.
    /// </summary>
    public void AddData(string Key, object Value)
    {
        Datas[Key] = Value;
    }
    /// <summary>
    /// The key's value, null when it was never set.
    /// </summary>
    public object GetData(string Key)
    {
        object Value;
        return Datas.TryGetValue(Key, out Value) ? Value : null;
    }
}
