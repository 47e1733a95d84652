using UnityEngine;
/// <summary>
/// The start screen's title letters, pressed one by one and then started again.
/// </summary>
public class StartControll
{
    private static StartControll instance;
    //开始界面
    private UIStart Panel;
    //标题文字
    private const string TITLE = "WORD";
    //下一个按下的文字
    private int Step;

    public static StartControll Instance()
    {
        if (instance == null) instance = new StartControll();
        return instance;
    }
    /// <summary>
    /// A 2 x 2 grid spelling the title.
    /// </summary>
    public void Init(UIStart Panel)
    {
        this.Panel = Panel;
        Panel.InitWordContent(2);
        ReSet();
    }
    /// <summary>
    /// Presses the next letter; after the last, sets them all back.
    /// </summary>
    public void AutoFill()
    {
        if (Step == TITLE.Length)
        {
            ReSet();
            return;
        }
        Panel.WComponents[Step].RefleshComponent(0, TITLE[Step], WordState.Pressed);
        Step++;
    }

    private void ReSet()
    {
        Step = 0;
        for (int i = 0; i < TITLE.Length; i++)
        {
            Panel.WComponents[i].RefleshComponent(0, TITLE[i], WordState.Normal);
        }
    }
}
