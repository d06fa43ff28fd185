/*
 * Handles pinch zoom and one-finger panning of a room view drawn through several UIStretch
 * objects. Start caches base sizes and the screen width once, guarded by mInit. DoubleClickEvent
 * and UpdateRoomScaleAndPos call Start so they also work if run before Unity's own Start. Update
 * reads touches only in ROOM state with no item detail open and IsActive set, then
 * UpdateRoomScaleAndPos applies ScaleFactor to every stretch and clamps each first child's
 * position. Update also rewrites GameRunTimeEnv.RoomTouchMoving every frame.
 */
using UnityEngine;
using System.Collections;

public class JewelBoxScale : MonoBehaviour {
	public Camera mCam;
	public GameObject[] ScaleGOs;
	private UIStretch[] mScaleStretch;

	/// <summary>
	/// Both bases are read from element 0 of ScaleGOs, and every element is scaled by that same
	/// base.
	/// </summary>
	private float BGScaleBase = 0;
	private float CamScaleBase = 0;
	//用于上下屏幕进行滑动的话，既强制它只能在限定的范围内滑动
	private Vector3 CENTER_POS = Vector3.zero;
	private float MOVE_RANGE_LIMIT_LEFT = -640;
	private float MOVE_RANGE_LIMIT_RIGHT = 640;
	private float MOVE_RANGE_LIMIT_UP = -1400;
	private float MOVE_RANGE_LIMIT_DOWN = 1400;
	//屏幕大小
	private float CAM_RECT_W;
	/// <summary>
	/// Height is fixed at 720 units and the width comes from the camera's aspect in Start. For
	/// example, 1920x1080 pixels gives 720*1920/1080 = 1280.
	/// </summary>
	private float CAM_RECT_H = 720;
	
	//缩放进度比列
	public float ScaleMin = 1;
	public float ScaleMax = 2;
	//缩放比例
	public float ScaleFactor = 1;
	
	//用于检测移动位置的
	private Vector2 lastTouchPos0;
	private Vector2 lastTouchPos1;
	
	//缓动
	private TweenRoomScale mTweenRoom;
	
	/// <summary>
	/// Other code shares this static list. While a touch is moving, each object in it receives
	/// OnPress(false) and the list is emptied.
	/// </summary>
	public static ArrayList SelectedItemList = new ArrayList();
	public static bool IsActive = false;
	
	private GameRunTimeEnv grte;
	private bool mInit;
	
	// Use this for initialization
	void Start () {
		if ( mInit )
		{
			return;
		}
		ScaleFactor = ScaleMin;
		mScaleStretch = new UIStretch[ScaleGOs.Length];
		for ( int i = 0 ; i < ScaleGOs.Length ; i++ )
		{
			mScaleStretch[i] = ScaleGOs[i].GetComponent<UIStretch>();
		}
		// ScaleGOs must hold at least one object, and each one needs a UIStretch.
		BGScaleBase = mScaleStretch[0].relativeSize.x;
		CamScaleBase = ScaleGOs[0].transform.localScale.x;
		CAM_RECT_W = CAM_RECT_H * mCam.pixelWidth / mCam.pixelHeight;
		
		mTweenRoom = GetComponent<TweenRoomScale>();
		grte = GameRunTimeEnv.Instance;
		
		for ( int j = 0 ; j < mScaleStretch.Length; j++ )
		{
			ScaleGOs[j].transform.GetChild(0).localPosition = CENTER_POS;
			mScaleStretch[j].relativeSize.x = BGScaleBase * ScaleFactor;
			mScaleStretch[j].relativeSize.y = BGScaleBase * ScaleFactor;
		}
		// Unity's first OnEnable runs before Start, when mScaleStretch is still null and it
		// returns early, so it is called again here.
		OnEnable();
		mInit = true;
	}//Start
	
	// Update is called once per frame
	void Update () {
		// The flag is cleared first each frame, so it is true only in frames where a touch moved.
		grte.RoomTouchMoving = false;
		
		if ( grte.GameStateNow != GAME_STATE.ROOM || grte.ShowItemDetail || !IsActive )
		{
			return;
		}
		Vector2 v = Vector2.zero;
		bool bChange = false;
		
		if ( Input.touchCount == 0 )
		{
			return;
		}
		else if ( Input.touchCount == 1 )
		{
			if ( Input.GetTouch(0).phase == TouchPhase.Moved )
			{
				// A one-finger drag uses the touch's pixel delta directly as the position offset.
				Vector3 vTemp = Input.GetTouch(0).deltaPosition;
				v.x = vTemp.x;
				v.y = vTemp.y;
				bChange = true;
				
				grte.RoomTouchMoving = true;
			}
		}
		else if ( Input.touchCount > 1 )
		{
			// When either finger has just touched down, both positions are recorded as the
			// baseline and no scaling happens that frame.
			if ( Input.GetTouch(0).phase == TouchPhase.Began ||
			    Input.GetTouch(1).phase == TouchPhase.Began )
			{
				lastTouchPos0 = Input.GetTouch(0).position;
				lastTouchPos1 = Input.GetTouch(1).position;
			}
			else if ( Input.GetTouch(0).phase == TouchPhase.Moved ||
					Input.GetTouch(1).phase == TouchPhase.Moved )
			{
				Vector2 tempV0 = Input.GetTouch(0).position;
				Vector2 tempV1 = Input.GetTouch(1).position;
				
				float d1 = Vector2.Distance ( lastTouchPos0 , lastTouchPos1 );
				float d2 = Vector2.Distance ( tempV0 , tempV1 );
				
				// Scale follows the change in finger distance. For example, ScaleFactor 1 with
				// fingers going from 200 to 300 pixels apart gives 1.5, while 500 apart gives 2.5,
				// which is clamped to ScaleMax 2.
				float scale = ScaleFactor * d2 / d1;
				if ( scale < ScaleMin )
				{
					scale = ScaleMin;
				}
				else if ( scale > ScaleMax )
				{
					scale = ScaleMax;
				}
				
				// During a pinch v stays zero, so the position is only re-clamped for the new
				// factor.
				if ( scale != ScaleFactor )
				{
					bChange = true;
					ScaleFactor = scale;
				}
				lastTouchPos0 = tempV0;
				lastTouchPos1 = tempV1;
				
				grte.RoomTouchMoving = true;
			}
		}
		if ( bChange )
		{
			//大小 和 位置缩放
			UpdateRoomScaleAndPos( v );
		}
	}//Update
	
