/*
 * Copies the local Y scale into Z once on Awake, leaving X unchanged.
 */
using UnityEngine;

public class MatchScaleZtoY : MonoBehaviour
{
    private void Awake()
    {
        Vector3 lossyScale = transform.localScale;
        lossyScale.z = lossyScale.y;
        transform.localScale = lossyScale;
    }
}
