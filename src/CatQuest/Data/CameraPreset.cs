/*
 * Asset describing a camera setup: rotation, field of view, a 2D offset, an auto field-of-view
 * switch and a set of UI scale factors.
 */
using UnityEngine;

namespace CatQuest.Data
{
    [System.Serializable]
    [CreateAssetMenu(menuName = "CatQuest/Data/Camera/Preset", fileName = "Assets/CQ2/Data/Camera/Presets/NewCameraPreset")]
    public class CameraPreset : ScriptableObject
    {
        [System.Serializable]
        public class UIScale
        {
            /// <summary>
            /// Each scale defaults to 1 until set in the asset.
            /// </summary>
            public float skillUI = 1f;
            public float playerHUD = 1f;
            public float worldButton = 1f;
            public float inventoryButton = 1f;
            public float menus = 1f;
            public float panels = 1f;
            public float keyart = 1f;
        }

        public Vector3 rotation;
        public int fieldOfView;
        public Vector2 offset;
        public UIScale uiScales;
        public bool autoFOV;
    }
}
