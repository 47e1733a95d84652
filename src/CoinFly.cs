using UnityEngine;
/// <summary>
/// Plays the coin flight of UIFlyCoinAnimation over the canvas.
/// </summary>
public class CoinFly
{
    private static CoinFly instance;
    private UIFlyCoinAnimation FlyAnimation;

    public static CoinFly Instance()
    {
        if (instance == null) instance = new CoinFly();
        return instance;
    }
    /// <summary>
    /// Coins fly from From to To; the flight's object is made the first time.
    /// </summary>
    public void Animation(Vector3 From, Vector3 To)
    {
        if (FlyAnimation == null)
        {
            GameObject Go = Object.Instantiate(Resources.Load("UIPrefab/CoinFly", typeof(GameObject))) as GameObject;
            Go.transform.SetParent(UIManager.Canvas.transform, false);
            FlyAnimation = Go.GetComponent<UIFlyCoinAnimation>();
        }
        FlyAnimation.StartPosition = From;
        FlyAnimation.EndPosition = To;
        FlyAnimation.gameObject.SetActive(true);
        FlyAnimation.CoinAnimation();
    }
}
