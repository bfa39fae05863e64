/*
 * On enable, copies the chosen axes of the ProCamera2D game camera's local rotation onto every
 * listed transform and sets the other axes to zero.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;


public class UseCameraRotation : MonoBehaviour
{
    public bool x, y, z;
    public Transform[] transforms;

    private void OnEnable()
    {
        var localRotation = ProCamera2D.Instance.GameCamera.transform.localEulerAngles;
        for (var i = 0; i < transforms.Length; i++)
        {
            transforms[i].localEulerAngles = new Vector3(x ? localRotation.x : 0, y ? localRotation.y : 0, z ? localRotation.z : 0);
        }
    }
}
