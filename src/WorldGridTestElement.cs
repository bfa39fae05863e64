/*
 * Reports its transform position to the world grid, records whether its grid cell is active, and
 * draws a one-unit gizmo circle, blue when active and red otherwise.
 */
using UnityEngine;

public class WorldGridTestElement : MonoBehaviour, IWorldGridCellElement
{
    public WorldGridCell cell { get; set; }

    bool isActive;
    public Vector3 GetPosition() 
    {
        return transform.position;
    }

    public void OnGridCellBecameActive()
    {
        isActive = true;
    }

    public void OnGridCellBecameInactive()
    {
        isActive = false;
    }

    public void OnGridCellReset() { }


    void OnDrawGizmos()
    {
        DebugExtension.DrawCircle(
            transform.position,
            Vector3.back,
            isActive ? Color.blue : Color.red,
            1f);
    }

}
