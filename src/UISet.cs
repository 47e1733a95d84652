/*
 * Shows the settings overlay with Close, Home, Map, Sound and Music buttons, all routed to one
 * OnClick handler. Show brings the overlay to the front. Home and Map hide every panel before
 * opening the start screen or the map. Sound and Music toggle the audio state and use the button's
 * first child as the on/off indicator.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
public class UISet : UIBase
{
    //该界面物体
    private GameObject ThisPanel;
    //界面上的所有管理脚本
    private Dictionary<string, GameObject> Components;
    //构造
    public UISet()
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
        // The five names must exist in the prefab, or the lookups throw KeyNotFoundException.
        UIEventManager.Get(Components["Close"]).OnClick = OnClick;
        UIEventManager.Get(Components["Home"]).OnClick = OnClick;
        UIEventManager.Get(Components["Map"]).OnClick = OnClick;
        UIEventManager.Get(Components["Sound"]).OnClick = OnClick;
        UIEventManager.Get(Components["Music"]).OnClick = OnClick;
    }
    /// <summary>
    /// 初始化界面，刷新界面
    /// </summary>
    public override void RefleshPanel()
    {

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
        // Making it the last sibling draws the overlay above panels that are already showing.
        ThisPanel.transform.SetAsLastSibling();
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
        // The banner is hidden on every button press, including the Sound and Music toggles.
        AdmobManager.Instance().HideBanner();
        if (Go.name == "Close")
        {
            UIManager.HideUI("UISet");
        }
        else if(Go.name == "Home")
        {
            // Everything is hidden first so that the start screen or map is the only visible
            // panel.
            UIManager.HideAll();
            UIManager.ShowUI("UIStart");
        }
        else if(Go.name == "Map")
        {
            UIManager.HideAll();
            UIManager.ShowUI("UIMap");
        }
        else if(Go.name == "Sound")
        {
            GameObject cg = Go.transform.GetChild(0).gameObject;
            // Both this call and the SetActive below read activeSelf before the flip. The
            // indicator ends up active exactly when the state just sent is true: an active child
            // sends false and is then hidden.
            MusicManager.Instance().SoundState(!cg.activeSelf);
            cg.SetActive(!cg.activeSelf);
        }
        else if(Go.name == "Music")
        {
            GameObject cg = Go.transform.GetChild(0).gameObject;
            MusicManager.Instance().MusicState(!cg.activeSelf);
            cg.SetActive(!cg.activeSelf);
        }
    }
}
