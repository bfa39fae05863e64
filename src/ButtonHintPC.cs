/*
 * Shows one input hint as a sprite with an optional text label, shown or hidden by toggling its
 * GameObject. Each SetData overload picks a sprite, resizes the Image to that sprite's native size
 * and writes the label. The string overload uses the generic key sprite, the Sprite overload takes
 * any glyph and clears the label, and the Rewired overload turns a bound key or mouse element into
 * a short label or a dedicated glyph. Every path except an animated glyph first stops the
 * StaticAnimation and restores its native scale, so a hint reused after an animated glyph does not
 * stay animated or scaled.
 */
using System;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using CatQuest.Data;

public class ButtonHintPC : MonoBehaviour
{
    public Image image;
    public TextMeshProUGUI textMesh;

    [SerializeField]
    private StaticAnimation animator;

    private void Awake()
    {
        if(!animator)
        {
            animator = GetComponent<StaticAnimation>();
        }
    }

    /// <summary>
    /// Puts a free text label over the plain key sprite, for hints that are not built from a
    /// Rewired binding.
    /// </summary>
    public void SetData(string buttonText)
    {
        // An earlier animated SetData call may have left the animation running or the scale
        // changed, so both are reset before the sprite is swapped.
        animator.EndAnimation();
        animator.ReturnNativeScale();
        image.sprite = ControllerGlyphs.Instance.keySprite;
        image.SetNativeSize();
        textMesh.text = buttonText;
    }

    /// <summary>
    /// Shows a ready glyph with no label. Only this overload can start the animation; when
    /// isAnimated is false it resets the animation like the other overloads.
    /// </summary>
    public void SetData(Sprite glyph, bool isAnimated = false)
    {
        if(isAnimated)
        {
            animator.StartAnimation();
        }
        else
        {
            animator.EndAnimation();
            animator.ReturnNativeScale();
        }
        image.sprite = glyph;
        image.SetNativeSize();
        textMesh.text = string.Empty;        
    }

