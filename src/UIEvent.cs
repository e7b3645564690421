using UnityEngine;

/// <summary>
/// Joins a handler to the NGUI click of a button object.
/// </summary>
public static class UIEvent
{
    public static void AddClickEvent(GameObject go, UIEventListener.VoidDelegate handler)
    {
        UIEventListener.Get(go).onClick = handler;
    }
}
