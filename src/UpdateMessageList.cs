/*
 * Keeps messages in static storage so other code can add, read or remove them without a reference
 * to the panel. Each change only sets bChange, and the next Update rebuilds the whole grid. A
 * rebuild destroys every row, adds stored messages from newest to oldest, then appends the active
 * notices from DataManager. It also recomputes the global new-message flag from the stored
 * messages only.
 */
using UnityEngine;

public class UpdateMessageList : MonoBehaviour
{
	private static string DragItemPrefab = "MessageDragItem";
	
	/// <summary>
	/// datalist and bChange are static and shared by every instance; bChange starting true makes
	/// the first Update build the grid.
	/// </summary>
	private static BetterList<MessageData>	datalist = new BetterList<MessageData>();
	private static bool				bChange = true;
	private static UpdateMessageList		mInstance;
	
	private Transform		mDragGrid;
	private UIGrid			mDragGridScript;
	
	private int 			mIndex;
	
	
	void Awake()
	{
		mInstance = this;
		mDragGrid = transform.GetChild(0);
		mDragGridScript = mDragGrid.GetComponent<UIGrid>();
		mIndex = 0;
		bChange = true;
	}
	
	// Update is called once per frame
	void Update()
	{
		if (bChange)
		{
			// DestroyImmediate removes the child at once, so childCount drops and the loop ends.
			// Deferred Destroy would leave the child in place and the loop would never finish.
			while (mDragGrid.childCount > 0)
				DestroyImmediate(mDragGrid.GetChild(0).gameObject);
			mIndex = 0;
			GameRunTimeEnv.Instance.MessageHasNewMessage = false;
			// Walking backwards lists the last-added message first. ReadMessage and
			// RemoveMessagePrize re-append a message, so that message moves to the top.
			for (int i = datalist.size - 1; i >= 0; --i)
			{
				MessageData	md = datalist[i];
				addItem(md);
				if (md.isNew)
				{
					GameRunTimeEnv.Instance.MessageHasNewMessage = true;
				}
			}
			MessageData[]	notice = DataManager.Instance.NoticeMessage;
			for (int i = 0; i < notice.Length; ++i)
			{
				if (notice[i].isActive)
				{
					addItem(notice[i]);
				}
			}
			
			
			mDragGridScript.repositionNow = true;
			bChange = false;
		}
	}
	
	void addItem(MessageData md)
	{
		GameObject		go = Instantiate(ScenePrefabList.Instance.GetSceneGOPrefab(DragItemPrefab)) as GameObject;
		MessageButtonEvent	mbe = go.GetComponent<MessageButtonEvent>();
		mbe.Init(md);
		go.transform.parent = mDragGrid;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		// The index is padded to three digits, so row 1 becomes MessageDragItem001 and names
		// compared as text keep their row order.
		go.name = DragItemPrefab + mIndex.ToString("D3");
		++mIndex;
	}
	
	
	public static void AddItem(MessageData data)
	{
		datalist.Add(data);
		bChange = true;
	}
	
	public static MessageData GetMessageData(int id)
	{
		for (int i = 0; i < datalist.size; ++i)
		{
			MessageData	md = datalist[i];
			if (md.id == id)
				return md;
		}
		// With no match this returns a new default MessageData, so callers cannot tell a missing
		// id from a real message.
		return new MessageData();
	}
	
	public static void ReadMessage(int id)
	{
		for (int i = 0; i < datalist.size; ++i)
		{
			MessageData	md = datalist[i];
			if (md.id == id)
			{
				md.isNew = false;
				datalist.RemoveAt(i);
				AddItem(md);
			}
		}
	}
	
	public static void RemoveMessagePrize(int id)
	{
		for (int i = 0; i < datalist.size; ++i)
		{
			MessageData	md = datalist[i];
			if (md.id == id)
			{
				md.isNew = false;
				md.hasPrize = false;
				datalist.RemoveAt(i);
				AddItem(md);
			}
		}
	}
	
	public static void RemoveMessageItem(int id)
	{
		for (int i = 0; i < datalist.size; ++i)
		{
			if (datalist[i].id == id)
			{
				datalist.RemoveAt(i);
				bChange = true;
			}
		}
	}
	
	public static void ClearItem()
	{
		datalist.Clear();
		bChange = true;
	}
}
