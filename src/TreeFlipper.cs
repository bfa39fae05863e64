/*
 * Mirrors a tree and its shadow once at Start, whenever the reference transform has a negative x
 * scale.
 */
using UnityEngine;

public class TreeFlipper : MonoBehaviour
{
    [SerializeField] Transform checkTransform;
    [SerializeField] Transform flipTransform;
    [SerializeField] SpriteRenderer tree;
    [SerializeField] SpriteRenderer shadow;

    void Start() {
        bool flip = checkTransform.localScale.x < 0;

        // The flip transform is optional, and without it only the shadow is mirrored.
        if (flipTransform != null)
        {
            var flipTransformScale = flipTransform.localScale;
            flipTransformScale.x *= flip ? -1 : 1;
            flipTransform.localScale = flipTransformScale;
            tree.flipX = flip;
        }

        // Negating the z part of the rotation quaternion mirrors the shadow's tilt, so a 20° z
        // rotation becomes -20°.
        var s = shadow.transform.localRotation;
        s.z *= flip ? -1 : 1;
        shadow.transform.localRotation = s;
    }
}
