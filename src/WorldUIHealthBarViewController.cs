/*
 * A pooled health bar for one monster. Initialize sizes it from the unit's size, sets the fill
 * without animation and subscribes to health changes, so later changes animate. It shows a pulsing
 * icon with a level label when the monster far outlevels the hero. OnReturnInstance undoes the
 * subscription and the tween.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Gardaro.Core;
using Com.LuisPedroFonseca.ProCamera2D;
using TMPro;
using I2.Loc;

public class WorldUIHealthBarViewController : PoolableMonoBehaviour, IHealthListener
{
	[SerializeField] private GameObject container;
	[SerializeField] private Image icon;
	[SerializeField] private ProgressBar progressBar;
	[SerializeField] private TextMeshProUGUI levelText;

	private RectTransform cachedIconRectTransform;
	private Vector3 cachedIconScale;
	private GameEntity e;

	protected internal override void OnCreateInstance()
	{
		cachedIconRectTransform = icon.GetComponent<RectTransform>();
		// The prefab's icon scale is cached once so OnGetInstance can restore it on each reuse.
		cachedIconScale = icon.transform.localScale;
	}

	protected internal override void OnGetInstance()
	{
		icon.enabled = false;
		levelText.enabled = false;
		cachedIconRectTransform.localScale = cachedIconScale;
	}

	protected internal override void OnReturnInstance()
	{
		e.RemoveHealthListener(this, true);
		e = null;
		cachedIconRectTransform.DOKill(false);
	}

	public void Initialize(GameEntity e)
	{
		this.e = e;

		// A unit 1.5 wide gets a 70 × 1.5 = 105-wide bar, raised by the unit's height.
		progressBar.SetWidth(70f * e.unit.data.size.x);
		container.transform.SetLocalY(e.unit.data.size.y);

		progressBar.SetProgress(GetHealthNormalized(), false);

		e.AddHealthListener(this);

		cachedIconRectTransform.DOKill(false);
		icon.rectTransform.localScale = Vector3.one * 0.55f;

		var monsterSettings = Contexts.sharedInstance.config.gameConfig.value.monsterSettings;
		var heroLevel = Contexts.sharedInstance.gameState.level.value;
		var monsterLevel = e.unitLevel.value;
		var difference = monsterLevel - heroLevel;
		var threshold = monsterSettings.highLevelMonsterDifference;
		// With the hero at 5 and the threshold at 3, a level-9 monster gives 4 > 3 and shows the
		// icon. A level-8 monster gives exactly 3 and does not.
		var isHighLevelMonster = difference > threshold;

		if (isHighLevelMonster)
		{
			icon.enabled = true;
			levelText.enabled = true;

			levelText.text = e.unitLevel.value.ToString();

			Vector3 scale = Vector3.one * 0.08f;
			var tween = cachedIconRectTransform.DOBlendableScaleBy(scale, 0.5f)
			.SetLoops(-1, LoopType.Yoyo);
		}
	}

	public void Execute()
	{
		// Without a view, the bar keeps its last position.
		if (e.hasView)
		{
			transform.position = e.view.transform.position;
		}
	}

	private float GetHealthNormalized()
	{
		// For example, 45 of 60 health gives 0.75. Overheal clamps to 1.
		return Mathf.Clamp01((float)e.health.value / (float)e.stats.health.Value);
	}

	void IHealthListener.OnHealth(GameEntity entity, int value)
	{
		// The passed value is ignored; the ratio is recomputed from the entity.
		progressBar.SetProgress(GetHealthNormalized(), true);
	}
}
