/*
 * Ties an entity to its SpikeTrapBehaviour, which SpikeTrapUpdateSystem ticks each frame.
 */
using UnityEngine;
using Entitas;

[Game]
public class SpikeTrapComponent : IComponent
{
    public SpikeTrapBehaviour value;
}
