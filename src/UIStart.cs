/*
 * Shows the start screen with the saved level number, the coin and settings widgets, a Play button
 * and a decorative letter grid. StartControll receives this panel in InitPanel, builds the grid
 * through InitWordContent and refills it from Update every 12 updates. Pressing Play stores the
 * current level in MidDataManager and switches to UIPlay.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
public class UIStart : UIBase
{
    //该界面物体
    private GameObject ThisPanel;
    //界面上的所有管理脚本
    private Dictionary<string, GameObject> Components;
    //等级文字
    private Text LevelText;
    //存储文字的容器
    private GameObject WordContent;

    private UIComponentBase coinComponent;

    private UIComponentBase settingComponent;
    //存储文字的变量
    private UIComponentBase[] wordComponents;
    //文字的目标长度
    private float TARGETLENGTH = 3f;

    /// <summary>
    /// Counts Update calls between grid refills. It is reset to zero at each refill.
    /// </summary>
    private int WordStep;
    //构造
    public UIStart()
    {

    }
    /// <summary>
    /// 界面初始化
    /// </summary>
    /// <param name="TargetUI"></param>
    public override void InitPanel(string TargetUI)
    {
        ThisPanel = GameObject.Instantiate(Resources.Load("UIPrefab\\" + TargetUI, typeof(GameObject))) as GameObject;
        ThisPanel.transform.SetParent(UIManager.Canvas.transform, false);
        Components = ThisPanel.GetComponent<UIAnalysis>().PanelAnalysis();
        WordContent = Components["WordContent"];
        LevelText = Components["LevelText"].GetComponent<Text>();
        // The label is set here and again in RefleshPanel, so it shows the saved level both before
        // and after the panel is refreshed.
        LevelText.text = "LEVEL " + PlayerPrefsManager.Instance().CurrentLevel;
        UIEventManager.Get(Components["Play"]).OnClick = OnClick;
        // StartControll receives this panel before the coin and settings widgets are created.
        StartControll.Instance().Init(this);
        AddUIComponent();
    }
    /// <summary>
    /// 初始化界面，刷新界面
    /// </summary>
    public override void RefleshPanel()
    {
        LevelText.text = "LEVEL " + PlayerPrefsManager.Instance().CurrentLevel;
        coinComponent.RefleshComponent();
        MusicManager.Instance().PlayBgMusic("BGStart");
        AdmobManager.Instance().ShowBanner();
    }
    /// <summary>
    /// 更新
    /// </summary>
    public override void Update()
    {
        WordStep++;
        // At frame rate, the grid refills every 12th frame (about five times a second at 60 fps).
        // The reset keeps the counter from growing without bound.
        if (WordStep%12 == 0)
        {
            WordStep = 0;
            StartControll.Instance().AutoFill();
        }
    }
    /// <summary>
    /// 物力更行
    /// </summary>
    public override void FixedUpdate()
    {

    }
    /// <summary>
    /// 显示
    /// </summary>
    public override void Show()
    {
        ThisPanel.SetActive(true);
    }
    /// <summary>
    /// 隐藏
    /// </summary>
    public override void Hide()
    {
        ThisPanel.SetActive(false);
    }
    /// <summary>
    /// 界面销毁
    /// </summary>
    public override void Destroy()
    {
        Object.Destroy(ThisPanel);
    }
    /// <summary>
    /// 点击响应函数
    /// </summary>
    /// <param name="Go"></param>
    public void OnClick(GameObject Go)
    {
        // No button name is checked, so any element wired to this handler starts the game. Only
        // Play is wired in InitPanel.
        AdmobManager.Instance().HideBanner();
        UIManager.HideUI("UIStart");
        // The level is stored before UIPlay is shown, because UIPlay.RefleshPanel and UISuccess
        // read "Level" from MidDataManager and cast it to int.
        MidDataManager.Instance().AddData("Level", PlayerPrefsManager.Instance().CurrentLevel);
        UIManager.ShowUI("UIPlay");
    }
    /// <summary>
    /// 初始化文字
    /// </summary>
    public void InitWordContent(int MapLength)
    {
        //设置Grid参数
        WordContent.GetComponent<GridLayoutGroup>().constraintCount = MapLength;
        // Same fit rule as the gameplay grid, but targeting 3 cells. For example, MapLength 4
        // gives 0.75, and MapLength 3 or less stays at 1.
        float size = TARGETLENGTH / MapLength >= 1 ? 1 : TARGETLENGTH / MapLength;
        WordContent.transform.localScale = new Vector3(size, size, size);
        //初始化文字
        wordComponents = new UIComponentBase[MapLength * MapLength];
        for (int i = 0; i < MapLength * MapLength; i++)
        {
            wordComponents[i] = new WordComponent();
            wordComponents[i].ComponentInit(WordContent.transform);
        }
    }
    /// <summary>
    /// 文字
    /// </summary>
    public UIComponentBase[] WComponents
    {
        get { return wordComponents; }
    }
    /// <summary>
    /// 增加组件并初始化
    /// </summary>
    private void AddUIComponent()
    {
        coinComponent = new CoinComponent();
        settingComponent = new SettingComponent();
        coinComponent.ComponentInit(ThisPanel.transform);
        settingComponent.ComponentInit(ThisPanel.transform);
    }
}
