using UnityEngine;
using Xunit;

public class CanvasGroupFadeTests
{
    [Fact]
    public void AToastFadesInThenHidesAfterItsDelayAndAnotherFadeInPutsTheHidingBack()
    {
        EngineLoop.Reset();
        var group = new GameObject("Toast").AddComponent<CanvasGroup>();
        group.alpha = 0f;
        group.gameObject.SetActive(false);
        int fadedIn = 0;

        UIUtils.FadeInCanvasGroup(group, () => fadedIn++, 1f);
        Assert.True(group.gameObject.activeSelf);
        EngineLoop.Run(6);
        Assert.InRange(group.alpha, 0.1f, 0.9f);
        Assert.Equal(0, fadedIn);

        EngineLoop.Run(54);
        Assert.Equal(1f, group.alpha);
        Assert.Equal(1, fadedIn);
        Assert.True(group.gameObject.activeSelf);

        // A second toast while the first waits to hide: the first's fade-out is killed, and the
        // group hides one second after the second has faded in.
        UIUtils.FadeInCanvasGroup(group, () => fadedIn++, 1f);
        EngineLoop.Run(40);
        Assert.Equal(2, fadedIn);
        Assert.Equal(1f, group.alpha);
        Assert.True(group.gameObject.activeSelf);

        EngineLoop.Run(60);
        Assert.Equal(0f, group.alpha);
        Assert.False(group.gameObject.activeSelf);
    }
}
