/*
 * An empty MonoBehaviour whose Awake and Start do nothing.
 */
using UnityEngine;

public class NXFileSystemTest : MonoBehaviour
{
    void Awake()
    {
    }

    void Start()
    {
    }
}
