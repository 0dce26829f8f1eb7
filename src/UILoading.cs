/*
 * Sets the loading screen's Text label to a localized string when it is created.
 */
using UnityEngine;
using NBase;

public class UILoading : MonoBehaviour
{
    void Awake() 
    {
        NLabel label = (NLabel)NTool.GetChildComponent(gameObject, "Text");
        NTool.SetLabelStyle(label, Locale.TextData(26));
    }
}
