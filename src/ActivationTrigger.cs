/*
 * Fans out 2D trigger callbacks from this object's collider to a list of responders, so any number
 * of behaviours can react to something entering, staying in or leaving one area. Each responder
 * receives every callback together with the other collider.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class ActivationResponder : MonoBehaviour
{
    public abstract void OnEnter(Collider2D other);
    public abstract void OnStay(Collider2D other);
    public abstract void OnExit(Collider2D other);
}
   
[RequireComponent(typeof(Collider2D))]
public class ActivationTrigger : MonoBehaviour {

    public List<ActivationResponder>    responders;
  
    /// <summary>
    /// The collider is forced into trigger mode at wake, so overlaps raise the trigger callbacks
    /// below instead of physical collisions.
    /// </summary>
    void Awake() {
        GetComponent<Collider2D>().isTrigger = true;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Responders run in list order, and an empty list makes each callback do nothing.
        foreach(ActivationResponder activationResponder in responders)
        {
            activationResponder.OnEnter(other);
        }
    }
    
    /// <summary>
    /// Unity calls this on every physics step while the other collider keeps overlapping.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        foreach(ActivationResponder activationResponder in responders)
        {
            activationResponder.OnStay(other);
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        foreach(ActivationResponder activationResponder in responders)
        {
            activationResponder.OnExit(other);
        }
    }
}
