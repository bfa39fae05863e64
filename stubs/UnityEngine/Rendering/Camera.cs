// Stand-in for UnityEngine.Camera (Unity engine): draws nothing, but answers the conversions between
// world, viewport and screen points from its transform, field of view (or orthographic size) and the
// screen or target texture size. Camera.main is the enabled camera tagged MainCamera.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public RenderTexture targetTexture { get; set; }

        public int pixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
        public int pixelHeight => targetTexture != null ? targetTexture.height : Screen.height;
        /// <summary>
        /// Read-only here and always taken from the pixel size; Unity's aspect can also be set.
        /// </summary>
        public float aspect => pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight;

        public static Camera main
        {
            get
            {
                foreach (Object o in EngineLoop.FindLive(typeof(Camera)))
                {
                    var cam = (Camera)o;
                    if (cam.enabled && cam.CompareTag("MainCamera")) return cam;
                }
                return null;
            }
        }

        float HalfHeightAt(float distance)
        {
            return orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * distance;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeightAt(l.z);
            if (h == 0f) return new Vector3(0.5f, 0.5f, l.z);
            return new Vector3(0.5f + 0.5f * l.x / (h * aspect), 0.5f + 0.5f * l.y / h, l.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float h = HalfHeightAt(position.z);
            var l = new Vector3((position.x - 0.5f) * 2f * h * aspect, (position.y - 0.5f) * 2f * h, position.z);
            return transform.position + transform.rotation * l;
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 near = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 far = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
            return new Ray(near, far - near);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return ViewportPointToRay(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));
        }
    }
}
