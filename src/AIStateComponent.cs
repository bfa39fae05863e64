/*
 * AI state, added to each monster when its view controller is created.
 */
using Entitas;

[Game]
public class AIStateComponent : IComponent
{
    public GameEntity target;
    public float[] castTimers;
    public float[] projectileTimers;
    public float rollTimer;
    public int p1threat;
    public int p2threat;
}
