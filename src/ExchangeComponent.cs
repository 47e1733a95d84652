/*
 * Wraps a single button whose click asks PlayControll to reset its UI. The component is built from
 * UIPrefab/ExchangeComponent or bound to an existing object, and its ExButton child is wired
 * through UIEventManager. Apart from that it only toggles its GameObject's active state; refresh
 * and the update hooks do nothing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class ExchangeComponent : UIComponentBase {
    protected override void ComponentInfor () { }

    /// <summary>
    /// The handler is assigned with = rather than added, so a second init replaces whatever handler
    /// UIEventManager held for ExButton instead of stacking another one.
    /// </summary>
    public override void ComponentInit (Transform Parent, bool IsCreat = true, Transform CurrentComponent = null) {
        if (IsCreat) {
            CreatComponent (Parent);
        } else {
            GetComponent (Parent, CurrentComponent);
        }
        //初始化事件
        UIEventManager.Get (Memebers["ExButton"]).OnClick = OnClick;
    }

    protected override void CreatComponent (Transform Parent) {
        ThisComponent = Instantiate (Resources.Load ("UIPrefab/ExchangeComponent", typeof (GameObject))) as GameObject;
        ThisComponent.transform.SetParent (Parent, false); //创建组件,设置父面板,不改变原有坐标
        //变量初始化
        Memebers = ThisComponent.GetComponent<UIAnalysis> ().PanelAnalysis ();
    }

    protected override void GetComponent (Transform Parent, Transform CurrentComponent) {
        ThisComponent = CurrentComponent.gameObject;
        //变量初始化
        Memebers = ThisComponent.GetComponent<UIAnalysis> ().PanelAnalysis ();
    }
    //刷新组件
    public override void RefleshComponent (object[] Data) { }

    public override void Update () { }

    public override void FixedUpdate () { }

    //获取状态
    public override bool GetComponentState () { return true; }

    //显示组件
    public override void ShowComponent () {
        // ComponentState follows visibility here, but GetComponentState above returns true
        // whatever that field holds.
        ThisComponent.SetActive (true);
        ComponentState = true;
    }

    //隐藏组件
    public override void HideComponent () {
        ThisComponent.SetActive (false);
        ComponentState = false;
    }

    //销毁面板
    public override void DestroyComponent () {
        Destroy (ThisComponent);
        ComponentState = false;
    }

    public void OnClick (GameObject Go) {
        PlayControll.Instance().ReSetUI();
    }
}
