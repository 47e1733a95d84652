/*
 * One level button on the map page: it shows a level number and a star chosen from the player's
 * progress, and a click starts that level if it is unlocked. UIMap creates twenty of these per
 * container and calls RefleshComponent with the level number. That call stores the number in
 * LevelIndex, updates the label and picks the star again. OnClick and SetStar both read
 * LevelIndex, so they depend on the most recent refresh.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class MapComponent : UIComponentBase {
    //地图变量
    private int LevelIndex; //当前关卡
    private Text LevelText;
    private Image StarImage; //星星数量

    protected override void ComponentInfor () { }

    public override void ComponentInit (Transform Parent, bool IsCreat = true, Transform CurrentComponent = null) {
        if (IsCreat) {
            CreatComponent (Parent);
        } else {
            GetComponent (Parent, CurrentComponent);
        }
        LevelText = Memebers["LevelText"].GetComponent<Text> ();
        StarImage = Memebers["StarImage"].GetComponent<Image> ();
        // This uses Button.onClick.AddListener rather than UIEventManager, so OnClick takes no
        // argument. Listeners pile up if ComponentInit runs twice on the same object.
        Memebers["LevelButton"].GetComponent<Button> ().onClick.AddListener (OnClick);
    }

    protected override void CreatComponent (Transform Parent) {
        ThisComponent = Instantiate (Resources.Load ("UIPrefab/MapComponent", typeof (GameObject))) as GameObject;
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
        // Data[0] must exist and hold a boxed int. An empty array throws on the index, and any
        // other type throws on the cast.
        LevelIndex = (int) Data[0]; //取出地图编号信息
        LevelText.text = LevelIndex.ToString();
        SetStar ();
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

    /// <summary>
    /// Levels above PlayerPrefsManager's CurrentLevel are locked, and a click on them does nothing.
    /// Otherwise every panel is hidden and the level is stored under "Level" before ShowUI, so
    /// UIPlay's refresh can read it. The click sound plays last.
    /// </summary>
    public void OnClick () {
        if (LevelIndex <= PlayerPrefsManager.Instance().CurrentLevel)
        {
            //销毁当前UI
            UIManager.HideAll ();
            //设置关卡序号
            MidDataManager.Instance().AddData("Level",LevelIndex);
            //显示对应界面
            UIManager.ShowUI ("UIPlay");
            //播放音效
            MusicManager.Instance().PlayShotMusic("OneShotClick");
        }
    }

    /// <summary>
    /// The checks run in order. With PassedLevel 4 and CurrentLevel 5, levels 1 to 4 get a plain
    /// star, level 5 gets a star with the StarShine material, and 6 onward get the gray star. The
    /// material is cleared first because UIMap reuses these buttons across pages, and a button
    /// would otherwise keep the shine.
    /// </summary>
    void SetStar () {
        //默认材料
        StarImage.material = null;
        if (LevelIndex <= PlayerPrefsManager.Instance().PassedLevel) {
            StarImage.sprite = Resources.Load<Sprite> ("Atlas/SpriteStar");
        } else if (LevelIndex == PlayerPrefsManager.Instance().CurrentLevel) {
            StarImage.sprite = Resources.Load<Sprite> ("Atlas/SpriteStar");
            StarImage.material = Resources.Load<Material>("Shader/StarShine");
        } else {
            StarImage.sprite = Resources.Load<Sprite> ("Atlas/SpriteStarGray");
        }
    }
}
