/*
 * Displays the current level as "Level N" in a text child named LevelText. The number is read from
 * MidDataManager's "Level" entry on every RefleshComponent, and the Data argument is ignored. The
 * entry must therefore be set before the refresh, as MapComponent's click does before showing
 * UIPlay. Creation, binding and show/hide work as in the sibling components.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class LevelComponent : UIComponentBase {

    private Text LevelText;

    protected override void ComponentInfor () { }

    public override void ComponentInit (Transform Parent, bool IsCreat = true, Transform CurrentComponent = null) {
        if (IsCreat) {
            CreatComponent (Parent);
        } else {
            GetComponent (Parent, CurrentComponent);
        }
        LevelText = Memebers["LevelText"].GetComponent<Text>();
    }

    protected override void CreatComponent (Transform Parent) {
        ThisComponent = Instantiate(Resources.Load("UIPrefab/LevelComponent", typeof(GameObject))) as GameObject;
        ThisComponent.transform.SetParent(Parent,false);
        Memebers = ThisComponent.GetComponent<UIAnalysis>().PanelAnalysis();
    }

    protected override void GetComponent (Transform Parent, Transform CurrentComponent) {
        ThisComponent = CurrentComponent.gameObject;
        Memebers = ThisComponent.GetComponent<UIAnalysis>().PanelAnalysis();
    }

    public override void RefleshComponent (object[] Data) {
        // The stored object is unboxed to int, so the "Level" entry must have been added as an
        // int. For a value of 7 the label reads "Level 7".
        LevelText.text = "Level "+(int) MidDataManager.Instance().GetData("Level");
    }

    public override void Update () { }

    public override void FixedUpdate () { }

    //获取状态
    public override bool GetComponentState () { return true; }

    //显示组件
    public override void ShowComponent () {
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

    public void OnClick (GameObject Go) {}
}
