/*
 * Holds one player slot's chosen device kind and shows it as an icon. SetControllerType only
 * stores the value; the image changes only when UpdateView runs, so callers invoke the two in that
 * order.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;
using Rewired;

public class ControllerSelectWidget : MonoBehaviour
{
	[SerializeField] Image background;
	[SerializeField] Image controllerImage;
	[SerializeField] Image playerIcon;
	[SerializeField] Sprite keyboardAndMouseSprite;
	[SerializeField] Sprite gamepadSprite;

    public ControllerSelectControllerType controllerType { get; private set; }

    public void SetControllerType(ControllerSelectControllerType type)
    {
        this.controllerType = type;
    }

    public void UpdateView()
    {
        switch (controllerType)
        {
            case ControllerSelectControllerType.None:
                // None hides the image but leaves its last sprite in place.
                this.controllerImage.enabled = false;
                break;
            case ControllerSelectControllerType.KeyboardAndMouse:
                this.controllerImage.enabled = true;
                this.controllerImage.sprite = keyboardAndMouseSprite;
                break;
            case ControllerSelectControllerType.Gamepad:
                this.controllerImage.enabled = true;
                this.controllerImage.sprite = gamepadSprite;
                break;
            // Unlisted values leave the image exactly as it was.
            default:
                break;
        }
    }
}
