// Stand-in for Com.LuisPedroFonseca.ProCamera2D.ProCamera2D (ProCamera2D camera rig): the
// scene's camera rig as src drives it. It keeps its camera targets, offsets and follow flags as
// values and works out the targets' mid point; it does no smoothing, framing or other camera work.
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2D : MonoBehaviour
    {
        static ProCamera2D instance;

        readonly List<CameraTarget> cameraTargets = new List<CameraTarget>();
        Camera gameCamera;

        /// <summary>The rig in the scene, or a new one when the scene has none.</summary>
        public static ProCamera2D Instance
        {
            get
            {
                if (instance == null) instance = FindObjectOfType<ProCamera2D>();
                if (instance == null) instance = new GameObject("ProCamera2D").AddComponent<ProCamera2D>();
                return instance;
            }
        }

        /// <summary>The camera on the rig's object.</summary>
        public Camera GameCamera
        {
            get
            {
                if (gameCamera == null) gameCamera = GetComponent<Camera>();
                if (gameCamera == null) gameCamera = gameObject.AddComponent<Camera>();
                return gameCamera;
            }
        }

        public float OffsetX { get; set; }
        public float OffsetY { get; set; }
        public bool IsRelativeOffset { get; set; }
        public bool FollowHorizontal { get; set; }
        public bool FollowVertical { get; set; }

        public Vector3 TargetsMidPoint { get; private set; }

        public CameraTarget AddCameraTarget(Transform targetTransform, float targetInfluenceH = 1f, float targetInfluenceV = 1f, float duration = 0f)
        {
            var target = new CameraTarget { TargetTransform = targetTransform, TargetInfluenceH = targetInfluenceH, TargetInfluenceV = targetInfluenceV };
            cameraTargets.Add(target);
            return target;
        }

        public void RemoveCameraTarget(Transform targetTransform, float duration = 0f)
        {
            cameraTargets.RemoveAll(t => t.TargetTransform == targetTransform);
        }

        public void RemoveAllCameraTargets(float duration = 0f)
        {
            cameraTargets.Clear();
        }

        public CameraTarget GetCameraTarget(Transform targetTransform)
        {
            return cameraTargets.Find(t => t.TargetTransform == targetTransform);
        }

        public void AdjustCameraTargetInfluence(CameraTarget cameraTarget, float targetInfluenceH, float targetInfluenceV, float duration = 0f)
        {
            if (cameraTarget == null) return;
            cameraTarget.TargetInfluenceH = targetInfluenceH;
            cameraTarget.TargetInfluenceV = targetInfluenceV;
        }

        /// <summary>
        /// The targets' positions averaged by their influences, horizontal and vertical apart; with no
        /// influence on an axis that axis keeps its last value.
        /// </summary>
        public void RecalculateTargetsMidPoint()
        {
            Vector3 mid = TargetsMidPoint;
            float sumX = 0f, sumY = 0f, weightH = 0f, weightV = 0f;
            foreach (CameraTarget t in cameraTargets)
            {
                if (t.TargetTransform == null) continue;
                Vector3 p = t.TargetTransform.position;
                sumX += p.x * t.TargetInfluenceH;
                sumY += p.y * t.TargetInfluenceV;
                weightH += t.TargetInfluenceH;
                weightV += t.TargetInfluenceV;
            }
            if (weightH > 0f) mid.x = sumX / weightH;
            if (weightV > 0f) mid.y = sumY / weightV;
            TargetsMidPoint = mid;
        }

        /// <summary>One step of the rig; the stand-in only brings the mid point up to date.</summary>
        public void Move(float deltaTime)
        {
            RecalculateTargetsMidPoint();
        }

        public void CenterOnTargets()
        {
            RecalculateTargetsMidPoint();
            Vector3 position = TargetsMidPoint;
            position.y += OffsetY;
            MoveCameraInstantlyToPosition(position);
        }

        /// <summary>Puts the camera at the position's x and y, keeping its depth.</summary>
        public void MoveCameraInstantlyToPosition(Vector3 position)
        {
            Transform cameraTransform = GameCamera.transform;
            cameraTransform.position = new Vector3(position.x, position.y, cameraTransform.position.z);
        }

        /// <summary>The stand-in keeps no movement state (no smoothing velocity) to reset.</summary>
        public void ResetMovement()
        {
        }
    }

    public class CameraTarget
    {
        internal Transform TargetTransform;
        internal float TargetInfluenceH = 1f;
        internal float TargetInfluenceV = 1f;
    }
}
