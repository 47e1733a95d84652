/*
 * Plays a staggered coin flight: each serialized coin is reset to StartPosition, then shown and
 * moved to EndPosition one after another.
 */
using DG.Tweening;
using UnityEngine;
public class UIFlyCoinAnimation : MonoBehaviour {
    [SerializeField] Transform[] Coins;

    [HideInInspector] public Vector3 StartPosition = Vector3.zero;

    [HideInInspector, SerializeField] public Vector3 EndPosition = Vector3.zero;

    public void CoinAnimation () {
        for (var i = 0; i < Coins.Length; i++) {
            // index copies i so that each closure refers to its own coin. Coin i starts after
            // i*0.15 seconds and flies for 0.25 seconds, so with four coins the last one lands at
            // 0.7 seconds and hides the whole object.
            var index = i;
            Coins[i].position = StartPosition;
            Coins[i].gameObject.SetActive (false);
            DOVirtual.DelayedCall (i * 0.15f, () => {
                Coins[index].gameObject.SetActive (true);
                Coins[index].DOMove (EndPosition, 0.25f).OnComplete (() => {
                    if (index == Coins.Length - 1) {
                        this.gameObject.SetActive (false);
                    }
                    Coins[index].gameObject.SetActive (false);
                });
            });
        }
    }

    /// <summary>
    /// Kills the coins' move tweens whenever the object is turned off, including when the last
    /// coin's own callback turns it off.
    /// </summary>
    void OnDisable () {
        for (var i = 0; i < Coins.Length; i++) {
            Coins[i].DOKill ();
        }
    }
}
