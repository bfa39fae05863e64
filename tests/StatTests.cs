/*
 * Checks that a stat adds flat and fractional modifiers to its base and clamps the sum to its
 * range.
 */
using Xunit;

public class StatTests
{
    [Fact]
    public void FlatAndPercentModifiersAddToTheBaseAndTheResultIsClamped()
    {
        var attack = new IntStat(7, 0, 20);
        attack.AddModifier(5);
        var percent = attack.AddModifier(0.5f);
        // The fraction applies to the base only: 7 × 0.5 = 3.5 comes out as 4, giving 16 rather
        // than 18.
        Assert.Equal(7 + 5 + 4, attack.Value);

        attack.AddModifier(10);
        Assert.Equal(20, attack.Value);

        attack.RemoveModifier(percent);
        attack.baseValue = -30;
        Assert.Equal(0, attack.Value);

        var speed = new FloatStat(10f, 0f, 100f);
        speed.AddModifier(5);
        speed.AddModifier(0.2f);
        Assert.Equal(17f, speed.Value, 3);
    }
}
