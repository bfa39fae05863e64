/*
 * Boots into the title, opens its game menu, picks the third entry and checks the credits panel:
 * its content scrolls at the speed set on it, jumps back to the start on reaching the end, and
 * Back hides it and hands input back to the game menu.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CreditsTests
{
    [Fact]
    public void CreditsFromTheTitleScrollUpAndLoopUntilBackClosesThemToTheGameMenu()
    {
        using var boot = new BootFixture();
        boot.AddTitleScene();
        boot.BootstrapObject(true, BootFixture.Scene("Title")).SetActive(true);
        Assert.True(BootFixture.RunUntil(() => BootFixture.Shown("Title")));
        boot.OpenGameMenu();
        var gameMenu = BootFixture.Get<TitleSceneGameMenu>(BootFixture.Get<TitleSceneMenuViewController>(boot.Title, "menu"), "gameMenu");
        // The credits panel's scroll, as the scene sets it: 100 a second from -50 up to 50.
        var credits = BootFixture.Get<CreditsViewController>(gameMenu, "credits");
        BootFixture.Set(credits, "moveSpeed", 100f);
        BootFixture.Set(credits, "startYPosition", -50f);
        BootFixture.Set(credits, "endYPosition", 50f);
        Transform content = BootFixture.Get<CreditsContentViewController>(credits, "contentViewController").transform;

        // Credits, after New Game and Options.
        BootFixture.UIInput(UIInputActions.Down);
        BootFixture.UIInput(UIInputActions.Down);
        GameFixture.Press(PlayerAction.Select);
        Assert.True(credits.IsShown());
        float start = content.localPosition.y;
        var heights = new List<float>();
        // Each quarter-second frame moves the content 25. If it starts at -50, it reads -25, 0 and
        // 25, then the step that would reach 50 puts it back at -50, then -25 and 0; rounding to
        // three places keeps float error out of the comparison.
        for (int i = 0; i < 6; i++)
        {
            EngineLoop.Frame(0.25f);
            heights.Add(content.localPosition.y);
        }
        // 25 up a quarter-second frame, back to the start on reaching the end.
        Assert.Equal(new[] { start + 25f, start + 50f, start + 75f, -50f, -25f, 0f }.Select(y => System.MathF.Round(y, 3)), heights.Select(y => System.MathF.Round(y, 3)));

        GameFixture.Press(PlayerAction.Back);
        Assert.False(credits.IsShown());
        Assert.False(BootFixture.Get<bool>(gameMenu, "inputHandledBySubMenus"));
        // A frame after closing leaves the content at 0, the last height read, so the hidden panel
        // no longer scrolls.
        EngineLoop.Frame(0.25f);
        Assert.Equal(0f, content.localPosition.y);
        Assert.Empty(BootFixture.Exceptions);
    }
}
