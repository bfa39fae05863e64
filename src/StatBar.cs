/*
 * Bar with a numeric label. The foreground fill is value divided by maxValue, clamped to the range
 * 0 to 1, and the label shows the value unless an override text is set. SetValues, SetText and
 * ClearText each refresh the view. SetNormalizedWidth sets the bar's right anchor to the given
 * fraction of its parent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Sigtrap.Relays;
using TMPro;

public class StatBar : MonoBehaviour
{
	#region Fields

	public int				value;
	
	public int				maxValue;

	[SerializeField] 
	private RectTransform	rectTransform;

	[SerializeField]
	private Image			icon;

	[SerializeField]
	private Image			backgroundBar;

	[SerializeField]
	private Image			foregroundBar;

	[SerializeField]
	private TextMeshProUGUI textMesh;

    private string overrideText;
    #endregion

    #region Methods

	public void SetValues(int value, int maxValue)
	{
		this.value = value;
		this.maxValue = maxValue;
		UpdateView();
	}

    public void SetText(string text)
    {
        this.overrideText = text;
        UpdateView();
    }

    public void ClearText()
    {
        this.overrideText = string.Empty;
		UpdateView();
    }

	public void SetTextColor(Color color)
	{
		this.textMesh.color = color;
	}

	public void SetNormalizedWidth(float value)
	{
		this.rectTransform.anchorMax = new Vector2(value, 0.5f);
	}

	private void UpdateView()
	{
		// For example, value 30 with maxValue 120 gives a fill of 0.25, and value 150 clamps to 1.
		this.foregroundBar.fillAmount	= Mathf.Clamp01(this.value / (float)this.maxValue);
        this.textMesh.text				= string.IsNullOrEmpty(this.overrideText) ? this.value.ToString() : this.overrideText;
	}
    #endregion
}
