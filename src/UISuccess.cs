/*
 * Shows the level-complete screen with the finished level, its source string, a coin-fly animation
 * and an ad. RefleshPanel reads the level and the coin target position that other panels stored in
 * MidDataManager. The Play button advances to the next level, wrapping to level 1 after the last
 * one, and restarts play through PlayControll.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
public class UISuccess : UIBase
{
    //该界面物体
    private GameObject ThisPanel;
    //界面上的所有管理脚本
    private Dictionary<string, GameObject> Components;
    //当前关卡
    private Text LevelText;
    //当前字符串
    private Text StringText;
    //金币背景
    private Transform CoinBG;

    private static DG.Tweening.TweenCallback cb;
    //构造
    public UISuccess()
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
        // Only Play is wired to OnClick, so it is the only button this panel reacts to.
        UIEventManager.Get(Components["Play"]).OnClick = OnClick;
        LevelText = Components["LevelText"].GetComponent<Text>();
        StringText = Components["StringText"].GetComponent<Text>();
        CoinBG = Components["CoinBG"].transform;
    }
    /// <summary>
    /// 初始化界面，刷新界面
    /// </summary>
    public override void RefleshPanel()
    {
        int Level = (int)MidDataManager.Instance().GetData("Level");
        LevelText.text = "LEVEL " + Level;
        // Levels are numbered from 1, so a level's entry is at Level - 1; level 0 or one past the
        // config would be out of range.
        StringText.text = WordConfigManager.Instance().levelInfor[Level - 1].SourceString;
        // Coins fly from this panel's coin background to a world position stored under
        // "CoinEndPosition". The value must be a boxed Vector3, or the cast throws.
        CoinFly.Instance().Animation(CoinBG.position, (Vector3)MidDataManager.Instance().GetData("CoinEndPosition"));
        DOVirtual.DelayedCall(0.5f, () =>
        {
            // An interstitial is shown when adShowTime is a multiple of 5 (0, 5, 10, ...);
            // otherwise the banner is shown. The 0.5 s delay lets the coin animation start first.
            if (AdmobManager.Instance().adShowTime % 5 == 0)
            {
                AdmobManager.Instance().ShowInterstitial();
            }
            else
            {
                AdmobManager.Instance().ShowBanner();
            }
        });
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
        if (Go.name == "Play")
        {
            int Level = (int)MidDataManager.Instance().GetData("Level");
            // Past the last configured level play wraps to 1. For example, with 50 levels, level
            // 50 leads to level 1.
            int NextLevel = (Level + 1) > WordConfigManager.Instance().levelInfor.Length ? 1 : (Level + 1);
            MidDataManager.Instance().AddData("Level", NextLevel);
            // The new level is stored before PlayControll.Play runs, so Play sees the next level.
            // UIPlay is not hidden and reshown, so its RefleshPanel music and interstitial load do
            // not run again.
            PlayControll.Instance().Play();
            UIManager.HideUI("UISuccess");
            AdmobManager.Instance().HideBanner();
        }
    }
}
