/*
 * Scrolls the renderer's main texture horizontally at a constant rate, computing the offset from
 * total elapsed time each frame.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using Vector3 = UnityEngine.Vector3;
using Vector2 = UnityEngine.Vector2;

public class WaterPlane : MonoBehaviour
{
    [SerializeField] float scrollSpeed;
    [SerializeField] Renderer renderer;
    void Update()
    {
        var offset = Time.time * scrollSpeed;
        renderer.material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
    }
}
