/*
 * Inventory slot that shows an equipment or spell icon with an owner badge. It forwards its
 * button's presses and hovers to a parent as this widget's index. Initialize fills the slot from
 * one item and clears the other reference, and SetEmpty hides the button. SetEquippedOwner swaps
 * the badge and the button sprite for Cat, Dog or no owner. HandleClick raises OnSelected, which
 * is separate from the button callbacks.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.Events;

public class InventoryItemWidget : MonoBehaviour {
    [SerializeField]
    UnityEngine.UI.Image m_BaseImage;
    [SerializeField]
    UIButtonViewController m_BaseButton;
    [SerializeField]
    protected UnityEngine.UI.Image m_ItemImage;
    [SerializeField]
    protected UnityEngine.UI.Image equippedPartIconImage;
    [SerializeField]
    protected UnityEngine.UI.Image buttonImage;
    public Sprite normalButtonSprite;
    public Sprite equippedButtonSprite;
    public Transform p1CursorPosition;
    public Transform p2CursorPosition;

    public Equipment equipmentBase;
    public SpellAttained spellBase;
    public int widgetIndex;
    public float spellImageScale;

    UnityAction<int> parentPressedCallback;
    UnityAction<int> parentMouseOverCallback;

    public event Action<InventoryItemWidget> OnSelected;
    public UnityEngine.UI.Image baseImage { get { return m_BaseImage; } }

    public void Initialize(Equipment equipment, Owner owner) {
        // A null item returns early and leaves the widget showing whatever it held before.
        if (equipment == null) return;
        SetItemSprite(equipment.itemData.icon, true);
        SetEquippedOwner(owner);
        equipmentBase = equipment;
        spellBase = null;
    }

    public void Initialize(SpellAttained spell, Owner owner) {
        if (spell == null) return;
        SetItemSprite(spell.data.icon, true);
        // Must follow SetItemSprite, which resets the scale to 1. Spells are then scaled by
        // spellImageScale.
        m_ItemImage.transform.localScale = Vector3.one * spellImageScale;
        SetEquippedOwner(owner);
        spellBase = spell;
        equipmentBase = null;
    }

    public void SetItemSprite(Sprite sprite, bool nativeSize = false, float scale = 1f) {
        // Setting any sprite reactivates the button that SetEmpty hides.
        m_BaseButton.gameObject.SetActive(true);
        m_ItemImage.sprite = sprite;
        if (nativeSize) {
            m_ItemImage.SetNativeSize();
        }
        m_ItemImage.transform.localScale = Vector3.one * scale;
    }

    public void SetEmpty() {
        m_BaseButton.gameObject.SetActive(false);
    }

    public virtual void SetSelected(bool value) {
        // Grey marks the selected slot and white the rest.
        m_BaseImage.color = value ? Color.grey : Color.white;
    }

    public virtual void HandleClick() {
        if (OnSelected != null) {
            OnSelected(this);
        }
    }

    public virtual void Reset() {

    }

    public void SetEquippedOwner(Owner owner) {
        switch (owner) {
            case Owner.Cat:
                equippedPartIconImage.enabled = true;
                // Owner badge icons come from the shared GUI base data.
                equippedPartIconImage.sprite = Contexts.sharedInstance.gUI.gUIBase.value.catEquipIcon;
                buttonImage.sprite = equippedButtonSprite;
                break;
            case Owner.Dog:
                equippedPartIconImage.enabled = true;
                equippedPartIconImage.sprite = Contexts.sharedInstance.gUI.gUIBase.value.dogEquipIcon;
                buttonImage.sprite = equippedButtonSprite;
                break;
            // Any other owner value leaves the badge and button sprite unchanged.
            case Owner.None:
                equippedPartIconImage.enabled = false;
                buttonImage.sprite = normalButtonSprite;
                break;
        }
    }

    public void AddButtonPressed(UnityAction<int> callback) {
        // Only one parent callback is kept, and a later call replaces it.
        parentPressedCallback = callback;
        m_BaseButton.AddButtonPressed(OnBaseButtonPressed);
    }
    void OnBaseButtonPressed() {
        // widgetIndex must be set beforehand so the parent can tell slots apart.
        parentPressedCallback(widgetIndex);
    }

    public void AddButtonMouseOver(UnityAction<int> callback) {
        parentMouseOverCallback = callback;
        m_BaseButton.AddPointerEnterCallback(OnBaseButtonMousedOver);
    }

    public void OnBaseButtonMousedOver() {
        parentMouseOverCallback(widgetIndex);
    }
}
