using UnityEngine;
using UnityEngine.EventSystems;
/// <summary>
/// Hands the pointer's clicks, enters and drags on its object to the panel that listens.
/// </summary>
public class UIEventManager : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IDragHandler
{
    public delegate void VoidDelegate(GameObject Go);
    public delegate void DragDelegate(GameObject Go, PointerEventData eventData);
    public VoidDelegate OnClick;
    public VoidDelegate OnEnter;
    public DragDelegate OnDrags;
    /// <summary>
    /// The object's own manager, added the first time it is asked for.
    /// </summary>
    public static UIEventManager Get(GameObject Go)
    {
        UIEventManager Manager = Go.GetComponent<UIEventManager>();
        if (Manager == null)
        {
            Manager = Go.AddComponent<UIEventManager>();
        }
        return Manager;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (OnClick != null) OnClick(gameObject);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (OnEnter != null) OnEnter(gameObject);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (OnDrags != null) OnDrags(gameObject, eventData);
    }
}
