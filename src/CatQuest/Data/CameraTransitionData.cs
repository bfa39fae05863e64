/*
 * Asset describing a screen transition: an inspector-hidden shader effect, a colour, a duration
 * and a texture shown only when IsUsingTextureTransition holds.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using Sirenix.OdinInspector;
using UnityEngine;

namespace CatQuest.Data
{
    [System.Serializable]
    [CreateAssetMenu(menuName = "CatQuest/Data/Camera/Transitions", fileName = "Assets/CQ2/Data/Camera/Transitions/NewCameraTransition")]
    public class CameraTransitionData : ScriptableObject
    {
        [HideInInspector]
        public TransitionsFXShaders transition;
        [ShowIf("IsUsingTextureTransition")]
        public Texture texture;
        public Color color;
        public float duration;
    }
}
