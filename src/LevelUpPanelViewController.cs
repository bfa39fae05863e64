using CatQuest.Data;
using DG.Tweening;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Level Up Panel View Controller.
/// </summary>
public class LevelUpPanelViewController : BasePanelViewController
{
	public TextMeshProUGUI levelText;
	public int level;
	public CanvasGroup titleCanvasGroup;

	public override void Hide()
	{
		base.Hide();
	}

	[Sirenix.OdinInspector.Button]
	public override void Show()
	{
		titleCanvasGroup.alpha = 0f;
		baseCanvas.enabled = true;
		// level must be assigned before Show, as OnLevel in the master panel does.
		levelText.text = string.Format(ScriptLocalization.Script.LEVEL_FORMAT, level);

		var seq = DOTween.Sequence()
		.AppendCallback(
			() =>
			{
				// The title fades in at once; its fade-out waits 3 seconds, the same interval
				// after which Hide is called.
				UIUtils.FadeInCanvasGroup(titleCanvasGroup, delaySeconds: 3f);
			})
		.AppendInterval(3.0f)
		.AppendCallback(
			() =>
			{
				Hide();
			});
	}
}
