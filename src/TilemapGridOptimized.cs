/*
 * Keeps a tilemap grid alive across scene loads and switches its rendering and physics together.
 * Awake keeps the object across loads, registers it with Bootstrap for teardown, and then
 * generates the grassland and desert composite collider shapes. Enable and Disable toggle every
 * listed renderer along with both rigidbodies' simulation. The rigidbody helpers are also exposed
 * as inspector buttons.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class TilemapGridOptimized : MonoBehaviour
{
    [SerializeField]
    private TilemapRenderer[] tilemapRenderers = null;

    [SerializeField]
    private TilemapCollider2D grasslandTilemapCollider = null;

    [SerializeField]
    private TilemapCollider2D desertTilemapCollider = null;

    [SerializeField]
    private CompositeCollider2D grasslandCompositeCollider = null;

    [SerializeField]
    private CompositeCollider2D desertCompositeCollider = null;

    [SerializeField]
    private Rigidbody2D grasslandRigidbody = null;

    [SerializeField]
    private Rigidbody2D desertRigidbody = null;

    private void Awake()
    {
        // Because the object outlives scene changes, it is also handed to Bootstrap for teardown.
        DontDestroyOnLoad(gameObject);
        Bootstrap.RegisterObjectForTearDown(gameObject);
        // Each composite collider's geometry is generated from its tilemap source colliders once,
        // at startup.
        grasslandCompositeCollider.GenerateGeometry();
        desertCompositeCollider.GenerateGeometry();
    }

    [Sirenix.OdinInspector.Button()]
    public void Enable()
    {
        // Physics is switched before the renderers, so collisions come back together with the
        // visible tiles.
        EnableRigidbody();
        // Every entry in tilemapRenderers must be assigned, because a null slot throws here.
        foreach (var key in tilemapRenderers)
        {
            key.enabled = true;
        }
    }

    [Sirenix.OdinInspector.Button()]
    public void Disable()
    {
        DisableRigidbody();
        foreach (var key in tilemapRenderers)
        {
            key.enabled = false;
        }
    }

    [Sirenix.OdinInspector.Button()]
    void EnableRigidbody()
    {
        grasslandRigidbody.simulated = true;
        desertRigidbody.simulated = true;
    }

    [Sirenix.OdinInspector.Button()]
    void DisableRigidbody()
    {
        // With simulated off, each body and its attached colliders drop out of the physics
        // simulation, so the tiles stop colliding while hidden.
        grasslandRigidbody.simulated = false;
        desertRigidbody.simulated = false;
    }
}
