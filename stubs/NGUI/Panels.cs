// Part of the stand-in for the NGUI UI plugin: panels and layout (UIPanel, UIDraggablePanel, SpringPanel,
// UICenterOnChild, UIGrid). They move transforms and clip ranges; nothing is drawn and no drag input is read.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    private Vector4 mClipRange;

    /// <summary>
    /// Clip area: x, y = its centre in the panel's local space, z, w = its size.
    /// </summary>
    public Vector4 clipRange
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }

    public Transform cachedTransform
    {
        get { return transform; }
    }
}

/// <summary>
/// A scrollable panel: scale says along which axes it moves (0 = fixed). It is moved by SpringPanel.
/// </summary>
public class UIDraggablePanel : MonoBehaviour
{
    public Vector3 scale = new Vector3(1f, 0f, 0f);

    public UIPanel panel
    {
        get { return GetComponent<UIPanel>(); }
    }
}

/// <summary>
/// Moves a panel's localPosition to a target over frames (each frame closes part of the gap, more with a
/// higher strength) while shifting its clip range back by the same amount, so the clip area stays put and
/// the content scrolls. On arrival it disables itself and calls onFinished.
/// </summary>
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public OnFinished onFinished;

    private Vector3 mTarget;
    private float mStrength;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null)
        {
            sp = go.AddComponent<SpringPanel>();
        }
        sp.mTarget = pos;
        sp.mStrength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        Transform t = transform;
        Vector3 before = t.localPosition;
        Vector3 after = mTarget;
        Vector3 d = mTarget - before;
        bool arrived = d.magnitude < 0.01f || mStrength <= 0f;
        if (!arrived)
        {
            float k = 1f - (float)System.Math.Exp(-mStrength * Time.deltaTime);
            after = before + d * k;
        }
        t.localPosition = after;

        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            Vector4 cr = panel.clipRange;
            cr.x -= after.x - before.x;
            cr.y -= after.y - before.y;
            panel.clipRange = cr;
        }

        if (arrived)
        {
            OnFinished callback = onFinished;
            enabled = false;
            if (callback != null)
            {
                callback();
            }
        }
    }
}

/// <summary>
/// Keeps the child nearest the centre of the drag panel's clip area centred. DragPanel, onDragFinishedExtern
/// and UpdateCenteredObject are this project's own additions to the plugin.
/// </summary>
public class UICenterOnChild : MonoBehaviour
{
    public float springStrength = 8f;
    public SpringPanel.OnFinished onFinished;
    /// <summary>
    /// Called when the user ends a drag of the panel; no drag input reaches the stand-in, so nothing calls it.
    /// </summary>
    public SpringPanel.OnFinished onDragFinishedExtern;
    /// <summary>
    /// The panel to centre; when unset it is looked up on this object and its parents.
    /// </summary>
    public UIDraggablePanel DragPanel;

    private GameObject mCenteredObject;

    public GameObject centeredObject
    {
        get { return mCenteredObject; }
    }

    void OnEnable()
    {
        Recenter();
    }

    /// <summary>
    /// Picks the active child nearest the clip centre, springs the panel so that child sits at the centre and,
    /// when the spring ends, reports it through UpdateCenteredObject.
    /// </summary>
    public void Recenter()
    {
        if (DragPanel == null)
        {
            DragPanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
            if (DragPanel == null)
            {
                return;
            }
        }
        Vector3 centre = ClipCentre();
        mCenteredObject = FindNearest(centre);
        if (mCenteredObject == null)
        {
            return;
        }

        Transform t = DragPanel.panel.cachedTransform;
        Vector3 delta = t.InverseTransformPoint(mCenteredObject.transform.position) - t.InverseTransformPoint(centre);
        if (DragPanel.scale.x == 0f)
        {
            delta.x = 0f;
        }
        if (DragPanel.scale.y == 0f)
        {
            delta.y = 0f;
        }
        if (DragPanel.scale.z == 0f)
        {
            delta.z = 0f;
        }
        SpringPanel.Begin(DragPanel.gameObject, t.localPosition - delta, springStrength).onFinished = UpdateCenteredObject;
    }

    /// <summary>
    /// Takes the active child now nearest the clip centre as the centred one and calls onFinished.
    /// </summary>
    public void UpdateCenteredObject()
    {
        if (DragPanel != null)
        {
            mCenteredObject = FindNearest(ClipCentre());
        }
        if (onFinished != null)
        {
            onFinished();
        }
    }

    /// <summary>
    /// The centre of the panel's clip area in world space.
    /// </summary>
    private Vector3 ClipCentre()
    {
        UIPanel panel = DragPanel.panel;
        Transform t = panel.cachedTransform;
        Vector4 range = panel.clipRange;
        Vector3 centre = t.localPosition;
        centre.x += range.x;
        centre.y += range.y;
        return t.parent != null ? t.parent.TransformPoint(centre) : centre;
    }

    private GameObject FindNearest(Vector3 worldPos)
    {
        GameObject nearest = null;
        float best = float.MaxValue;
        Transform trans = transform;
        for (int i = 0; i < trans.childCount; ++i)
        {
            Transform child = trans.GetChild(i);
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            float d = (child.position - worldPos).magnitude;
            if (d < best)
            {
                best = d;
                nearest = child.gameObject;
            }
        }
        return nearest;
    }
}

/// <summary>
/// Lays out its active children in hierarchy order in a row (x = i * cellWidth). Setting repositionNow
/// does it in the next Update.
/// </summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public bool repositionNow;

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    public void Reposition()
    {
        Transform trans = transform;
        int index = 0;
        for (int i = 0; i < trans.childCount; ++i)
        {
            Transform child = trans.GetChild(i);
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            Vector3 pos = child.localPosition;
            pos.x = cellWidth * index;
            pos.y = 0f;
            child.localPosition = pos;
            ++index;
        }
    }
}
