using System;
using Xunit;

public class UnitFlagTests
{
    [Fact]
    public void EachFlagIsSetUnsetAndReadOnItsOwn()
    {
        // Every flag must be its own bit: set alone, it reads back and no other flag reads as set.
        var names = Enum.GetNames(typeof(UnitFlags));
        foreach (var name in names)
        {
            var flag = (UnitFlags)Enum.Parse(typeof(UnitFlags), name);
            if (flag == UnitFlags.None)
                continue;
            var mask = Utils.SetUnitFlag(UnitFlags.None, flag);
            Assert.True(Utils.HasUnitFlag(mask, flag));
            foreach (var otherName in names)
                if (otherName != name && otherName != "None")
                    Assert.False(Utils.HasUnitFlag(mask, (UnitFlags)Enum.Parse(typeof(UnitFlags), otherName)), name + " also sets " + otherName);
        }

        var flags = Utils.SetUnitFlag(UnitFlags.DieAnimStarted, UnitFlags.CannotMove | UnitFlags.CannotTakeDamage);
        flags = Utils.UnsetUnitFlag(flags, UnitFlags.CannotMove);
        Assert.False(Utils.HasUnitFlag(flags, UnitFlags.CannotMove));
        Assert.True(Utils.HasUnitFlag(flags, UnitFlags.DieAnimStarted | UnitFlags.CannotTakeDamage));
        // Has asks for every bit of its argument, so one missing bit makes it false.
        Assert.False(Utils.HasUnitFlag(flags, UnitFlags.CannotTakeDamage | UnitFlags.CannotMove));
    }
}
