/*
 * Turns named animation events on a spell's clips into relay dispatches. Other code can then
 * subscribe to the cast, hit, stop-following, trigger-off and caster-tint moments without touching
 * the animation.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class SpellAnimationEventHandler : BaseAnimationEventHandler
{
    /// <summary>
    /// Each relay is created together with the handler, so listeners can subscribe before any event
    /// fires.
    /// </summary>
    public Sigtrap.Relays.Relay OnSpellCast = new Sigtrap.Relays.Relay();
    public Sigtrap.Relays.Relay OnSpellCastHit = new Sigtrap.Relays.Relay();
    public Sigtrap.Relays.Relay OnSpellStopFollowing = new Sigtrap.Relays.Relay();
    public Sigtrap.Relays.Relay OnSpellDeactivateTriggers = new Sigtrap.Relays.Relay();
    public Sigtrap.Relays.Relay OnSpellCasterTintAdded = new Sigtrap.Relays.Relay();
    public Sigtrap.Relays.Relay OnSpellCasterTintRemoved = new Sigtrap.Relays.Relay();

    /// <summary>
    /// An animation event calls this by method name, which is why these private methods have no
    /// callers in code.
    /// </summary>
    void SpellCast()
    {
        OnSpellCast.Dispatch();
    }

    void SpellCastHit()
    {
        OnSpellCastHit.Dispatch();
    }

    void SpellStopFollowing()
    {
        OnSpellStopFollowing.Dispatch();
    }
    
    void SpellDeactivateTriggers()
    {
        OnSpellDeactivateTriggers.Dispatch();
    }

    void SpellCasterTintAdded()
    {
        OnSpellCasterTintAdded.Dispatch();
    }
    
    void SpellCasterTintRemoved()
    {
        OnSpellCasterTintRemoved.Dispatch();
    }
}
