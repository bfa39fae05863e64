/*
 * Logs the component's enabled flag when it is enabled or disabled, and logs each 2D trigger entry
 * and exit.
 */
using UnityEngine;

public class TriggerExperiment : MonoBehaviour
{
    void OnEnable() 
    {
        Debug.Log(enabled);
    }
    void OnDisable()
    {
        Debug.Log(enabled);
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("enter");
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        Debug.Log("exit");
    }
}