	//Void OnEnable
	void OnEnable()
	{
		if ( mScaleStretch == null )
		{
			return;
		}
		// This reset applies only when zoomed in. At minimum scale, the positions are left alone.
		if ( ScaleFactor > ScaleMin )
		{
			ScaleFactor = ScaleMin;
			
			for ( int j = 0 ; j < mScaleStretch.Length; j++ )
			{
				ScaleGOs[j].transform.GetChild(0).localPosition = CENTER_POS;
				mScaleStretch[j].relativeSize.x = BGScaleBase * ScaleFactor;
				mScaleStretch[j].relativeSize.y = BGScaleBase * ScaleFactor;
			}
		}
	}//OnEnable
	
	// 用于外部调用 OnEnable
	public void Reset()
	{
		OnEnable();
	}//Reset
	
	// ------------------------------------
	// Desc:   双击事件 根据当前大小缩小或放大
	// ------------------------------------
	public void DoubleClickEvent()
	{
		if ( GameRunTimeEnv.Instance.GameStateNow != GAME_STATE.ROOM )
		{
			return;
		}
		
		Start();
		
		if ( mScaleStretch == null )
		{
			return;
		}
		// Double-click toggles the zoom: when zoomed in it tweens back to ScaleMin, otherwise it
		// tweens from the current factor to the fixed value 4.
		if ( ScaleFactor > ScaleMin )
		{
			mTweenRoom.SetTweenValue( ScaleMin, ScaleFactor , 0 , 0 , true );
			mTweenRoom.Reset( false );
			mTweenRoom.Play( false );
		}
		else
		{
			mTweenRoom.SetTweenValue( ScaleFactor , 4 , 0 , 0 , true );
			mTweenRoom.Reset( true );
			mTweenRoom.Play( true );
		}
	}//DoubleClickEvent
	
	// ------------------------------------
	// Desc:   房间大小变化 和 位置变化
	// off ： 偏移量，用于移动
	// ------------------------------------
	public void UpdateRoomScaleAndPos( Vector2 off )
	{
		Start();
		
		// This flag is set only by Update in a frame with touch movement.
		if ( grte.RoomTouchMoving )
		{
			for ( int i = 0 ; i < SelectedItemList.Count ; i++ )
			{
				UICamera.Notify( SelectedItemList[i] as GameObject , 
					            "OnPress" , 
					            false );
			}
			SelectedItemList.Clear();
		}
		
		for ( int i = 0 ; i < mScaleStretch.Length ; i++ )
		{
			// At or below minimum scale, every child is recentred and no offset is applied.
			if ( ScaleFactor <= ScaleMin )
			{
				ScaleGOs[i].transform.GetChild(0).localPosition = CENTER_POS;
				mScaleStretch[i].relativeSize.x = BGScaleBase * ScaleFactor;
				mScaleStretch[i].relativeSize.y = BGScaleBase * ScaleFactor;
			}
			else
			{
				float min_X = MOVE_RANGE_LIMIT_LEFT;
				float max_X = MOVE_RANGE_LIMIT_RIGHT;
				// min_Y holds the lower bound of -1400 and max_Y the upper bound of 1400.
				float min_Y = MOVE_RANGE_LIMIT_UP;
				float max_Y = MOVE_RANGE_LIMIT_DOWN;
				
				//centerX、centerY 表示除去后的屏幕大小 的一半
				float centerX = CAM_RECT_W / ( 2 * CamScaleBase * ScaleFactor );
				float centerY = CAM_RECT_H / ( 2 * CamScaleBase * ScaleFactor );
				
				Vector3 temp = ScaleGOs[i].transform.GetChild(0).localPosition;
				if ( off.x != 0 )
				{
					temp.x += off.x;
				}
				if ( off.y != 0 )
				{
					temp.y += off.y;
				}
				if ( temp.x < min_X + centerX )
				{
					temp.x = min_X + centerX;
				}
				else if ( temp.x > max_X - centerX )
				{
					temp.x = max_X - centerX;
				}
				// With the same values, centerY is 720/4 = 180, so y is clamped to [-1400+180,
				// 1400-180] = [-1220, 1220].
				if ( temp.y < min_Y + centerY )
				{
					temp.y = min_Y + centerY;
				}
				else if ( temp.y > max_Y - centerY )
				{
					temp.y = max_Y - centerY;
				}
				
				ScaleGOs[i].transform.GetChild(0).localPosition = temp;
				
				mScaleStretch[i].relativeSize.x = BGScaleBase * ScaleFactor;
				mScaleStretch[i].relativeSize.y = BGScaleBase * ScaleFactor;
			}
		}
	}//UpdateRoomScaleAndPos
}//class end
