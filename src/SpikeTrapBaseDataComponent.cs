/*
 * Game-context component with spike trap settings: touch activation, hide delay, live-state flags,
 * a durations list, damage amounts, damage interval and a Transform.
 */
using System.Collections.Generic;
using UnityEngine;
using Entitas;

[Game]
public class SpikeTrapBaseDataComponent : IComponent
{
    public bool activateOnTouch;
    public float hideDelay;
    public bool alwaysLive;
    public List<float> durations;
    public bool startLive;
    public float percentageDamageToPlayer;
    public int flatDamageToEnemy;
    public float damageInterval;
    public Transform transform;
}
