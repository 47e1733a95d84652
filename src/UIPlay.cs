/*
 * Builds and runs the gameplay screen, which has a square letter grid, an answer row and the coin,
 * level, settings, tips and exchange widgets. InitPanel loads the prefab, caches its named
 * children, hands this panel to PlayControll and creates the widgets. InitWordContent and
 * DestroyWord create and remove the letter cells; PlayControll reaches them through WComponents
 * and RComponents. SuccessAction pays the reward, advances saved progress and starts
 * SuccessAnimation. SuccessAnimation bounces the answer letters and then opens UISuccess.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
public class UIPlay : UIBase
{
    //该界面物体
    private GameObject ThisPanel;
    //界面上的所有管理脚本
    private Dictionary<string, GameObject> Components;
    //存放创建文字的父物体
    GameObject WordContent;
    //存放结果的父物体
    GameObject WordResult;
    //界面上管理单个文字的脚本
    private UIComponentBase[] wordComponents;

    /// <summary>
    /// Answer-row cells, one per character of the target string, parented under WordResult.
    /// </summary>
    private UIComponentBase[] wordResults;
    //tipsComponent脚本
    private UIComponentBase tipsComponent;
    //ExchangeComponent脚本
    private UIComponentBase exComponent;
    //CoinComponent脚本
    private UIComponentBase coinComponent;
    //SettingComponent脚本
    private UIComponentBase settingComponent;
    //LevelComponent脚本
    private UIComponentBase levelComponent;

    /// <summary>
    /// Raised to the front while the success animation plays and sent to the back when it ends.
    /// </summary>
    private Transform BGMask;

    //文字的目标长度
    private float TARGETLENGTH = 4f;
    //构造
    public UIPlay()
    {

    }
    /// <summary>
    /// 界面初始化
    /// </summary>
    /// <param name="TargetUI"></param>
    public override void InitPanel(string TargetUI)
    {
        // The prefab path is "UIPrefab\" plus the panel name, so the prefab must sit in a
        // Resources folder under that name.
        ThisPanel = GameObject.Instantiate(Resources.Load("UIPrefab\\" + TargetUI, typeof(GameObject))) as GameObject;
        ThisPanel.transform.SetParent(UIManager.Canvas.transform, false);
        // BGMask, WordResult and WordContent must be among the analysed child names, or the
        // lookups below throw KeyNotFoundException.
        Components = ThisPanel.GetComponent<UIAnalysis>().PanelAnalysis();
        BGMask = Components["BGMask"].transform;
        WordResult = Components["WordResult"];
        WordContent = Components["WordContent"];
        // PlayControll receives this panel before the widgets exist, so Init must not depend on
        // them.
        PlayControll.Instance().Init(this);
        AddUIComponent();
    }
    /// <summary>
    /// 初始化界面，刷新界面
    /// </summary>
    public override void RefleshPanel()
    {
        //初始化金币
        RefreshCoin();
        levelComponent.RefleshComponent();
        int Level = (int)MidDataManager.Instance().GetData("Level");
        // Levels that are multiples of 7 (7, 14, 21, ...) play BGPlayOne, and every other level
        // plays BGPlayTwo.
        MusicManager.Instance().PlayBgMusic((Level % 7) == 0 ? "BGPlayOne" : "BGPlayTwo");
        PlayControll.Instance().Play();
        AdmobManager.Instance().LoadInterstitial();
    }
    /// <summary>
    /// 更新
    /// </summary>
    public override void Update()
    {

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
        if (Go.name == "Img1")
        {
            Debug.Log("Click");
        }
    }
    /// <summary>
    /// 初始化文字
    /// </summary>
    public void InitWordContent(int StrLength, int MapLength)
    {
        //设置Grid参数
        WordContent.GetComponent<GridLayoutGroup>().constraintCount = MapLength;
        // The grid shrinks only when it is wider than TARGETLENGTH cells. For example, MapLength 5
        // gives 4/5 = 0.8, and MapLength 4 or less stays at 1.
        float size = TARGETLENGTH / MapLength >= 1 ? 1 : TARGETLENGTH / MapLength;
        float size2 = TARGETLENGTH / StrLength >= 1 ? 1 : TARGETLENGTH / StrLength;
        WordContent.transform.localScale = new Vector3(size, size, size);
        // The answer row gets an extra 10% on top of its own fit factor. For example, a string of
        // 8 characters gives 0.5 × 1.1 = 0.55, and a string of 4 or fewer gives 1.1.
        WordResult.transform.localScale = new Vector3(size2 * 1.1f, size2 * 1.1f, size2 * 1.1f);
        //初始化文字
        wordComponents = new UIComponentBase[MapLength * MapLength];
        // The grid is MapLength × MapLength cells, so MapLength 5 creates 25 WordComponents.
        for (int i = 0; i < MapLength * MapLength; i++)
        {
            wordComponents[i] = new WordComponent();
            wordComponents[i].ComponentInit(WordContent.transform);
        }
        //初始化答案
        wordResults = new UIComponentBase[StrLength];
        for (int i = 0; i < StrLength; i++)
        {
            wordResults[i] = new WordComponent();
            wordResults[i].ComponentInit(WordResult.transform);
        }
    }
    /// <summary>
    /// 销毁文字
    /// </summary>
    public void DestroyWord()
    {
        // The null check in the loop condition makes this a no-op when InitWordContent has not run
        // yet or DestroyWord has already run.
        for (int i = 0; wordComponents != null && i < wordComponents.Length; i++)
        {
            wordComponents[i].DestroyComponent();
            wordComponents[i] = null;
        }
        wordComponents = null;
        for (int i = 0; wordResults != null && i < wordResults.Length; i++)
        {
            wordResults[i].DestroyComponent();
            wordResults[i] = null;
        }
        wordResults = null;
    }
    /// <summary>
    /// 文字
    /// </summary>
    public UIComponentBase[] WComponents
    {
        // This is the live array, not a copy, and it is null after DestroyWord.
        get { return wordComponents; }
    }
    /// <summary>
    /// 结果
    /// </summary>
    public UIComponentBase[] RComponents
    {
        get { return wordResults; }
    }
    /// <summary>
    /// 增加组件并初始化
    /// </summary>
    private void AddUIComponent()
    {
        tipsComponent = new TipsComponent();
        exComponent = new ExchangeComponent();
        coinComponent = new CoinComponent();
        settingComponent = new SettingComponent();
        levelComponent = new LevelComponent();
        // Each widget binds itself under the panel root, so it must run after InitPanel has
        // created ThisPanel.
        coinComponent.ComponentInit(ThisPanel.transform);
        levelComponent.ComponentInit(ThisPanel.transform);
        settingComponent.ComponentInit(ThisPanel.transform);
        tipsComponent.ComponentInit(ThisPanel.transform);
        exComponent.ComponentInit(ThisPanel.transform);
    }
    /// <summary>
    /// 成功状态下的响应
    /// </summary>
    public void SuccessAction()
    {
        //处理数据
        PlayerPrefsManager.Instance().PlayerCoin += 10;
        // Progress moves on only when the top unlocked level is solved, so replaying an older
        // level just gives coins.
        int PlayedLevel = (int)MidDataManager.Instance().GetData("Level");
        int UnlockedLevel = PlayerPrefsManager.Instance().CurrentLevel;
        if (PlayedLevel >= UnlockedLevel)
        {
            UnlockedLevel++;
            // CurrentLevel is clamped to the number of configured levels, but PassedLevel uses the
            // unclamped value. For example, with 50 levels and level 50 solved, CurrentLevel stays
            // at 50 and PassedLevel becomes 50.
            PlayerPrefsManager.Instance().CurrentLevel = UnlockedLevel > WordConfigManager.Instance().levelInfor.Length ? WordConfigManager.Instance().levelInfor.Length : UnlockedLevel;
            PlayerPrefsManager.Instance().PassedLevel = UnlockedLevel - 1;
        }
        //处理文字的动画效果
        SuccessAnimation();

    }
    /// <summary>
    /// 刷新金币
    /// </summary>
    public void RefreshCoin()
    {
        coinComponent.RefleshComponent();
    }
    /// <summary>
    /// 成功动画
    /// </summary>
    public void SuccessAnimation()
    {
        // As the last sibling, the mask draws above the rest of the panel during the animation.
        BGMask.SetAsLastSibling();
        MusicManager.Instance().PlayShotMusic("SuccessMusic");
        for (int i = 0; i < wordResults.Length; i++)
        {
            // The copy gives each delayed callback its own index. Capturing i directly would give
            // every callback the loop's final value.
            int index = i;
            DOVirtual.DelayedCall(0.1f * i, () =>
            {
                ((WordComponent)wordResults[index]).WordAnimation();
            });
        }
        // Letters start bouncing at 0.1 s intervals, and each bounce lasts 0.3 s. With 5 letters
        // the last bounce ends at 0.4 + 0.3 = 0.7 s, and this callback fires at 1.0 s.
        DOVirtual.DelayedCall(0.2f * wordResults.Length, () =>
        {
            // This passes the new coin total and the total before the 10-coin reward that
            // SuccessAction just added.
            coinComponent.RefleshComponent(true, PlayerPrefsManager.Instance().PlayerCoin, PlayerPrefsManager.Instance().PlayerCoin - 10);
            BGMask.SetAsFirstSibling();
            UIManager.ShowUI("UISuccess");
        });
    }
}
