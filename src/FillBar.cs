/*
 * Sets how full a UI Image is from a 0 to 1 fraction, with an optional second image that trails
 * behind it. Setting PercentageFill, or changing it in the Inspector, calls UpdateBar, which
 * either tweens both images or snaps them. The health, mana and experience callbacks store the
 * maximum in baseValue and turn the new value into that fraction. Separately, the bar's base width
 * can be scaled against the width it had at Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using DG.Tweening;

public class FillBar : MonoBehaviour, IHealthListener, IManaListener, IExperienceListener
{
    [Required]
    public Image foregroundBar;
    public Image midGroundBar;

    [OnValueChanged("UpdateBar")]
    [ShowInInspector, Range(0, 1)]
    private float percentageFill;
    public float PercentageFill
    {
        get => percentageFill;
        set
        {
            percentageFill = value;
            UpdateBar();
        }
    }

    public bool animateFilling;

    public float baseValue;

	[SerializeField] private RectTransform barBaseRectTransform;
	private Vector2 cachedSizeDelta;

	private void Awake()
	{
        // The size is cached once so each SetNormalizedBarLength call scales the authored width:
        // with a width of 200, calling 0.5 twice still gives 100, not 50.
        cachedSizeDelta = barBaseRectTransform.sizeDelta;
	}

	public void SetNormalizedBarLength(float value)
	{
		barBaseRectTransform.sizeDelta = new Vector2(cachedSizeDelta.x * value, cachedSizeDelta.y);
	}

    public void UpdateBar()
    {
        // Stopping running tweens first keeps an older fill tween from still moving the bar toward
        // a stale target.
        foregroundBar.DOKill();
        if (midGroundBar != null)
        {
            midGroundBar.DOKill();
        }

        if (animateFilling)
        {
            foregroundBar.DOFillAmount(percentageFill, 0.2f);
            if (midGroundBar != null)
            {
                // The second bar starts 0.4 seconds later, so it trails the front bar and the lost
                // or gained part stays visible briefly.
                midGroundBar.DOFillAmount(percentageFill, 0.2f).SetDelay(0.4f);
            }
            return;
        }
        foregroundBar.fillAmount = percentageFill;
        if (midGroundBar != null)
        {
            midGroundBar.fillAmount = percentageFill;
        }
    }

    public void OnHealth(GameEntity entity, int value)
    {
        baseValue = entity.stats.health.Value;
        UpdateFill(value);
    }

    public void OnMana(GameEntity entity, int value)
    {
        baseValue = entity.stats.mana.Value;
        UpdateFill(value);
    }

    public void OnExperience(GameStateEntity entity, int value)
    {
        baseValue = Formula.GetExpToNextLevel(Contexts.sharedInstance.gameState.level.value);
        UpdateFill(value);
    }

    void UpdateFill(int value)
    {
        // A zero maximum would divide by zero, so the fill keeps its old value.
        if (baseValue == 0)
        {
            return;
        }

        // For example, a value of 30 with a base of 120 gives 0.25. The setter redraws before
        // animateFilling turns true, so an update right after animateFilling was cleared snaps,
        // and later ones animate.
        PercentageFill = (float)value / baseValue;
        animateFilling = true;
    }
}
