/// <summary>
/// 控制奖券界面中，两侧箭头的显示
/// </summary>

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Collects the Grid's children once in Start and sorts them by name. After each centering
/// finishes, an arrow is shown on a side only if some active child lies on that side of the
/// centered one.
/// </summary>
public class DisplayLotteryArrowTip : MonoBehaviour {
	//奖券界面 左侧，右侧的箭头
	public GameObject LeftArrow;
	public GameObject RightArrow;
	//奖券界面的Grid
	public GameObject GridGO;
	//奖券界面中负责居中子物体的脚本
	private UICenterOnChild mCenterChildScript;
	//奖券界面，留存GO的list
	private List<GameObject> mDragGO = new List<GameObject>();

	// Use this for initialization
	void Start () {
		//获取列表中所有显示的GO
		Transform tran = GridGO.transform;
		// The list is a snapshot taken in Start, so a child added to the Grid later is not in it
		// and IndexOf returns -1 for it.
		for ( int i = 0 ; i < tran.childCount ; i++ )
		{
			mDragGO.Add( tran.GetChild ( i ).gameObject );
		}
		//排序
		mDragGO.Sort( SortByName );

		//绑定滚动结束时的函数
		if ( mCenterChildScript == null )
		{
			mCenterChildScript = GridGO.GetComponent<UICenterOnChild>();
		}
		// Until the first centering finishes, both arrows stay hidden.
		mCenterChildScript.onFinished += onFinish;
		//一开始的显示
		LeftArrow.SetActive( false );
		RightArrow.SetActive( false );
	}//Start

	// ------------------------------------
	// Desc:   奖券大滚动后结果时的操作
	// ------------------------------------
	public void onFinish()
	{
		GameObject centerObj = mCenterChildScript.centeredObject;
		// If the centered object is not in the list, i is -1. The left loop then runs zero times
		// and the right loop starts at 0, so the right arrow shows if any child is active.
		int i = mDragGO.IndexOf( centerObj );
		bool bExist = false;
		//判断左侧是否还有
		for ( int j = 0 ; j < i ; j++ )
		{
			// Inactive children are skipped, so a hidden ticket beyond the center does not turn an
			// arrow on.
			if ( mDragGO[j].activeSelf )
			{
				bExist = true;
				break;
			}
		}
		LeftArrow.SetActive( bExist );

		//判断右侧是否还有
		bExist = false;
		for ( int j = i + 1; j < mDragGO.Count ; j++ )
		{
			if ( mDragGO[j].activeSelf )
			{
				bExist = true;
				break;
			}
		}
		RightArrow.SetActive( bExist );
	}//onFinish
	

	// ------------------------------------
	// Desc:   排序
	// ------------------------------------
	public static int SortByName( GameObject a , GameObject b )
	{
		// This is a character-by-character comparison, not a numeric one. For example, "item10"
		// sorts before "item2" because '1' comes before '2'.
		return string.Compare( a.name , b.name );
	}//SortByName
}//class end
