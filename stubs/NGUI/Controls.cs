// Part of the stand-in for the NGUI UI plugin: input field, buttons, root, stretch and UICamera's event
// helpers. No input is read and nothing is drawn; they keep the state the scripts use.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
}

public class UIButton : MonoBehaviour
{
}

public class UIButtonScale : MonoBehaviour
{
}

public class UIRoot : MonoBehaviour
{
    /// <summary>
    /// Screen pixels per UI unit; with no screen the UI is laid out 1:1.
    /// </summary>
    public float pixelSizeAdjustment
    {
        get { return 1f; }
    }
}

public class UIStretch : MonoBehaviour
{
    public Vector2 relativeSize;
}

public class UICamera : MonoBehaviour
{
    public static Vector2 lastTouchPosition;
    public static Camera currentCamera;

    /// <summary>
    /// Sends an event to every script on the object; objects without a receiver ignore it.
    /// </summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null)
        {
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
        }
    }
}

public static class NGUITools
{
    /// <summary>
    /// The component of type T on the object itself or on its nearest parent that has one; null if none.
    /// </summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null)
            {
                return comp;
            }
        }
        return null;
    }
}
