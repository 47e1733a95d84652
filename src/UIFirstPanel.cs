using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
/// <summary>
/// Panel that shows a single button, Img1, which swaps it for UISecondPanel.
/// </summary>
public class UIFirstPanel : UIBase
{
    //该界面物体
    private GameObject ThisPanel;
    //界面上的所有管理脚本
    private Dictionary<string, GameObject> Components;
    //构造
    public UIFirstPanel()
    {

    }
    /// <summary>
    /// 界面初始化
    /// </summary>
    /// <param name="TargetUI"></param>
    public override void InitPanel(string TargetUI)
    {
        //生成物体
        ThisPanel = GameObject.Instantiate(Resources.Load(TargetUI, typeof(GameObject))) as GameObject;
        // With false, the layout from the prefab is kept instead of being turned into world space
        // under the canvas.
        ThisPanel.transform.SetParent(UIManager.Canvas.transform, false);
        //管理物体
        Components = ThisPanel.GetComponent<UIAnalysis>().PanelAnalysis();
        //监听相应事件
        UIEventManager.Get(Components["Img1"]).OnClick = OnClick;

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
            // The panel is hidden before the next one is shown.
            UIManager.HideUI("UIFirstPanel");
            UIManager.ShowUI("UISecondPanel");
        }
    }
}
