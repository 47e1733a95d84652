/*
 * Shows the player's coin total in a text child and stores the world position of its CoinBG child
 * in MidDataManager under "CoinEndPosition". The component either instantiates its prefab under a
 * parent or adopts an existing object, then reads its named children from the UIAnalysis result.
 * After ComponentInit, RefleshComponent either counts the label up with a tween or resets it to
 * the saved total.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class CoinComponent : UIComponentBase {
    Text CoinText;
    Transform CoinBg;

    protected override void ComponentInfor () { }

    /// <summary>
    /// IsCreat chooses between instantiating the prefab under Parent and adopting CurrentComponent.
    /// Both paths must fill Memebers before the lookups below, which expect children named CoinText
    /// and CoinBG.
    /// </summary>
    public override void ComponentInit (Transform Parent, bool IsCreat = true, Transform CurrentComponent = null) {
        if (IsCreat) {
            CreatComponent (Parent);
        } else {
            GetComponent (Parent, CurrentComponent);
        }

        //变量初始化
        CoinText = Memebers["CoinText"].GetComponent<Text> ();
        // Vector3 is a struct, so the position stored below is a snapshot taken at init; later
        // moves of CoinBg do not update CoinEndPosition.
        CoinBg = Memebers["CoinBG"].transform;
        CoinText.text = PlayerPrefsManager.Instance().PlayerCoin.ToString(); //赋值
        //记录下当前金额的位置
        MidDataManager.Instance().AddData("CoinEndPosition",CoinBg.position);
    }

    protected override void CreatComponent (Transform Parent) {
        ThisComponent = Instantiate (Resources.Load ("UIPrefab/CoinComponent", typeof (GameObject))) as GameObject;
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
    public override void RefleshComponent (object[] Data) {
        // Data is read by position as [IsAddCoin, target, start]. Missing entries default to false
        // and 0, so an empty array shows the saved total. An entry of another type, such as a
        // long, throws on its cast.
        bool IsAddCoin = Data.Length > 0 ? (bool) Data[0] : false;
        int CoinNum = Data.Length > 1 ? (int) Data[1] : 0;
        int Origina = Data.Length > 2 ? (int) Data[2] : 0;
        // Counts from Origina to CoinNum over 0.75 seconds and truncates each float value. Going
        // from 100 to 150 shows 100, 101 and so on, and ends on 150.
        if (IsAddCoin) {
            //设置金额
            DOVirtual.Float (Origina, CoinNum, 0.75f, x => {
                CoinText.text = ((int) x).ToString ();
            });
        } else {
            CoinText.text = PlayerPrefsManager.Instance().PlayerCoin.ToString(); //赋值
        }
    }

    public override void Update () {

    }

    public override void FixedUpdate () {

    }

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
