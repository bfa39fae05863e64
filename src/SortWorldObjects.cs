/*
 * Runs once at Start. Child sprites on the World or Clouds layer get a sorting order from their
 * world y and are tilted to the main camera's x rotation. World sorting groups get a y-based order
 * only. Children that move later keep their starting order.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class SortWorldObjects : MonoBehaviour
{
    private void Start()
    {
        var spriteRenderers = gameObject.GetComponentsInChildren<SpriteRenderer>();
        foreach(SpriteRenderer sr in spriteRenderers)
        {
            if(sr.sortingLayerID == Constants.SortingLayer.World || sr.sortingLayerID == Constants.SortingLayer.Clouds)
            {
                sr.sortingOrder = Formula.GetSortingOrder(sr.transform.position.y);

                Vector3 eulerAngles = sr.transform.eulerAngles;
                // Only the x angle is copied, so each sprite tilts with the camera while keeping
                // its own y and z rotation.
                eulerAngles.x = Camera.main.transform.localEulerAngles.x;
                sr.transform.eulerAngles = eulerAngles;
            }
        }

        var sortingGroups = gameObject.GetComponentsInChildren<SortingGroup>();
        foreach(SortingGroup sg in sortingGroups)
        {
            if(sg.sortingLayerID == Constants.SortingLayer.World)
            {
                sg.sortingOrder = Formula.GetSortingOrder(sg.transform.position.y);
            }
        }
    }
}
