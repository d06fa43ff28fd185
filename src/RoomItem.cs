/*
 * Wraps one room item object and finds its named children ("Display", "Enable", "Disable", "Show")
 * once, lazily. Each public accessor calls Start first, so callers can use an item before Unity
 * has run its own Start. Every initialised item is also registered in the static allItem table
 * under its transform name, so other code can look items up by name.
 */
using System;
using System.Collections;
using UnityEngine;

public class RoomItem : MonoBehaviour
{
    private GameObject mDetail;
    private GameObject mEnable;
    private GameObject mDisable;
    private GameObject mShow;
    private Transform mTrans;
    private bool mInit;

    /// <summary>
    /// Maps transform name to RoomItem. Only the first item with a given name is stored; later
    /// items with the same name are not added.
    /// </summary>
    public static Hashtable allItem = new Hashtable();

    /// <summary>
    /// Stays -1 until a caller assigns ItemID.
    /// </summary>
    private int mItemID = -1;

    private static string GO_DetailName = "Display";
    private static string GO_EnableName = "Enable";
    private static string GO_DisableName = "Disable";
    private static string GO_ShowName = "Show";

    /// <summary>
    /// Runs once, guarded by mInit. Unity calls it, and so does each accessor below. Children with
    /// other names are ignored, and a missing child leaves its field null.
    /// </summary>
    private void Start()
    {
        if (!mInit)
        {
            mTrans = transform;
            for (int i = 0; i < mTrans.childCount; i++)
            {
                Transform child = mTrans.GetChild(i);
                if (child.name.CompareTo(GO_DetailName) == 0)
                {
                    mDetail = child.gameObject;
                    // The detail template is kept hidden in the room; RoomItemInfo clones it and
                    // activates the clone.
                    mDetail.SetActive(false);
                }
                else if (child.name.CompareTo(GO_EnableName) == 0)
                {
                    mEnable = child.gameObject;
                }
                else if (child.name.CompareTo(GO_DisableName) == 0)
                {
                    mDisable = child.gameObject;
                }
                else if (child.name.CompareTo(GO_ShowName) == 0)
                {
                    mShow = child.gameObject;
                }
            }
            if (!allItem.ContainsKey(mTrans.name))
            {
                allItem.Add(mTrans.name, this);
            }
            mInit = true;
        }
    }

    public GameObject GetItemEnable()
    {
        Start();
        return mEnable;
    }
    public GameObject GetItemDetail()
    {
        Start();
        return mDetail;
    }
    public GameObject GetItemLotteryShow()
    {
        Start();
        return mShow;
    }

    /// <summary>
    /// Shows "Enable" when b is true and "Disable" when b is false, and always hides "Show". A
    /// missing child only logs a warning, so the other children are still updated.
    /// </summary>
    public void SetEnable(bool b)
    {
        Start();
        if (mEnable == null)
        {
            Debug.LogWarning("RoomItem : mEnable==null, name=" + mTrans.name);
        }
        else
        {
            mEnable.SetActive(b);
        }
        if (mDisable == null)
        {
            Debug.LogWarning("RoomItem : mDisable==null, name=" + mTrans.name);
        }
        else
        {
            mDisable.SetActive(!b);
        }
        if (mShow == null)
        {
            Debug.LogWarning("RoomItem : mShow==null, name=" + mTrans.name);
        }
        else
        {
            mShow.SetActive(false);
        }
    }

    public void Init()
    {
        Start();
    }

    public int ItemID
    {
        get
        {
            return mItemID;
        }
        set
        {
            mItemID = value;
        }
    }
}
