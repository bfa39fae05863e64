using System.Linq;
using UnityEngine;
using Xunit;
using Slide = SkillUIGestureRecognizer.SlideDirections;

/// <summary>The touch skill ring: a slide away from the hero on screen (y up) picks the spell that way.</summary>
public class SkillGestureTests
{
    [Fact]
    public void ASlideUpRightDownOrLeftFromTheHeroGivesThatDirection()
    {
        var hero = new Vector2(400f, 300f);
        var ends = new[] { new Vector2(0f, 100f), new Vector2(100f, 0f), new Vector2(0f, -100f), new Vector2(-100f, 0f) };
        Assert.Equal(new[] { Slide.Up, Slide.Right, Slide.Down, Slide.Left },
            ends.Select(end => SkillUIGestureRecognizer.GetSlideDirection(hero, hero + end)));
    }
}
