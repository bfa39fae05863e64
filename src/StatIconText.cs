/*
 * Icon-and-text pair whose setters write straight to the Image and the TextMeshPro label.
 * IsRightToLeft reads and writes the label's right-to-left flag.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class StatIconText : MonoBehaviour
{
    #region Fields

    [SerializeField]
    private Image icon;

    [SerializeField]
    private TextMeshProUGUI textMesh;

    #endregion

    /// <summary>
    /// No copy of the flag is stored, so reads reflect the label's current state.
    /// </summary>
    public bool IsRightToLeft
    {
        get { return textMesh.isRightToLeftText; }

        set { textMesh.isRightToLeftText = value; }
    }

    #region Methods
	
    public void SetIcon(Sprite sprite)
    {
        this.icon.sprite = sprite;
    }

    public void SetText(string text)
    {
        this.textMesh.text = text;
    }

    public void SetTextColor(Color color)
    {
        this.textMesh.color = color;
    }

    #endregion
}
