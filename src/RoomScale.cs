/*
 * Handles touch panning and pinch zoom of the room view by resizing the UIStretch of each scale
 * object and moving its first child within fixed bounds. Start caches the base sizes and the
 * camera's world width. DoubleClickEvent and UpdateRoomScaleAndPos also call Start, so they work
 * even if Unity has not run it yet, and mInit limits that setup to one run. Update reads touches
 * only in the room state while no item detail or secondary UI is open. OnEnable resets the zoom to
 * ScaleMin and recenters the view.
 */
using UnityEngine;
using System.Collections;

public class RoomScale : MonoBehaviour {
	private bool mInit = false;

	private float BGScaleBase = 0;
	private float CamScaleBase = 0;

	/// <summary>
	/// The width is filled in by Start from CAM_RECT_H and the camera's pixel aspect ratio.
	/// </summary>
	private float CAM_RECT_W = 0f;	//世界坐标干扰值
	private float CAM_RECT_H = 720f;	//世界坐标干扰值
	private Vector3 CENTER_POS = Vector3.zero;
	/// <summary>
	/// Bounds for the child's local position; when clamping, the camera's half-extent at the
	/// current zoom is subtracted from them.
	/// </summary>
	private float MOVE_RANGE_LIMIT_LEFT = -785f; 
	private float MOVE_RANGE_LIMIT_RIGHT = 785f; 
	private float MOVE_RANGE_LIMIT_UP = -1395f; 
	private float MOVE_RANGE_LIMIT_DOWN = 1395f; 

	public float ScaleMin = 1f;
	public float ScaleMax = 4f;

	public Camera mCam;
	public GameObject[] ScaleGOs;
	public float ScaleFactor = 1f;

	/// <summary>
	/// Objects pressed in the room; a pan or zoom sends each of them a released OnPress and clears
	/// the list.
	/// </summary>
	public static System.Collections.ArrayList SelectedItemList	=
		new System.Collections.ArrayList();

	private UIStretch[] mScaleStretch;
	private Vector2 lastTouchPos0 = Vector2.zero;
	private Vector2 lastTouchPos1 = Vector2.zero;
	private TweenRoomScale mTweenRoom;
	private GameRunTimeEnv grte;

	void Start()
	{
		if (mInit)
			return;

		ScaleFactor = ScaleMin;
		mScaleStretch = new UIStretch[ScaleGOs.Length];
		for (int i = 0;i < ScaleGOs.Length;++i)
		{
			mScaleStretch[i] = ScaleGOs[i].GetComponent<UIStretch>();
		}
		// All scale objects share the base size read from the first one.
		BGScaleBase = mScaleStretch[0].relativeSize.x;
		CamScaleBase = ScaleGOs[0].transform.localScale.x;
		// For a 1280x720 screen, 720 * 1280 / 720 gives a width of 1280.
		CAM_RECT_W = CAM_RECT_H * mCam.pixelWidth / (float)mCam.pixelHeight;

		mTweenRoom = GetComponent<TweenRoomScale>();
		grte = GameRunTimeEnv.Instance;

		//重置
		for (int i = 0;i < mScaleStretch.Length;++i)
		{
			ScaleGOs[i].transform.GetChild(0).localPosition = CENTER_POS;
			mScaleStretch[i].relativeSize.x = BGScaleBase * ScaleFactor;
			mScaleStretch[i].relativeSize.y = BGScaleBase * ScaleFactor;
		}

		OnEnable();

		mInit = true;
	}

	void Update()
	{
		// Cleared every frame and set again only when a touch moves during this frame.
		grte.RoomTouchMoving = false;
		if (grte.GameStateNow != GAME_STATE.ROOM ||
            grte.ShowItemDetail ||
            RoomOpenSecUI.RoomSecUIOpening) {			
			return;
		}

        Vector2 off = Vector2.zero;
        bool bChanged = false;
		if (Input.touchCount == 0) {
			return;
		}
		if (Input.touchCount == 1) {
			if (TouchPhase.Moved == Input.GetTouch(0).phase) {
				Vector3 touchOff = Input.GetTouch(0).deltaPosition;
				if (Application.platform == RuntimePlatform.Android)
				{
					// Android deltas are doubled, and iOS deltas are used as they are.
					off.x = touchOff.x * 2;
					off.y = touchOff.y * 2;
				}
				else if (Application.platform == RuntimePlatform.IPhonePlayer)
				{
					off.x = touchOff.x;
					off.y = touchOff.y;
				}
                bChanged = true;
				grte.RoomTouchMoving = true;
			}
		}
		else if (Input.touchCount > 1) {
			// When either finger has just touched down, only the start positions are stored, so
			// the first pinch step compares against them.
			if (TouchPhase.Began == Input.GetTouch(0).phase || TouchPhase.Began == Input.GetTouch(1).phase) {
				lastTouchPos0 = Input.GetTouch(0).position;
				lastTouchPos1 = Input.GetTouch(1).position;
			}
			else if (TouchPhase.Moved == Input.GetTouch(0).phase) {
				if (TouchPhase.Moved == Input.GetTouch(1).phase) {
					Vector2 curTouchPos0 = Input.GetTouch(0).position;
					Vector2 curTouchPos1 = Input.GetTouch(1).position;
					float prevDist = Vector2.Distance(lastTouchPos0,lastTouchPos1);
					float curDist = Vector2.Distance(curTouchPos0,curTouchPos1);

					// The factor scales by the ratio of finger distances: at 2.0, with the fingers
					// going from 100 to 150 pixels apart, it becomes 3.0 before being clamped to
					// ScaleMin..ScaleMax.
					float tempFactor = ScaleFactor * curDist / prevDist;
					if (tempFactor < ScaleMin)
						tempFactor = ScaleMin;
					else if (tempFactor > ScaleMax)
						tempFactor = ScaleMax;

					// A clamped factor equal to the current one counts as no change.
					if (tempFactor != ScaleFactor)
					{
	                    bChanged = true;
		                ScaleFactor = tempFactor;
					}
					lastTouchPos0 = curTouchPos0;
					lastTouchPos1 = curTouchPos1;
					grte.RoomTouchMoving = true;
				}
			}
		}

        if (bChanged) {
            UpdateRoomScaleAndPos(off);
        }
	}

