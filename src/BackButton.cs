/*
 * Wraps a TextMenuItem as a back control: pointer enter grows a RectTransform and plays the
 * selection sound, pointer exit restores its scale, and the menu item's submit is re-dispatched
 * through this component's own OnMenuItemSubmit relay. Awake wires these listeners once, so
 * menuItem must be assigned before the object wakes.
 */
using DG.Tweening;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.EventSystems;

public class BackButton : MonoBehaviour
{
    #region Fields
    public Relay						OnMenuItemSubmit			= new Relay();

	[SerializeField]
	private TextMenuItem				menuItem;

	[SerializeField]
	private RectTransform				controlRectTransform;

    [SerializeField]
    private ButtonHint					buttonHint;

	#endregion

	#region Methods
	private void Awake()
	{
		this.menuItem.OnPointerEnterRelay.AddListener(OnPointerEnter);
		this.menuItem.OnPointerExitRelay.AddListener(OnPointerExit);
		this.menuItem.OnMenuItemSubmit.AddListener(() => { this.OnMenuItemSubmit.Dispatch(); });
	}

	private void OnPointerEnter(PointerEventData obj)
	{
		// Killing running tweens first means a quick enter-then-exit starts from the current scale
		// rather than competing with the older tween. SetUpdate(true) keeps the tween running
		// while time scale is zero.
		this.controlRectTransform.DOKill();
		this.controlRectTransform
                .DOScale(1.15f, 0.15f).SetUpdate(true);

        Contexts.sharedInstance.audio
			.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
	}

	private void OnPointerExit(PointerEventData obj)
	{
		this.controlRectTransform.DOKill();
		this.controlRectTransform
                .DOScale(1f, 0.15f).SetUpdate(true);
	}

    public void UpdateView()
    {
        this.menuItem.UpdateView();
		this.buttonHint.UpdateView(-1, true);
    }
    #endregion
}
