/*
 * Keeps a static registry of full-screen panels keyed by class name. Each panel is created by
 * reflection on its first ShowUI and reused after that. UIs holds the instances and UIState
 * records whether each one is visible; Update forwards the frame only to visible panels. Hiding or
 * destroying a panel refreshes every panel still visible, and this persistent object opens UIStart
 * at startup.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {
    public GameObject Target2DCanvas;
    public static GameObject Canvas;
    static Dictionary<string, UIBase> UIs = new Dictionary<string, UIBase> ();
    static Dictionary<string, bool> UIState = new Dictionary<string, bool> ();

    void Awake () {
        // Canvas is static so that panels created later can parent to it. It is set in Awake,
        // which runs before Start's first ShowUI.
        Canvas = Target2DCanvas;
        DontDestroyOnLoad (this.gameObject);
    }

    // Use this for initialization
    void Start () {
        ShowUI ("UIStart");
    }

    // Update is called once per frame
    void Update () {
        // Steps the enumerator by count. Every registered panel has a UIState entry, because
        // ShowUI writes one each time it runs.
        var UIEnumerator = UIs.GetEnumerator ();
        for (var i = 0; i < UIs.Count; i++) {
            if (UIEnumerator.MoveNext ()) {
                if (UIState[UIEnumerator.Current.Key]) {
                    UIEnumerator.Current.Value.Update ();
                }
            }
        }
    }

    void FixedUpdate () {

    }

    /// <summary>
    /// UITag must be the exact name of a UIBase subclass in this assembly. For an unknown name
    /// CreateInstance returns null and InitPanel throws. A new panel is initialized, refreshed and
    /// then registered; an existing one is shown and then refreshed.
    /// </summary>
    public static void ShowUI (string UITag) {
        if (UIs.ContainsKey (UITag)) {
            UIs[UITag].Show ();
            UIs[UITag].RefleshPanel ();
        } else {
            var asm = Assembly.GetExecutingAssembly ();
            UIBase ui = (UIBase) asm.CreateInstance (UITag);
            ui.InitPanel (UITag);
            ui.RefleshPanel ();
            UIs.Add (UITag, ui);
        }
        UIState[UITag] = true;
    }

    //隐藏面板
    public static void HideUI (string UITag) {
        if (UIs.ContainsKey (UITag)) {
            UIs[UITag].Hide ();
            UIState[UITag] = false;
            foreach (var ui in UIs) {
                if (UIState[ui.Key]) {
                    ui.Value.RefleshPanel ();
                }
            }
        }
    }

    /// <summary>
    /// Unlike HideUI, this refreshes no panel, because every panel ends up hidden.
    /// </summary>
    public static void HideAll () {
        foreach (var ui in UIs) {
            ui.Value.Hide ();
            UIState[ui.Key] = false;
        }
    }

    //销毁面板
    public static void DestroyUI (string UITag) {
        if (UIs.ContainsKey (UITag)) {
            UIs[UITag].Destroy ();
            UIs.Remove (UITag);
            UIState.Remove (UITag);
            foreach (var ui in UIs) {
                if (UIState[ui.Key]) {
                    ui.Value.RefleshPanel ();
                }
            }
        }
    }
}
