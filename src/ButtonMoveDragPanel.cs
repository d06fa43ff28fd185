/*
 * A button that moves a UICenterOnChild-driven draggable panel to the next or previous active
 * child. Start copies the drag panel and spring strength from the center script and collects its
 * children sorted by name. OnClick recenters first so the current centered child is known, then
 * searches the sorted list for the nearest active neighbour in the chosen direction. It springs
 * the panel by the offset between that child and the clip center, and hands the finish callback
 * back to the center script.
 */
using UnityEngine;
using System.Collections.Generic;
using StateGame;

public class ButtonMoveDragPanel :MonoBehaviour
{
    /// <summary>
    /// Must be assigned in the inspector; Start and OnClick read its panel, spring strength,
    /// children and centered object.
    /// </summary>
    public UICenterOnChild DragCenterScript;
    /// <summary>
    /// True steps toward higher indices in the name-sorted child list, false toward lower ones.
    /// </summary>
    public bool MoveToNext;
    
	void Start ()
    {
	    if(DragCenterScript == null)
        {
            Debug.LogError("ButtonMoveDragPanel : DragCenterScript is null.");
        }

        // Cached once, so changing the center script's panel or strength after Start has no effect
        // here.
        mDragPanel = DragCenterScript.DragPanel;
        springStrength = DragCenterScript.springStrength;

        for(int i=0; i<DragCenterScript.transform.childCount; ++i)
        {
            mDragGO.Add(DragCenterScript.transform.GetChild(i).gameObject);
        }

        // Ordinal position in this list defines "next"; string.Compare orders names as text, so
        // "Item10" comes before "Item2".
        mDragGO.Sort(SortByName);
	}
	
    /// <summary>
    /// Children of the center script's transform, filled once in Start and sorted by name.
    /// </summary>
    List<GameObject> mDragGO = new List<GameObject>();
    UIDraggablePanel mDragPanel = null;
    float springStrength;

	void OnClick () 
    {
        // Recentering first makes centeredObject match the child currently nearest the center
        // before the neighbour is chosen.
        DragCenterScript.Recenter();

        //the next or previous that you want to go
        GameObject go = null;
        // IndexOf gives -1 when the centered object is not in the list; the forward scan then
        // starts at 0 and the backward scan does not run.
        int index = mDragGO.IndexOf(DragCenterScript.centeredObject);

        if(this.MoveToNext)
        {
            for (int i = index + 1; i < mDragGO.Count; ++i )
            {
                if(mDragGO[i].activeSelf)
                {
                    go = mDragGO[i];
                    break;
                }
            }
        }
        else
        {
            for (int i = index - 1; i >= 0; --i )
            {
                if(mDragGO[i].activeSelf)
                {
                    go = mDragGO[i];
                    break;
                }
            }
        }

        // When no active neighbour exists (already at an end, or all skipped), nothing moves.
        if (go != null)
        {
            Vector4 range = mDragPanel.panel.clipRange;
            Transform t = mDragPanel.panel.cachedTransform;

            // Figure out the difference between the chosen child and the panel's center in local coordinates
            Vector3 pickedPos = t.localPosition;
            // The clip center is the panel's local position offset by the clip range's x and y,
            // expressed in the parent's space.
            pickedPos.x += range.x;
            pickedPos.y += range.y;

            // Transform this position to world coordinates
            pickedPos = t.parent.TransformPoint(pickedPos);

            // Both points are brought into the panel's local space so their difference is the
            // distance the panel must move.
            Vector3 localPos = t.InverseTransformPoint(go.transform.position);
            Vector3 localCenter = t.InverseTransformPoint(pickedPos);
            Vector3 delta = localPos - localCenter;

            // Ignore the axes the panel doesn't move along
            if (mDragPanel.scale.x == 0f) delta.x = 0f;
            if (mDragPanel.scale.y == 0f) delta.y = 0f;
            if (mDragPanel.scale.z == 0f) delta.z = 0f;

            // Spring the panel to this calculated position
            SpringPanel.Begin(mDragPanel.gameObject,
                t.localPosition - delta, springStrength).onFinished = DragCenterScript.UpdateCenteredObject;
        }
	}

    /// <summary>
    /// Comparison delegate for List.Sort that orders GameObjects by name.
    /// </summary>
    public static int SortByName (GameObject a, GameObject b)
    {
        return string.Compare(a.name, b.name);
    }
}
