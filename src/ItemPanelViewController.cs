/*
 * Shows a popup for one equipment item or spell with its icon, name, description and stats, then
 * slides the panel in and animates any level gain. Initialize must run first so the container's
 * resting height is known. A SetData overload is called before Show: it finds the matching owned
 * equipment or attained spell in the shared game state, fills the widgets with pre-upgrade values
 * and stores the upgraded ones. Show slides the container up and then runs the matching level-up
 * animation; when that ends, or shortly after if there is nothing to animate,
 * CleanUpAfterAnimationSequence opens input, and a Submit or left click hides the panel.
 */
using CatQuest.Data;
using DG.Tweening;
using Gardaro.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Item Panel View Controller.
/// </summary>
public class ItemPanelViewController : BasePanelViewController, IPointerClickHandler
{
	// Editor fields.

	[SerializeField] private TextMeshProUGUI itemName = null;
	[SerializeField] private Image itemImage = null;
	[SerializeField] private TextMeshProUGUI itemLevel = null;
	[SerializeField] private TextMeshProUGUI levelText = null;
	[SerializeField] private RectTransform levelGroup = null;
	[SerializeField] private Image buttonHint = null;

	/// <summary>
	/// Stat rows by slot: 0 to 3 show attack, defence, health and magic for equipment, in the order
	/// SetData fills the stat arrays, and 4 shows the single spell stat, so at least five entries
	/// are needed.
	/// </summary>
	[SerializeField] private System.Collections.Generic.List<IconText> iconTexts = null;
	[SerializeField] private TextMeshProUGUI passiveText = null;
	[SerializeField] private CanvasGroup passiveGroup = null;
	[SerializeField] private StaticAnimation arrowAnimation = null;

	/// <summary>
	/// Panel body that Show moves from startYPosition up to the resting height recorded by
	/// Initialize, over movementDuration seconds.
	/// </summary>
	[Sirenix.OdinInspector.BoxGroup("Animation Stuff")]
	public GameObject container;

	[Sirenix.OdinInspector.BoxGroup("Animation Stuff")]
	public float startYPosition;

	[Sirenix.OdinInspector.BoxGroup("Animation Stuff")]
	public float movementDuration;

	public Color baseLevelColor;
	public Color baseStatColor;
	public Color increasedLevelColor;
	public Color increasedStatColor;
	public Color decreasedStatColor;

	private float endYPosition;
	/// <summary>
	/// Stat values before and after an upgrade, indexed like the first four iconTexts; spells use
	/// only slot 0.
	/// </summary>
	private int[] baseStats = new int[4];
	private int[] newStats = new int[4];
	private Equipment equipment;
	private SpellAttained spell;
	/// <summary>
	/// Tells Show which level-up animation to run; set by whichever SetData overload ran last.
	/// </summary>
	private bool isEquipmentDataSet = true;
	/// <summary>
	/// Gate for Submit and clicks; Show clears it and only CleanUpAfterAnimationSequence sets it
	/// again.
	/// </summary>
	private bool allowInput;
	private bool hasAnimation;
	/// <summary>
	/// Level tween returned by AnimateLevel, or null once it has completed.
	/// </summary>
	private Sequence itemLevelSequence;

	// Public methods.

	/// <summary>
	/// Initialize the panel.
	/// </summary>
	public void Initialize()
	{
		baseCanvas.enabled = false;
		baseCanvasGroup.alpha = 0f;
		baseCanvasGroup.interactable = false;

		// Records the resting height before any Show moves the container, so this must run before
		// the first Show.
		endYPosition = container.transform.localPosition.y;
	}

	private void EquipmentLevelUpAnimation()
	{
		// No level gained: no sequence starts here, and Show's own trailing step opens input
		// instead.
		if (equipment.level == equipment.prevLevel)
		{
			return;
		}

		for (int i = 0; i < 4; i++)
		{
			var iconText = iconTexts[i];
			// Each row tweens from its base value to the upgraded one, tinted with the decrease
			// colour for negative results and the increase colour otherwise.
			iconText.SetTextAnimated(newStats[i].ToString(), .5f, baseStatColor, newStats[i] < 0 ? decreasedStatColor : increasedStatColor);
		}
		// The level text changes after a half-second delay, and its completion reopens input.
		itemLevelSequence = AnimateLevel(equipment.level, .5f, .5f, baseLevelColor, increasedLevelColor, CleanUpAfterAnimationSequence);
	}

	private void SpellLevelUpAnimation()
	{
		// Spells animate slot 4 from baseStats[0] to newStats[0] whenever Show reaches this step.
		var iconText = iconTexts[4];
		iconText.SetTextAnimated(newStats[0].ToString(Utils.plusMinusPercentageStringFormat), .5f, baseStatColor, increasedStatColor);
		itemLevelSequence = AnimateLevel(spell.level, .5f, .5f, baseLevelColor, increasedLevelColor, CleanUpAfterAnimationSequence);
	}

