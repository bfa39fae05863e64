/*
 * Clickable spell slot that shows a sprite and a knob, tinted by whether the slot is active,
 * reports left clicks through OnSlotClick, and grows on hover. UpdateView reads isActive and
 * isInSpellEquipMode. In equip mode it shows the button hint and plays the EquipMode animation;
 * otherwise it disables the animator and clears the glow. Awake starts with the animator off and
 * the glow invisible, and pointer relays are attached on each enable and detached on each disable.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Sigtrap.Relays;
using Sirenix.OdinInspector;

public class SpellSlot : MonoBehaviour
{
	#region Fields

	public Relay<SpellSlot>		OnSlotClick		= new Relay<SpellSlot>();

	[SerializeField] 
	private Button				button;

	[SerializeField]
	private Image				knob;
	
	[SerializeField]
	private Image				slot;

	[SerializeField] 
	private ButtonHint			buttonHint;

    [SerializeField]
    private Image				glow;

	[BoxGroup("Animation")]
	[SerializeField]
	private Animator			animatorRoot;

	/// <summary>
	/// Hashing the state name once avoids a string lookup on each Play call.
	/// </summary>
	private int					equipModeHash = Animator.StringToHash("EquipMode");

	public bool					isActive;

	[OnValueChanged("UpdateView")]
	public bool					isInSpellEquipMode;

	#endregion

	#region Methods

    private void Awake()
    {
        this.animatorRoot.enabled = false;
        this.glow.SetAlpha(0);
    }

    private void OnEnable()
	{
		this.button.OnPointerClickAsRelay().AddListener(SpellSlot_OnSlotClick);
        this.button.OnPointerEnterAsRelay().AddListener(SpellSlot_OnPointerEnter);
        this.button.OnPointerExitAsRelay().AddListener(SpellSlot_OnPointerExit);
	}

    private void OnDisable()
    {
        this.button.OnPointerClickAsRelay().RemoveListener(SpellSlot_OnSlotClick);
        this.button.OnPointerEnterAsRelay().RemoveListener(SpellSlot_OnPointerEnter);
        this.button.OnPointerExitAsRelay().RemoveListener(SpellSlot_OnPointerExit);
    }

    private void SpellSlot_OnSlotClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
	        this.OnSlotClick.Dispatch(this);
        }
    }

    private void SpellSlot_OnPointerEnter(PointerEventData eventData)
    {
        this.transform.DOKill();
        this.transform.DOScale(1.2f, 0.2f).SetUpdate(true);
    }

    private void SpellSlot_OnPointerExit(PointerEventData eventData)
    {
        this.transform.DOKill();
        this.transform.DOScale(1f, 0.2f).SetUpdate(true);
    }

    public void SetValue(Sprite sprite)
	{
		this.slot.sprite = sprite;
		// A null sprite hides the slot image instead of drawing an empty one.
		this.slot.enabled = sprite != null;
	}

	public void SetEquipMode(bool equipMode)
	{
		// Stores the mode only; UpdateView applies it.
		this.isInSpellEquipMode = equipMode;
	}

	public void UpdateView()
    {
	    this.knob.DOKill();
	    this.slot.DOKill();
	
		Color color = this.isActive ? SingletonScriptableObject<InventoryConfig>.Instance.activeCharacterColor : SingletonScriptableObject<InventoryConfig>.Instance.inactiveCharacterColor;
		// The colour is assigned directly before the tweens start, so both images show the target
		// colour at once.
		this.knob.color = this.slot.color = color;

		this.knob.DOColor(color, SingletonScriptableObject<InventoryConfig>.Instance.activeTransitionTime).SetUpdate(true);
		this.slot.DOColor(color, SingletonScriptableObject<InventoryConfig>.Instance.activeTransitionTime).SetUpdate(true);

        if (this.isInSpellEquipMode)
	        this.buttonHint.Show();
        else
			this.buttonHint.Hide();

		// The animator runs only in equip mode. Leaving equip mode resets the glow alpha to 0, as
		// in Awake.
		this.animatorRoot.enabled = this.isInSpellEquipMode;

		if (this.isInSpellEquipMode)
			this.animatorRoot.Play(this.equipModeHash);
		else
			this.glow.SetAlpha(0);

	}
	
	#endregion
}
