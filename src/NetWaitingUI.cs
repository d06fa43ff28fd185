/*
 * Shows a wait panel while a network request is outstanding, and a confirm panel with retry and
 * cancel buttons when it fails. A caller passes a send delegate and a result delegate to
 * StartWait, which shows the wait panel and invokes the send. The network side later calls EndWait
 * with the outcome, or calls NetRetryFail to switch to the confirm panel. DisplayStep only records
 * a panel change, and the next Update applies it. Instance holds one pending request at a time,
 * and starting another replaces both delegates.
 */
using UnityEngine;
using UNetPkg;

public class NetWaitingUI : MonoBehaviour {

	/// <summary>
	/// Receives the outcome given to EndWait; param carries whatever the network side supplied, and
	/// is null on cancel.
	/// </summary>
	public delegate void NetWaitingResultDelegate(bool success,object param);

	public delegate void NetWaitingSendDelegate();

	private enum DisplayType
	{
		None,
		Wait,
		Confirm
	}

	public static NetWaitingUI Instance;

	public GameObject WaitGO;
	public GameObject ConfirmGO;
	public GameObject ButtonCancel;
	public GameObject ButtonRetry;
	public GameObject ButtonRetryMiddle;
	/// <summary>
	/// Selects the confirm layout: 1 shows only the middle retry button, 0 shows cancel and retry,
	/// and other values leave the buttons as they were.
	/// </summary>
	public int WindowType = 0;

	private NetWaitingSendDelegate SendDelegate;
	private NetWaitingResultDelegate ResultCallBack;
	/// <summary>
	/// Set by DisplayStep and cleared by Update, so the panel objects are touched once for each
	/// requested change.
	/// </summary>
	private bool mNeedUpdate = false;

	private DisplayType mDisplay;

	void Awake()
	{
		// Only the first instance becomes Instance, and later instances leave their panels
		// untouched.
		if (Instance == null)
		{
			Instance = this;
			DisplayStep(DisplayType.None);
			SendDelegate = null;
			ResultCallBack = null;
		}
	}

	void Update()
	{
		if (mNeedUpdate)
		{
			switch (mDisplay)
			{
				case DisplayType.None:
					WaitGO.SetActive(false);
					ConfirmGO.SetActive(false);
					break;

				case DisplayType.Wait:
					WaitGO.SetActive(true);
					ConfirmGO.SetActive(false);
					break;

				case DisplayType.Confirm:
					WaitGO.SetActive(false);
					ConfirmGO.SetActive(true);
					if(WindowType == 1) {
						ButtonCancel.SetActive(false);
						ButtonRetry.SetActive(false);
						ButtonRetryMiddle.SetActive(true);
					}
					else if(WindowType == 0) {
						ButtonCancel.SetActive(true);
						ButtonRetry.SetActive(true);
						ButtonRetryMiddle.SetActive(false);
					}
					break;
			}
			mNeedUpdate = false;
		}
	}

	private void DisplayStep(DisplayType type)
	{
		mNeedUpdate = true;
		mDisplay = type;
	}

	public void StartWait(NetWaitingSendDelegate sendcb,NetWaitingResultDelegate resultcb)
	{
		WindowType = 1;
		SendDelegate = sendcb;
		ResultCallBack = resultcb;
		Debug.Log("---------StartWait---------");
		// With a null send delegate nothing is shown or sent, but the result delegate is still
		// stored and runs on the next EndWait.
		if (SendDelegate != null)
		{
			DisplayStep(DisplayType.Wait);
			SendDelegate();
		}
	}

	public void StartWait(NetWaitingSendDelegate sendcb, NetWaitingResultDelegate resultcb, int _windowType)
	{
		WindowType = _windowType;
		SendDelegate = sendcb;
		ResultCallBack = resultcb;
		Debug.Log("---------StartWait2---------");
		if (SendDelegate != null)
		{
			DisplayStep(DisplayType.Wait);
			SendDelegate();
		}
	}

	public void ShowDownloadRetryUI(NetWaitingSendDelegate sendcb, NetWaitingResultDelegate resultcb)
	{
		WindowType = 1;	//one button
		SendDelegate = sendcb;
		ResultCallBack = resultcb;
		Debug.Log("---------ShowDownloadRetryUI---------");
		// Shows the confirm panel without sending; the send runs only when the retry button is
		// pressed.
		if (SendDelegate != null)
		{
			DisplayStep(DisplayType.Confirm);
		}
	}

	public void NetRetryFail()
	{
		// Does nothing once EndWait has cleared SendDelegate, so a failure reported after a
		// finished request shows no panel.
		if (SendDelegate != null)
		{
			DisplayStep(DisplayType.Confirm);
		}
	}

	public void EndWait(bool success,object param = null)
	{
		SendDelegate = null;
		DisplayStep(DisplayType.None);
		if (ResultCallBack != null)
		{
			// The callback is cleared before it runs, so a callback that starts a new wait, as
			// PassCodeUI does to log in, keeps its new ResultCallBack.
			NetWaitingResultDelegate cb = ResultCallBack;
			ResultCallBack = null;
			cb(success,param);
		}
	}

	/// <summary>
	/// Shows the wait panel and then sends, so a reply that arrives and calls EndWait during
	/// SendDelegate hides it again.
	/// </summary>
	public void RetryButton()
	{
		Debug.Log("---------RetryButton---------");
		if (SendDelegate != null)
		{
			DisplayStep(DisplayType.Wait);
			SendDelegate();
		}
	}

	public void CancelButton()
	{
		// Reports failure with a null param to the waiting caller.
		EndWait(false,null);
	}
}