	private void EndAnimation()
	{
		for (int i = 0; i < 4; i++)
		{
			var iconText = iconTexts[i];
			iconText.EndAnimation();
		}
		// Kill(true) jumps the level sequence to its end before killing it, so interrupting leaves
		// final values rather than halfway ones.
		itemLevelSequence?.Kill(true);
		itemLevel.DOKill();
	}

	public void SetData(EquipmentItemData equipmentData)
	{
		// Stops a slide still running from an earlier Show and finishes any stat animation, so old
		// tweens cannot overwrite the new data.
		container.transform.DOKill();
		EndAnimation();

		var equipment = FindEquipmentByData(equipmentData);

		isEquipmentDataSet = true;
		this.equipment = equipment;
		var data = equipment.itemData;
		itemImage.sprite = data.icon;
		itemImage.SetNativeSize();
		itemName.SetTranslatedText(LocalizationHelper.GetEquipmentName(equipment.itemData));
		itemLevel.color = baseLevelColor;
		levelText.color = baseLevelColor;
		var passive = LocalizationHelper.GetEquipmentPassiveDescription(equipmentData);
		// An empty passive description hides the passive block through its alpha.
		if (string.IsNullOrEmpty(passive))
		{
			passiveGroup.alpha = 0f;
		}
		else
		{
			passiveGroup.alpha = 1f;
			passiveText.SetTranslatedText(passive);
		}

		// Per-stat growth multipliers from the shared game config go into
		// Formula.GetEquipmentStatValue along with the item's base stat and a level.
		var gameConfigData = Contexts.sharedInstance.config.gameConfig.value;
		float attackGrowth = gameConfigData.equipmentAttackGrowthMultiplier;
		float defenceGrowth = gameConfigData.equipmentDefenseGrowthMultiplier;
		float healthGrowth = gameConfigData.equipmentHealthGrowthMultiplier;
		float magicGrowth = gameConfigData.equipmentMagicGrowthMultiplier;

		// if upgraded for that run, also set data for new stats
		if (equipment.level == equipment.prevLevel)
		{
			baseStats[0] = Formula.GetEquipmentStatValue(data.attack, attackGrowth, equipment.level);
			baseStats[1] = Formula.GetEquipmentStatValue(data.defence, defenceGrowth, equipment.level);
			baseStats[2] = Formula.GetEquipmentStatValue(data.health, healthGrowth, equipment.level);
			baseStats[3] = Formula.GetEquipmentStatValue(data.magic, magicGrowth, equipment.level);
			itemLevel.text = equipment.level.ToString();
		}
		else
		{
			// Upgraded this run: the panel first shows prevLevel values and level text, and
			// newStats holds the targets the animation moves to.
			baseStats[0] = Formula.GetEquipmentStatValue(data.attack, attackGrowth, equipment.prevLevel);
			baseStats[1] = Formula.GetEquipmentStatValue(data.defence, defenceGrowth, equipment.prevLevel);
			baseStats[2] = Formula.GetEquipmentStatValue(data.health, healthGrowth, equipment.prevLevel);
			baseStats[3] = Formula.GetEquipmentStatValue(data.magic, magicGrowth, equipment.prevLevel);

			newStats[0] = Formula.GetEquipmentStatValue(data.attack, attackGrowth, equipment.level);
			newStats[1] = Formula.GetEquipmentStatValue(data.defence, defenceGrowth, equipment.level);
			newStats[2] = Formula.GetEquipmentStatValue(data.health, healthGrowth, equipment.level);
			newStats[3] = Formula.GetEquipmentStatValue(data.magic, magicGrowth, equipment.level);

			itemLevel.text = equipment.prevLevel.ToString();
		}

		for (int i = 0; i < 4; i++)
		{
			var iconText = iconTexts[i];
			// A stat that is zero at the shown level hides its row; an item with no magic shows
			// only three rows.
			iconText.gameObject.SetActive(!(baseStats[i] == 0));
			iconText.SetTextColor(baseStatColor);
			iconText.SetText(baseStats[i].ToString());
		}

		// always hide spell stat
		iconTexts[4].gameObject.SetActive(false);

		// Decides whether Show adds its own delayed cleanup step.
		hasAnimation = equipment.level != equipment.prevLevel;
	}

	public void SetData(SpellData spellData)
	{
		container.transform.DOKill();
		EndAnimation();

		spell = FindSpellAttainedByData(spellData);

		isEquipmentDataSet = false;
		itemImage.sprite = spellData.icon;
		itemImage.SetNativeSize();
		itemName.SetTranslatedText(LocalizationHelper.GetSpellName(spellData));
		itemLevel.color = baseLevelColor;
		levelText.color = baseLevelColor;
		passiveGroup.alpha = 1f;
		passiveText.SetTranslatedText(LocalizationHelper.GetSpellDescription(spellData));

		var instantEffect = spellData.GetPrimaryEffect();
		
		// The spell is shown one level below its current level and animated up to it, so a level 1
		// spell starts from level 0's value.
		baseStats[0] = Utils.GetCurrentSpellStatValue(instantEffect, spell.level - 1);
		newStats[0] = Utils.GetCurrentSpellStatValue(instantEffect, spell.level);
		itemLevel.text = (spell.level - 1).ToString();
		
		var iconText = iconTexts[4];
		iconText.gameObject.SetActive(true);
		iconText.SetTextColor(baseStatColor);
		iconText.SetText(baseStats[0].ToString(Utils.plusMinusPercentageStringFormat));
		iconText.SetIcon(spellData.statIcon);


		// always hide all icons aside from spell
		for (int i = 0; i < 4; i++)
		{
			iconText = iconTexts[i];
			iconText.gameObject.SetActive(false);
		}

		// Spells always animate, so Show adds no delayed cleanup and input waits for AnimateLevel
		// to finish.
		hasAnimation = true;
	}

