// Stand-in for UnityEngine.UI's graphics (Unity engine): Graphic, MaskableGraphic, Image, RawImage. Nothing
// is drawn; each keeps its colour and picture, and Image.SetNativeSize sizes it to its sprite.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        float m_FillAmount = 1f;

        public Sprite sprite { get; set; }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

        public void SetNativeSize()
        {
            if (sprite != null && rectTransform != null) rectTransform.sizeDelta = sprite.rect.size;
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }
}
