/*
 * Stops the player's move when it runs into something nearly head-on. On entering such a collision
 * it removes the pending move target and marks the entity with player id 0 as not moving. While
 * the contact lasts, it keeps removing the target, so a target set during the contact is dropped
 * again. Both callbacks do nothing unless isActive is set.
 */
using Entitas;
using UnityEngine;

public class PlayerCollider : MonoBehaviour
{
    public bool isActive;
    
    /// <summary>
    /// One-slot buffer reused by GetContacts, so only the first contact is read and nothing is
    /// allocated per callback.
    /// </summary>
    ContactPoint2D[] contacts = new ContactPoint2D[1];

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (!isActive) return;
        
        var numContacts = Physics2D.GetContacts(collision.otherCollider, contacts);
        // Only an angle under 45 degrees between the relative velocity and the first contact's
        // normal counts; contacts at 45 degrees or more leave the move running.
        if (numContacts > 0 && Vector2.Angle(collision.relativeVelocity, contacts[0].normal) < 45)
        {
            var input = Contexts.sharedInstance.input;

            if (input.hasInputMoveTarget)
            {
                // The target's position is set to the player's own position before the component
                // is removed.
                input.inputMoveTarget.value.position = transform.position;
                input.RemoveInputMoveTarget();
            }

            var entity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
            entity.isMoving = false;
        }
    }
    
    void OnCollisionStay2D(Collision2D collision)
    {
        if (!isActive) return;
        
        var numContacts = Physics2D.GetContacts(collision.otherCollider, contacts);
        if (numContacts > 0 && Vector2.Angle(collision.relativeVelocity, contacts[0].normal) < 45)
        {
            var input = Contexts.sharedInstance.input;

            if (input.hasInputMoveTarget)
            {
                input.inputMoveTarget.value.position = transform.position;
                input.RemoveInputMoveTarget();
            }
        }
    }
}
