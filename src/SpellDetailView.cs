/*
 * Holds the four spell slots and the spell circle. Initialize numbers the slots and gives them the
 * shared mask colour and press callback, and SetSpellIcons fills them. MaskOn darkens slots and
 * circle while blocking input. SelectSlot switches every slot to selectable mode and pulses the
 * circle, and when selection ends it restores the colour the mask state calls for.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SpellDetailView : MonoBehaviour {
    [SerializeField]
    SpellDetailSlotWidget[] slots;
    [SerializeField]
    Image spellCircle;

    public Color maskColor;
    public CanvasGroup canvasGroup;
    public Color darkenColor;
    public Color characterHighLight;
    public Color ringSelectionColor;

    bool isMaskOn;

    public void Initialize(System.Action<SpellDetailSlotWidget> widgetPressedCallback) {
        // Only the first four slots are set up, so slots must hold at least four.
        for (int i = 0; i < 4; i++) {
            slots[i].widgetIndex = i;
            slots[i].maskColor = maskColor;
            slots[i].SetPressedCallback(widgetPressedCallback);
        }
    }

    public void Teardown() { }

    public void MaskOn(bool on, float duration) {
        isMaskOn = on;
        for (int i = 0; i < 4; i++) {
            slots[i].MaskOn(on, duration);
        }

        Color color = on ? maskColor : Color.white;

        spellCircle.DOColor(color, duration).SetUpdate(true);
        // While masked, the group ignores clicks and raycasts.
        canvasGroup.interactable = !on;
        canvasGroup.blocksRaycasts = !on;
    }

    public void SetSpellIcons(SpellAttained[] spells) {
        // Arrays shorter than four are ignored and leave the slots as they were, and entries past
        // four are unused.
        if (spells.Length < 4) return;
        for (int i = 0; i < 4; i++) {
            slots[i].SetData(spells[i]);
        }
    }

    public SpellDetailSlotWidget FindSlotForSpell(SpellAttained spell) {
        SpellDetailSlotWidget slotWidget = null;

        for (int i = 0; i < slots.Length; i++) {
            // Slots match on spell data, not on the SpellAttained instance. The first match wins,
            // and null is returned when no slot holds it.
            if (slots[i].spell != null && slots[i].spell.data == spell.data) {
                slotWidget = slots[i];
                break;
            }
        }

        return slotWidget;
    }

    private void OnEnable() {
        // The circle's object is shown and hidden together with this component's enabled state.
        spellCircle.gameObject.SetActive(true);
    }

    private void OnDisable() {
        spellCircle.gameObject.SetActive(false);
    }


    public void SelectSlot(bool select) {
        foreach (var item in slots) {
            item.SetSelectable(select);
        }

        if (select) {
            spellCircle.DOKill();

            spellCircle.DOColor(ringSelectionColor, 0.5f).SetLoops(-1, LoopType.Yoyo).SetUpdate(true).SetEase(Ease.InSine);
        }
        else {
            spellCircle.DOKill();

            // isMaskOn keeps the last MaskOn state, so ending selection snaps the circle to the
            // masked or white colour without a tween.
            Color color = isMaskOn ? maskColor : Color.white;
            spellCircle.color = color;
        }
    }
}