	void OnEnable()
	{
		if (mScaleStretch == null)
			return;

		if (ScaleFactor > ScaleMin)
		{
			ScaleFactor = ScaleMin;
			
			for (int i = 0;i < mScaleStretch.Length;++i)
			{
				ScaleGOs[i].transform.GetChild(0).localPosition = CENTER_POS;
				mScaleStretch[i].relativeSize.x = BGScaleBase * ScaleFactor;
				mScaleStretch[i].relativeSize.y = BGScaleBase * ScaleFactor;
			}
		}
	}
	
	public void DoubleClickEvent()
	{
		if (GameRunTimeEnv.Instance.GameStateNow != GAME_STATE.ROOM)
			return;
		
		Start();

		if (mScaleStretch == null)
			return;

		// When zoomed in, the tween plays backward toward ScaleMin; at minimum zoom it plays
		// forward from the current factor to 4.
		if (ScaleFactor > ScaleMin)
		{
			mTweenRoom.SetTweenValue(ScaleMin,ScaleFactor,0f,0f,true);
			mTweenRoom.Reset(false);
			mTweenRoom.Play(false);
		}
		else
		{
			mTweenRoom.SetTweenValue(ScaleFactor,4f,0f,0f,true);
			mTweenRoom.Reset(true);
			mTweenRoom.Play(true);
		}
	}

	public void UpdateRoomScaleAndPos(Vector2 off)
	{
		Start();

		if (grte.RoomTouchMoving)//如果移动点击的话，应该取消
		{
			for (int i = 0; i < SelectedItemList.Count; i++) {
				UICamera.Notify (SelectedItemList[i] as GameObject, "OnPress", false);
			}
			SelectedItemList.Clear();
		}
		
		for (int i = 0;i < mScaleStretch.Length;++i)
		{
			// At minimum zoom the offset is ignored and the child stays centered.
			if (ScaleFactor <= ScaleMin)
			{
				ScaleGOs[i].transform.GetChild(0).localPosition = CENTER_POS;
				mScaleStretch[i].relativeSize.x = BGScaleBase * ScaleFactor;
				mScaleStretch[i].relativeSize.y = BGScaleBase * ScaleFactor;
			}
			else
			{
				float moveRangeX1 = MOVE_RANGE_LIMIT_LEFT;
				float moveRangeX2 = MOVE_RANGE_LIMIT_RIGHT;
				float moveRangeY1 = MOVE_RANGE_LIMIT_UP; 
				float moveRangeY2 = MOVE_RANGE_LIMIT_DOWN; 
				// Half of the visible area in the child's units at this zoom; with CamScaleBase 1,
				// ScaleFactor 2 and height 720, rangeY is 180.
				float rangeX = CAM_RECT_W / 2 / CamScaleBase / ScaleFactor; 
				float rangeY = CAM_RECT_H / 2 / CamScaleBase / ScaleFactor; 

				//world map is too small
				if (moveRangeX2 - moveRangeX1 < rangeX * 2)
				{
					rangeX = (moveRangeX2 - moveRangeX1) / 2;
				}
				if (moveRangeY2 - moveRangeY1 < rangeY * 2)
				{
					rangeY = (moveRangeY2 - moveRangeY1) / 2;
				}

				// The child moves by the drag offset and is then clamped so the view edge stays
				// inside the limits; with rangeX 320, x is held between -465 and 465.
				Vector3 posOff = ScaleGOs[i].transform.GetChild(0).localPosition;
				if (off.x != 0)
					posOff.x += off.x;
				if (off.y !=0)
					posOff.y += off.y;
				
				//moveRange
				if (posOff.x < moveRangeX1 + rangeX) {
					posOff.x = moveRangeX1 + rangeX;
				}
				else if (posOff.x > moveRangeX2 - rangeX) {
					posOff.x = moveRangeX2 - rangeX;
				}	
				if (posOff.y < moveRangeY1 + rangeY) {
					posOff.y = moveRangeY1 + rangeY;
				}
				else if (posOff.y > moveRangeY2 - rangeY) {
					posOff.y = moveRangeY2 - rangeY;
				}
				
				ScaleGOs[i].transform.GetChild(0).localPosition = posOff;
				mScaleStretch[i].relativeSize.x = BGScaleBase * ScaleFactor;
				mScaleStretch[i].relativeSize.y = BGScaleBase * ScaleFactor;
			}
		}
	}
}