    /// <summary>
    /// Builds the hint for one Rewired binding in two steps. First the key code chooses a short
    /// label over the generic key sprite, or an arrow sprite with no label for the arrow keys.
    /// Then, for a mouse map, the element name can replace both.
    /// </summary>
    public void SetData(ActionElementMap aem)
    {
        var kc = aem.keyCode;
        // Only the digit cases below use this, taking its last character.
        var keyString = kc.ToString();
        animator.EndAnimation();
        animator.ReturnNativeScale();
        var key = string.Empty;
        // This is the default sprite; only the arrow cases and the mouse branch below replace it.
        image.sprite = ControllerGlyphs.Instance.keySprite;
        var monospace = false;
        switch (kc)
        {
            case KeyCode.None:
                key = "NONE";
                break;

            case KeyCode.Return:
                key = "ENT";
                break;

            case KeyCode.Escape:
                key = "ESC";
                monospace = true;
                break;
            case KeyCode.Tab:
                key = "TAB";
                break;
            case KeyCode.Alpha0:
            case KeyCode.Alpha1:
            case KeyCode.Alpha2:
            case KeyCode.Alpha3:
            case KeyCode.Alpha4:
            case KeyCode.Alpha5:
            case KeyCode.Alpha6:
            case KeyCode.Alpha7:
            case KeyCode.Alpha8:
            case KeyCode.Alpha9:
                // Alpha key names end in their digit, so KeyCode.Alpha7 gives "Alpha7" and the
                // label "7".
                key = keyString.Substring(keyString.Length - 1);
                break;
            case KeyCode.Space:
                key = "SPC";
                break;
            case KeyCode.Backspace:
                key = "BkSp";
                monospace = true;
                break;
            case KeyCode.LeftShift:
            case KeyCode.RightShift:
                key = "SHFT";
                monospace = true;
                break;
            case KeyCode.LeftControl:
            case KeyCode.RightControl:
                key = "CTRL";
                monospace = true;
                break;
            // Each arrow case clears the label after setting it, so arrow keys show only their
            // arrow sprite with empty text.
            case KeyCode.UpArrow:
                key = "Up";
                monospace = true;
                key = string.Empty;
                image.sprite = ControllerGlyphs.Instance.KeyUpArrowSprite;
                break;
            case KeyCode.DownArrow:
                key = "Down";
                monospace = true;
                key = string.Empty;
                image.sprite = ControllerGlyphs.Instance.KeyDownArrowSprite;
                break;
            case KeyCode.RightArrow:
                key = "Right";
                monospace = true;
                key = string.Empty;
                image.sprite = ControllerGlyphs.Instance.KeyRightArrowSprite;
                break;
            case KeyCode.LeftArrow:
                key = "Left";
                monospace = true;
                key = string.Empty;
                image.sprite = ControllerGlyphs.Instance.KeyLeftArrowSprite;
                break;
            case KeyCode.CapsLock:
                key = "CAPS";
                monospace = true;
                break;
            case KeyCode.BackQuote:
                key = "~";
                break;
            case KeyCode.LeftCommand:
            case KeyCode.RightCommand:
                {
                    // The label depends on the configured platform: "WIN" on Windows and "LCM" on
                    // macOS. On any other platform key stays empty, so the key sprite shows with
                    // no text.
                    var platform = Contexts.sharedInstance.config.platform.value;
                    if (platform == Platform.Windows)
                    {
                        key = "WIN";
                    }
                    else if (platform == Platform.MacOS)
                    {
                        key = "LCM";
                    }
                    break;
                }
            case KeyCode.LeftAlt:
            case KeyCode.RightAlt:
                key = "ALT";
                break;
            case KeyCode.Comma:
                key = ",";
                break;
            case KeyCode.Period:
                key = ".";
                break;
            case KeyCode.Slash:
                key = "/";
                break;
            case KeyCode.Semicolon:
                key = ";";
                break;
            case KeyCode.Quote:
                key = "'";
                break;
            case KeyCode.LeftBracket:
                key = "[";
                break;
            case KeyCode.RightBracket:
                key = "]";
                break;
            case KeyCode.Backslash:
                key = "\\";
                break;
            case KeyCode.Minus:
                key = "-";
                break;
            case KeyCode.Equals:
                key = "=";
                break;
            case KeyCode.Insert:
                key = "INS";
                break;
            case KeyCode.Delete:
                key = "DEL";
                break;
            case KeyCode.Home:
                key = "HOME";
                break;
            case KeyCode.End:
                key = "END";
                break;
            case KeyCode.PageUp:
                key = "PgUp";
                break;
            case KeyCode.PageDown:
                key = "PgDn";
                break;
            case KeyCode.ScrollLock:
                key = "ScLk";
                break;
            case KeyCode.Pause:
                key = "Pause";
                break;
            case KeyCode.Numlock:
                key = "NmLk";
                break;
            case KeyCode.KeypadMultiply:
                key = "*";
                break;
            case KeyCode.KeypadMinus:
                key = "N -";
                break;
            case KeyCode.KeypadPlus:
                key = "N +";
                break;
            case KeyCode.KeypadPeriod:
                key = "N .";
                break;
            case KeyCode.Keypad0:
            case KeyCode.Keypad1:
            case KeyCode.Keypad2:
            case KeyCode.Keypad3:
            case KeyCode.Keypad4:
            case KeyCode.Keypad5:
            case KeyCode.Keypad6:
            case KeyCode.Keypad7:
            case KeyCode.Keypad8:
            case KeyCode.Keypad9:
                // Same last-character step as the Alpha keys, with a prefix: KeyCode.Keypad4 gives
                // "Keypad4" and the label "N 4".
                key = "N " + keyString.Substring(keyString.Length - 1);
                break;
            case KeyCode.KeypadEnter:
                key = "N Ent";
                break;
            case KeyCode.Clear:
                key = "CLR";
                break;
            // Any key not listed uses its upper-cased KeyCode name, so KeyCode.F5 gives "F5" and
            // KeyCode.A gives "A"; long names are shown in full.
            default:
                key = kc.ToString().ToUpper();
                break;

        }

        // This runs after the key switch, so for a mouse map it overrides that result. Matching is
        // on Rewired element name strings, and a name not listed keeps the label and sprite from
        // the key switch.
        if (aem.controllerMap.controllerType == ControllerType.Mouse)
        {
            switch (aem.elementIdentifierName)
            {
                case "Left Mouse Button":
                    image.sprite = ControllerGlyphs.Instance.lmbSprite;
                    key = string.Empty;
                    break;
                case "Right Mouse Button":
                    image.sprite = ControllerGlyphs.Instance.rmbSprite;
                    key = string.Empty;
                    break;
                case "Mouse Button 3":
                    image.sprite = ControllerGlyphs.Instance.wmbSprite;
                    key = string.Empty;
                    break;
                case "Mouse Wheel Up":
                    image.sprite = ControllerGlyphs.Instance.wmbUpSprite;
                    key = string.Empty;
                    break;
                case "Mouse Wheel Down":
                    image.sprite = ControllerGlyphs.Instance.wmbDownSprite;
                    key = string.Empty;
                    break;
                // The extra buttons keep the sprite chosen by the key switch and take the last
                // character of the name, so "Mouse Button 6" becomes "MB6".
                case "Mouse Button 4":
                case "Mouse Button 5":
                case "Mouse Button 6":
                case "Mouse Button 7":
                case "Mouse Button 8":
                case "Mouse Button 9":
                    key = "MB" + aem.elementIdentifierName.Substring(aem.elementIdentifierName.Length - 1);
                    break;
            }
        }

        // Resizing comes after every sprite choice above, so the Image matches whichever sprite
        // was set last.
        image.SetNativeSize();
        textMesh.text = key;
    }

    /// <summary>
    /// Visibility is the GameObject's active state, so while the hint is hidden its components
    /// receive no Update calls.
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
