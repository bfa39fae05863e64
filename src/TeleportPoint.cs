/*
 * Holds a pair of teleport transforms, each with a facing picked in the inspector from Right or
 * Left. The dropdown list is built once, in the static constructor.
 */
using UnityEngine;

public class TeleportPoint : MonoBehaviour {
    public Transform p1, p2;
    [Sirenix.OdinInspector.ValueDropdown("Facings")]
    public Vector2 p1facing = Vector2.right;
    [Sirenix.OdinInspector.ValueDropdown("Facings")]
    public Vector2 p2facing = Vector2.left;

    private static Sirenix.OdinInspector.ValueDropdownList<Vector2> Facings;

    static TeleportPoint() {
        var items = new Sirenix.OdinInspector.ValueDropdownList<Vector2>();
        items.Add("Right", Vector2.right);
        items.Add("Left", Vector2.left);
        Facings = items;
    }
}
