/*
 * Detaches this object from its parent at start while keeping its world position. It then sets the
 * sorting order of its sorting group and of each listed sprite from its world y.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class RootGameObject : MonoBehaviour
{
    [SerializeField]
    SortingGroup sortingGroup;
    [SerializeField]
    SpriteRenderer[] spriteRenderers;

    void Start()
    {
        transform.SetParent(null, true);
        if (sortingGroup != null)
            sortingGroup.sortingOrder = Formula.GetSortingOrder(transform.position.y);

        if (spriteRenderers != null)
        {
            foreach (SpriteRenderer spriteRenderer in spriteRenderers)
                spriteRenderer.sortingOrder = Formula.GetSortingOrder(transform.position.y);
        }
    }
}
