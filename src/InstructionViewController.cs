/*
 * Sets the instruction text and shows or hides the hint image, which is hidden by default.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class InstructionViewController : MonoBehaviour
{
    public Image hint;
    public TextMeshProUGUI text;
    public CanvasGroup canvasGroup;

    public void SetText(string message, bool showHint = false)
    {
        text.text = message;
        hint.gameObject.SetActive(showHint);
    }
}
