using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Sits on the root of every prefab and finds the objects below it by name.
/// </summary>
public class UIAnalysis : MonoBehaviour
{
    /// <summary>
    /// Maps the name of every object below the root to that object.
    /// </summary>
    public Dictionary<string, GameObject> PanelAnalysis()
    {
        Dictionary<string, GameObject> Members = new Dictionary<string, GameObject>();
        Analysis(transform, Members);
        return Members;
    }

    private void Analysis(Transform Parent, Dictionary<string, GameObject> Members)
    {
        for (int i = 0; i < Parent.childCount; i++)
        {
            GameObject Child = Parent.GetChild(i).gameObject;
            Members[Child.name] = Child;
            Analysis(Child.transform, Members);
        }
    }
}
