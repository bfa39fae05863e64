/*
 * On enable, copies the main camera's field of view onto this object's camera.
 */
using UnityEngine;


public class UseCameraFOV : MonoBehaviour
{
    private void OnEnable()
    {
        var camera = GetComponent<Camera>();
        camera.fieldOfView = UnityEngine.Camera.main.fieldOfView;
    }
}
