/*
 * Drives one letter cell used in the game and start-screen grids. ComponentInit either
 * instantiates the WordComponent prefab under a parent or binds to an existing object, then caches
 * the text and image and listens for the pointer entering the cell. RefleshComponent receives an
 * index, a character and a WordState, and SetState chooses the sprite and text visibility from the
 * state. Pointer entry forwards the cell's index to PlayControll.Press, and WordAnimation bounces
 * the cell during the success sequence.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
/// <summary>
/// 单个单词
/// </summary>
public class WordComponent : UIComponentBase
{
    //下标
    private int Index = -1;
    //字母
    private char Char;
    //原先的状态
    private WordState PreState;
    //现在的状态
    private WordState State;

    /// <summary>
    /// Shows the cell's character in upper case.
    /// </summary>
    private Text WordText;

    /// <summary>
    /// Background image. Its sprite changes with the state, and it is the object that WordAnimation
    /// moves.
    /// </summary>
    private Image WordImage;

    public WordComponent()
    {

    }
    /// <summary>
    /// 设置数据
    /// </summary>
    protected override void ComponentInfor()
    {

    }
    /// <summary>
    /// 初始化组件
    /// </summary>
    /// <param name="Parent"></param>
    /// <param name="IsCreat"></param>
    /// <param name="CurrentComponent"></param>
    public override void ComponentInit(Transform Parent, bool IsCreat = true, Transform CurrentComponent = null)
    {
        if (IsCreat)
        {
            CreatComponent(Parent);
        }
        else
        {
            GetComponent(Parent, CurrentComponent);
        }
        // WordText and WordImg must be children of the prefab or the bound object, or the lookups
        // throw KeyNotFoundException.
        WordText = Memebers["WordText"].GetComponent<Text>();
        WordImage = Memebers["WordImg"].GetComponent<Image>();
        // The cell reacts to the pointer entering it, not to a click, so dragging across the grid
        // presses each cell it passes over.
        UIEventManager.Get(Memebers["WordImg"]).OnEnter = OnEnter;
    }
    /// <summary>
    /// 创建新组件
    /// </summary>
    /// <param name="Parent"></param>
    protected override void CreatComponent(Transform Parent)
    {
        ThisComponent = GameObject.Instantiate(Resources.Load("UIPrefab/WordComponent", typeof(GameObject))) as GameObject;
        ThisComponent.transform.SetParent(Parent, false);
        Memebers = ThisComponent.GetComponent<UIAnalysis>().PanelAnalysis();
    }
    /// <summary>
    /// 在原有Parent上创建物体
    /// </summary>
    /// <param name="Parent"></param>
    /// <param name="CurrentComponent"></param>
    protected override void GetComponent(Transform Parent, Transform CurrentComponent)
    {
        ThisComponent = CurrentComponent.gameObject;
        Memebers = ThisComponent.GetComponent<UIAnalysis>().PanelAnalysis();
    }
    /// <summary>
    /// 刷新组件
    /// </summary>
    /// <param name="Data"></param>
    public override void RefleshComponent(params object[] Data)
    {
        // Data must hold a boxed int, a char and a WordState, in that order. Unboxing to any other
        // type throws InvalidCastException.
        Index = (int)Data[0];
        Char = (char)Data[1];
        State = (WordState)Data[2];
        WordText.text = char.ToUpper(Char).ToString();
        SetState();
    }
    /// <summary>
    /// 更新
    /// </summary>
    public override void Update()
    {

    }
    /// <summary>
    /// 固定时间更新
    /// </summary>
    public override void FixedUpdate()
    {

    }
    /// <summary>
    /// 获取组件状态
    /// </summary>
    /// <returns></returns>
    public override bool GetComponentState()
    {
        // Returns true whatever ComponentState holds after Show, Hide or Destroy.
        return true;
    }
    /// <summary>
    /// 显示组件
    /// </summary>
    public override void ShowComponent()
    {
        ThisComponent.SetActive(true);
        ComponentState = true;
    }
    /// <summary>
    /// 隐藏组件
    /// </summary>
    public override void HideComponent()
    {
        ThisComponent.SetActive(false);
        ComponentState = false;
    }
    /// <summary>
    /// 销毁组件
    /// </summary>
    public override void DestroyComponent()
    {
        Object.Destroy(ThisComponent);
        ComponentState = false;
    }
    /// <summary>
    /// 点击
    /// </summary>
    /// <param name="Go"></param>
    public void OnClick(GameObject Go)
    {

        if (Go.name == "WordImg")
        {

        }
    }
    /// <summary>
    /// 点击
    /// </summary>
    /// <param name="Go"></param>
    private void OnEnter(GameObject Go)
    {
        if (Go.name == "WordImg") 
        {
            // Index stays at -1 until RefleshComponent runs, so a cell that was never filled does
            // not report. A cell given index 0 is ignored as well.
            if(Index >= 1)
            {
                PlayControll.Instance().Press(Index);
                MusicManager.Instance().PlayShotMusic("OneShotEnter");
            }
        }
    }
    private void SetState()
    {
        // The None state only hides the text and keeps whatever sprite was last set.
        if (State == WordState.None)
        {
            WordText.enabled = false;
        }
        else if (State == WordState.Pressed)
        {
            // The sprite is loaded from Resources on each state change, and it must exist at this
            // path.
            WordImage.sprite = Resources.Load<Sprite>("Atlas/WordImage1");
            WordText.enabled = true;
        }
        else
        {
            WordImage.sprite = Resources.Load<Sprite>("Atlas/WordImage2");
            WordText.enabled = true;
        }
    }
    public void WordAnimation()
    {
        // Lifts the image 45 local units over 0.15 s, then returns it to local Y 0 over another
        // 0.15 s, for 0.3 s in total. This assumes the image rests at local Y 0.
        WordImage.transform.DOLocalMoveY(45,0.15f).OnComplete(()=> 
        {
            WordImage.transform.DOLocalMoveY(0, 0.15f);
        });
    }
}
/// <summary>
/// 单个文字
/// </summary>
public struct Word
{
    public char Char;
    public WordState CurState;
    public int Position;
}
/// <summary>
/// 文字状态
/// </summary>
public enum WordState
{
    /// <summary>
    /// None is the enum's default (0), so an uninitialised Word or state field reads as None.
    /// </summary>
    None, Normal, Pressed
}
/// <summary>
/// 单个关卡数据
/// </summary>
public struct WordConfig
{
    public int Level;
    /// <summary>
    /// Side length of the level's grid. UIPlay creates MapLength × MapLength cells from it.
    /// </summary>
    public int MapLength;
    /// <summary>
    /// UISuccess displays this string for the level at index Level - 1.
    /// </summary>
    public string SourceString;
    public bool ShowTips;
}
