/*
 * Plays an entrance effect every time its GameObject is enabled, chosen by Type. SCALE pops the
 * object in with a slight overshoot, and POSITION drops it from above with a small bounce. Both
 * effects fade a CanvasGroup from 0 to 1.
 */
using DG.Tweening;
using UnityEngine;
public class UIShowAnimation : MonoBehaviour {

    CanvasGroup CGroup;
    public enum AnimationType {
        NONE,
        SCALE,
        POSITION
    }
    public AnimationType Type = AnimationType.NONE;

    void Awake () {
        // A CanvasGroup is added if none exists, so both fades have a target.
        CGroup = GetComponent<CanvasGroup> ();
        if (CGroup == null) {
            CGroup = gameObject.AddComponent<CanvasGroup> ();
        }
    }

    void OnEnable () {
        if (Type == AnimationType.NONE) {
            return;
        } else if (Type == AnimationType.SCALE) {
            UIAnimationScale ();
        } else if (Type == AnimationType.POSITION) {
            UIAnimationPosition ();
        }
    }

    //拉进动画
    void UIAnimationScale () {
        CGroup.alpha = 0;
        CGroup.DOFade (1, 0.2f);
        transform.localScale = Vector3.zero;
        // Grows from zero to 1.15 over 0.2 seconds, then settles back to 1 over 0.15 seconds.
        transform.DOScale (new Vector3 (1.15f, 1.15f, 1.15f), 0.2f).OnComplete (() => {
            transform.DOScale (Vector3.one, 0.15f);
        });
    }

    //位置调整
    void UIAnimationPosition () {
        CGroup.alpha = 0;
        CGroup.DOFade (1, 0.3f);
        transform.localPosition = new Vector3 (0f, 400, 0);
        // Starts 400 units above the local origin, overshoots to -50 in 0.25 seconds, then returns
        // to 0 over 0.15 seconds.
        transform.DOLocalMoveY (-50, 0.25f).OnComplete (() => {
            transform.DOLocalMoveY (0, 0.15f);
        });
    }

}
