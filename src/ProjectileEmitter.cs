/*
 * Empty component marked to run in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ProjectileEmitter : MonoBehaviour
{
    public ProjectileEmitter()
    {

    }
}
