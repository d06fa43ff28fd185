// Test of the NGUI stand-in: a tween-driven step through the game's own PlayChangeSceneTween.
using UnityEngine;
using Xunit;

public class NguiTweenTests
{
    [Fact]
    public void PlayChangeSceneTweenCallsBackWhenItsTweenEnds()
    {
        EngineHost.Quit();
        GameObject tweenGO = new GameObject("TweenGO");
        tweenGO.AddComponent<UISprite>();
        TweenAlpha fade = tweenGO.AddComponent<TweenAlpha>();
        fade.enabled = false;
        fade.from = 0f;
        fade.to = 1f;
        fade.duration = 0.5f;

        GameObject changeScene = new GameObject("ChangeScene");
        changeScene.AddComponent<UIPlayTween>().tweenTarget = tweenGO;
        PlayChangeSceneTween change = changeScene.AddComponent<PlayChangeSceneTween>();
        change.TweenGO = tweenGO;

        int calls = 0;
        change.Play(true, () => calls++);
        Assert.True(tweenGO.activeSelf);
        for (int i = 0; i < 3; i++)
        {
            EngineHost.Step(0.125f);
        }
        Assert.Equal(0, calls);

        EngineHost.Step(0.125f);
        Assert.Equal(1, calls);

        // One-shot: the callback does not run again; played back, TweenGO hides when the fade ends.
        change.Play(false, null);
        for (int i = 0; i < 4; i++)
        {
            EngineHost.Step(0.125f);
        }
        Assert.Equal(1, calls);
        Assert.False(tweenGO.activeSelf);
    }
}
