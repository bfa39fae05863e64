/*
 * An empty component; its Start and Update do nothing.
 */
using Rewired;
using UnityEngine;

public class CloseButton : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {

    }

}
