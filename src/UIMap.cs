/*
 * Level-select map that pages through levels twenty at a time, using two content containers that
 * take turns on screen. InitPanel builds the panel and fills both containers with MapComponent
 * buttons. Each refresh jumps to the page that holds the first unpassed level. Arrows, drags and
 * Back drive page changes, and MoveSign blocks further moves while a slide tween runs. RefreshMap
 * relabels the incoming container and shows only the arrows that lead somewhere.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class UIMap : UIBase {
    private GameObject ThisPanel;
    private Dictionary<string, GameObject> Components; //组件子面板
    private Transform[] LevelContent;
    private UIComponentBase[] FMapComponent;
    private UIComponentBase[] SMapComponent;
    /// <summary>
    /// Buttons per page. The same number sets the level numbering and MAXPAGE.
    /// </summary>
    private const int MAPITEM = 20;
    private int MAXPAGE;
    private bool MoveSign; //关卡拖动标记,防止协成函数运行过程中继续执行拖动带来关卡混乱的问题
    private GameObject Left, Right;
    //当前页数
    private int CurrentPage = 1;

    public override void InitPanel (string TargetUI) {
        // The prefab path is built from the tag, so the panel's prefab must carry the class name
        // under UIPrefab.
        ThisPanel = Instantiate (Resources.Load (@"UIPrefab\" + TargetUI, typeof (GameObject))) as GameObject;
        ThisPanel.transform.SetParent (UIManager.Canvas.transform, false);
        Components = ThisPanel.GetComponent<UIAnalysis> ().PanelAnalysis ();
        // Index 1 holds the odd-page content and index 0 the even one, matching CurrentPage % 2.
        LevelContent = new Transform[2];
        LevelContent[1] = Components["LevelContentF"].transform;
        LevelContent[0] = Components["LevelContentS"].transform;
        Left = Components["Left"];
        Right = Components["Right"];
        UIEventManager.Get (Components["Left"]).OnClick = OnClick;
        UIEventManager.Get (Components["Right"]).OnClick = OnClick;
        UIEventManager.Get (Components["Back"]).OnClick = OnClick;
        UIEventManager.Get (Components["MapContent"]).OnDrags = OnDrag;
        //初始化地图
        InitMap (MAPITEM);
    }

    /// <summary>
    /// Runs on every ShowUI, so coming back to the map centers it on the player's progress rather
    /// than on the last page viewed.
    /// </summary>
    public override void RefleshPanel () {
        MusicManager.Instance().PlayBgMusic("BGStart");
        //修正关卡数据
        FixMap ();
    }

    //这些方法空置
    public override void Update () { }

    public override void FixedUpdate () { }

    public override void Show () {
        ThisPanel.SetActive (true);
    }

    public override void Hide () {
        ThisPanel.SetActive (false);
    }

    public override void Destroy () {
        Destroy (ThisPanel);
    }
    //点击监听
    public void OnClick (GameObject Go) {
        // These names must match the objects wired in InitPanel. Back works even during a slide,
        // but the arrows are ignored until MoveSign clears.
        if (Go.name == "Left" && !MoveSign) {
            //向左移动
            MoveLeft ();
        } else if (Go.name == "Right" && !MoveSign) {
            //向右移动
            MoveRight ();
        } else if (Go.name == "Back") {
            UIManager.HideUI ("UIMap");
            UIManager.ShowUI ("UIStart");
        }
    }

    //拖动监听
    public void OnDrag (GameObject Go, PointerEventData eventData) {
        if (MoveSign) {
            return;
        }
        // Only a single-event delta beyond 20 units starts a move, so slow drags do nothing. A
        // leftward drag (negative x) goes to the next page.
        if (eventData.delta.x < -20) {
            //向左移动
            MoveLeft ();
        } else if (eventData.delta.x > 20) {
            //向右移动
            MoveRight ();
        }
    }

    /// <summary>
    /// Despite its name, this goes to the next page: the old container slides out to x -500 while
    /// the new one enters from 500. RefreshMap runs first, so the incoming buttons already show the
    /// new levels. When CurrentPage becomes 3, index is 1, so LevelContent[1] enters and
    /// LevelContent[0] leaves.
    /// </summary>
    public void MoveLeft () {
        if (CurrentPage == MAXPAGE) {
            return;
        }
        CurrentPage += 1;
        MoveSign = true;
        RefreshMap ();
        //页面移动
        int index = CurrentPage % 2;
        LevelContent[index == 1 ? 0 : 1].DOLocalMoveX(-500, 0.6f);
        LevelContent[index].localPosition = new Vector3 (500, 0, 0);
        LevelContent[index].DOLocalMoveX (0, 0.6f).OnComplete (() => {
            MoveSign = false;
        });
    }

    /// <summary>
    /// Mirror of MoveLeft, moving toward page 1: the outgoing container exits to 500 and the
    /// incoming one enters from -500.
    /// </summary>
    public void MoveRight () {
        if (CurrentPage == 1) {
            return;
        }
        CurrentPage--;
        MoveSign = true;
        RefreshMap ();
        //页面移动
        int index = CurrentPage % 2;
        LevelContent[index == 1 ? 0 : 1].DOLocalMoveX(500, 0.6f);
        LevelContent[index].localPosition = new Vector3 (-500, 0, 0);
        LevelContent[index].DOLocalMoveX (0, 0.6f).OnComplete (() => {
            MoveSign = false;
        });
    }

    //载入对应页面
    private void RefreshMap () {
        // Page parity picks the button set. Odd pages use FMapComponent, which sits in
        // LevelContent[1], and even pages use SMapComponent. Page 2 labels its buttons 21 through
        // 40.
        UIComponentBase[] Current = ((CurrentPage % 2) == 0) ? SMapComponent : FMapComponent;
        for (var i = 0; i < MAPITEM; i++)
        {
            Current[i].RefleshComponent(new object[]{(CurrentPage-1) * MAPITEM + i + 1});
        }
        // Right goes back and Left goes forward, so page 1 hides Right and the last page hides
        // Left. With a single page, both arrows are hidden.
        Left.SetActive(true);
        Right.SetActive(true);
        //最左页
        if (CurrentPage == 1)
        {
            Right.SetActive(false);
        }
        //最右页
        if (CurrentPage == MAXPAGE)
        {
            Left.SetActive(false);
        }
    }

    //状态预设
    public void InitMap (int ItemNum) {
        // Both arrays get ItemNum slots, but RefreshMap indexes up to MAPITEM, so InitPanel passes
        // MAPITEM. LevelContent must already be filled before this runs.
        FMapComponent = new UIComponentBase[ItemNum];
        SMapComponent = new UIComponentBase[ItemNum];
        // Rounded up, so a last page that is not full still shows its levels.
        MAXPAGE = (WordConfigManager.Instance().levelInfor.Length + MAPITEM - 1) / MAPITEM;
        for (var i = 0; i < ItemNum; i++)
        {
            // Every button is created right away under its container: twenty per container and
            // forty in all.
            FMapComponent[i] = new MapComponent();
            FMapComponent[i].ComponentInit(LevelContent[1]);
            SMapComponent[i] = new MapComponent();
            SMapComponent[i].ComponentInit(LevelContent[0]);
        }
    }

    //载入地图
    private void LoadMap (int Index, int ItemNum) {
        // Creates one pair of buttons per call, 0.04 seconds apart, and recurses through
        // DelayedCall until Index reaches ItemNum.
        if (ItemNum > Index) {
            FMapComponent[Index] = new MapComponent ();
            FMapComponent[Index].ComponentInit (LevelContent[1]);
            SMapComponent[Index] = new MapComponent ();
            SMapComponent[Index].ComponentInit (LevelContent[0]);

            DOVirtual.DelayedCall (0.04f, () => {
                LoadMap (Index + 1, ItemNum);
            });
        }
    }
    //调整地图,明确当前页面
    private void FixMap()
    {
        // Page of the first unpassed level. With PassedLevel 45, 45/20 + 1 = 3, the page for
        // levels 41 to 60. With PassedLevel 40 the result is also 3, which starts at level 41. The
        // next line clamps the page to MAXPAGE once every level is passed.
        CurrentPage = PlayerPrefsManager.Instance().PassedLevel / MAPITEM + 1 ; //获取第一个未通关的关卡作为参考方面
        CurrentPage = CurrentPage > MAXPAGE ? MAXPAGE : CurrentPage; //关卡判定
        //页面调整
        int index = CurrentPage % 2;
        // Positions are set directly here rather than tweened. The off-page container is parked at
        // x 500.
        LevelContent[index == 1 ? 0 : 1].localPosition = new Vector3(500,0,0);
        LevelContent[index].localPosition = new Vector3(0,0,0);
        //刷新页面
        RefreshMap();
    }
}