	public override void Show()
	{
		baseCanvas.enabled = true;
		allowInput = false;

		var v3 = container.transform.localPosition;
		v3.y = startYPosition;
		container.transform.localPosition = v3;

		arrowAnimation.StartAnimation();

		// SetUpdate(true) runs these tweens on unscaled time, so the popup still animates when the
		// game's time scale is zero.
		var seq = DOTween.Sequence().SetUpdate(true);
		seq.AppendCallback(
			() =>
			{
				container.transform.DOLocalMoveY(endYPosition, movementDuration, false).SetUpdate(true).SetEase(Ease.OutBack);
			})
			.AppendInterval(.3f)
			.AppendCallback(
				() =>
				{
					// Runs 0.3 s after the slide starts, while the Ease.OutBack slide may still be
					// settling.
					if (isEquipmentDataSet)
					{
						EquipmentLevelUpAnimation();
					}
					else
					{
						SpellLevelUpAnimation();
					}
				});
		;

		// With nothing to animate, input opens 0.5 s after the level step, about 0.8 s after Show.
		if (!hasAnimation)
		{
			seq.AppendInterval(.5f)
			.AppendCallback(CleanUpAfterAnimationSequence);
		}

		Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.messagePanelAppearSFX);
	}

	public override void Hide()
	{
		base.Hide();
		arrowAnimation.EndAnimation();
	}

	public override void ProcessInput(int playerID, UIInputActions action)
	{
		if (!allowInput)
			return;
		
		// hide
		if (action == UIInputActions.Submit)
		{
			// While a level sequence is still held, a press finishes it; a later press hides the
			// panel.
			if (itemLevelSequence != null)
			{
				EndAnimation();
			}
			else
			{
				Hide();
			}
		}
	}

	/// <summary>
	/// Mouse counterpart of ProcessInput with the same gate and the same finish-then-hide rule,
	/// reacting only to the left button.
	/// </summary>
	public void OnPointerClick(PointerEventData eventData)
	{
		if (!allowInput)
			return;
		
		if (eventData.button == PointerEventData.InputButton.Left)
		{
			if (itemLevelSequence != null)
			{
				EndAnimation();
			}
			else
			{
				Hide();
			}
		}
	}

	// Private methods.

	private Sequence AnimateLevel(int value, float duration, float delay, Color fromColor, Color toColor, TweenCallback callback = null)
	{
		// After delay, levelGroup grows to 1.5x while both labels blend to toColor and itemLevel
		// types out value, then shrinks back in half the time; with 0.5 and 0.5 that is 0.5 + 0.5
		// + 0.25 = 1.25 s before callback runs.
		levelText.color = fromColor;
		itemLevel.color = fromColor;

		var seq = DOTween.Sequence().SetUpdate(true);
		seq.AppendInterval(delay);
		seq.Append(levelGroup.DOScale(new Vector3(1.5f, 1.5f, 1f), duration).SetEase(Ease.InOutExpo));
		seq.Join(levelText.DOBlendableColor(toColor, duration));
		seq.Join(itemLevel.DOBlendableColor(toColor, duration));
		
		seq.Join(itemLevel.DOText(value.ToString(), duration));
		seq.Append(levelGroup.DOScale(new Vector3(1f, 1f, 1f), duration * .5f).SetEase(Ease.Linear));

		if (callback != null)
		{
			seq.OnComplete(callback);
		}

		seq.Play();
		return seq;
	}

	/// <summary>
	/// Linear search of the player's equipment list for the entry holding this item data; returns
	/// null if none matches.
	/// </summary>
	private Equipment FindEquipmentByData(EquipmentItemData data)
	{
		var equipmentList = Contexts.sharedInstance.gameState.equipmentList.value;
		foreach (var equipment in equipmentList)
		{
			if (equipment.itemData == data)
				return equipment;
		}

		return null;
	}

	/// <summary>
	/// Same lookup over the attained spells list, matching on each entry's data.
	/// </summary>
	private SpellAttained FindSpellAttainedByData(SpellData data)
	{
		var spellsAttained = Contexts.sharedInstance.gameState.spellsAttainedList.value;
		foreach (var spellAttained in spellsAttained)
		{
			if (spellAttained.data == data)
				return spellAttained;
		}

		return null;
	}

	/// <summary>
	/// Completion step for both paths: drops the finished sequence so the next press hides the
	/// panel, and reopens input.
	/// </summary>
	private void CleanUpAfterAnimationSequence()
	{
		itemLevelSequence = null;
		allowInput = true;
	}
}
