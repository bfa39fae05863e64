/*
 * Shows a stat's current value and, when it is nonzero, the change an upgrade would make. Both
 * numbers use signed formats from Utils, and the change is colored positive or negative.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeStatViewController : MonoBehaviour
{
	[SerializeField]
	private TextMeshProUGUI originalText;

	[SerializeField]
	private TextMeshProUGUI upgradeText;

	public Color positiveColor;

	public Color negativeColor;

	public Image originalIcon;

	public Image upgradeArrow;

	public void SetStats(int originalValue, int upgradeValue, bool usePercentageFormat = false)
	{
		string format = usePercentageFormat ? Utils.plusMinusPercentageStringFormat : Utils.plusMinusStringFormat;
		originalText.text = originalValue.ToString(format);
		// A zero change hides the change text and its arrow; the text is still written so it is
		// current if shown later. For example, (10, -2) shows the -2 in negativeColor.
		if (upgradeValue == 0)
		{
			upgradeText.gameObject.SetActive(false);
			upgradeArrow.gameObject.SetActive(false);
		}
		else
		{
			upgradeText.gameObject.SetActive(true);
			upgradeArrow.gameObject.SetActive(true);
			upgradeText.color = ((upgradeValue > 0) ? positiveColor : negativeColor);
		}
		upgradeText.text = upgradeValue.ToString(format);
	}

	public void SetOriginalValueColor(Color color)
	{
		originalText.color = color;
	}
}
