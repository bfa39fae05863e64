/*
 * Game-context component counting the remaining hit-stop frames as an integer.
 */
using Entitas;

[Game]
public class HitStopComponent : IComponent {
    public int remainingFrames;
}
