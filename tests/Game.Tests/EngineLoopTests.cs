// The engine stand-in's frame loop, through the game's own NetWaitingUI: its panel changes on the next frame.
using UnityEngine;
using Xunit;

public class EngineLoopTests
{
	[Fact]
	public void WaitPanelShowsAndHidesOnTheNextFrame()
	{
		EngineHost.Quit();
		NetWaitingUI ui = new GameObject("NetWaitingUI").AddComponent<NetWaitingUI>();
		ui.WaitGO = Levels.Child(ui, "Wait");
		ui.ConfirmGO = Levels.Child(ui, "Confirm");
		ui.ButtonCancel = Levels.Child(ui, "Cancel");
		ui.ButtonRetry = Levels.Child(ui, "Retry");
		ui.ButtonRetryMiddle = Levels.Child(ui, "RetryMiddle");
		EngineHost.Step(0.02f);
		Assert.False(ui.WaitGO.activeSelf);

		int sent = 0;
		string result = null;
		NetWaitingUI.Instance.StartWait(() => sent++, (ok, param) => result = ok + ":" + param);
		Assert.Equal(1, sent);
		Assert.False(ui.WaitGO.activeSelf);
		EngineHost.Step(0.02f);
		Assert.True(ui.WaitGO.activeSelf);

		NetWaitingUI.Instance.EndWait(true, "x");
		Assert.Equal("True:x", result);
		Assert.True(ui.WaitGO.activeSelf);
		EngineHost.Step(0.02f);
		Assert.False(ui.WaitGO.activeSelf);
		Assert.False(ui.ConfirmGO.activeSelf);
	}
}
