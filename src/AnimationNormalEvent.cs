/*
 * Collects the object's direct children when it starts and sorts them by name, so animation events
 * can switch a child on or off by its position in that sorted order instead of its hierarchy
 * order.
 */
using UnityEngine;

public class AnimationNormalEvent : MonoBehaviour
{
    private GameObject[] child;

    void Start()
    {
        int num = transform.childCount;
        int j = 0;
        child = new GameObject[num];
        foreach (Transform t in this.transform)
        {
            child[j++] = t.gameObject;
        }
        
        // Pairwise swap sort using culture-sensitive string CompareTo; for example, children named
        // "b", "a", "c" end up as "a", "b", "c", so index 0 is the alphabetically first child.
        for (int i = 0; i < num; i++)
        {
            for (int k = i + 1; k < num; k++)
            {
                if (child[i].name.CompareTo(child[k].name) > 0)
                {
                    GameObject g = child[i];
                    child[i] = child[k];
                    child[k] = g;
                }
            }
        }
    }

    /// <summary>
    /// The index refers to the sorted array filled in Start, and an index outside the child count
    /// throws.
    /// </summary>
    void EnableChild(int i)
    {
        if (!child[i].activeSelf)
        {
            child[i].SetActive(true);
        }
    }

    void DisableChild(int i)
    {
        if (child[i].activeSelf)
        {
            child[i].SetActive(false);
        }
    }
}
