/*
 * Sort button group that cycles through staff, sword, helmet and armor on each press. It updates
 * the icon to match and sends the new option on onSortButtonPressedRelay. Init hides the group and
 * hooks the button, and SetVisible fades the group in or out on unscaled time.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Sirenix.OdinInspector;
using Sigtrap.Relays;

public class SortGroupViewController : MonoBehaviour {
    [SerializeField]
    Image sortIconImage;
    [SerializeField]
    CanvasGroup canvasGroup;
    [SerializeField]
    UIButtonViewController sortButton;

    [BoxGroup("Sort Icons Sprites")]
    [SerializeField]
    Sprite staffIcon;
    [BoxGroup("Sort Icons Sprites")]
    [SerializeField]
    Sprite swordIcon;
    [BoxGroup("Sort Icons Sprites")]
    [SerializeField]
    Sprite helmetIcon;
    [BoxGroup("Sort Icons Sprites")]
    [SerializeField]
    Sprite armorIcon;

    public Relay<SortingOptions> onSortButtonPressedRelay = new Relay<SortingOptions>();
    /// <summary>
    /// Starts on Armor, so the first press wraps around to Staff.
    /// </summary>
    SortingOptions currentOption = SortingOptions.Armor;

    /// <summary>
    /// Max is not a real option and only marks the end of the cycle.
    /// </summary>
    public enum SortingOptions {
        Staff,
        Sword,
        Helmet,
        Armor,
        Max
    }

    public void Init() {
        canvasGroup.alpha = 0f;

        sortButton.AddButtonPressed(OnSortButtonPressed);
    }

    public void SetVisible(bool on) {
        canvasGroup.DOKill();

        if (on) {
            canvasGroup.DOFade(1f, 0.5f).SetUpdate(true);
        } else {
            canvasGroup.DOFade(0f, 0.5f).SetUpdate(true);
        }
    }

    void OnSortButtonPressed() {
        // Stepping past Armor reaches Max and is wrapped to Staff, so the order is Staff, Sword,
        // Helmet, Armor, then Staff again.
        currentOption = currentOption + 1;
        if (currentOption >= SortingOptions.Max) {
            currentOption = SortingOptions.Staff;
        }

        // The icon is only set on a press, so the initial Armor state keeps whatever sprite the
        // image already had.
        switch (currentOption) {
            case SortingOptions.Staff:
                sortIconImage.sprite = staffIcon;
                break;
            case SortingOptions.Sword:
                sortIconImage.sprite = swordIcon;
                break;
            case SortingOptions.Armor:
                sortIconImage.sprite = armorIcon;
                break;
            case SortingOptions.Helmet:
                sortIconImage.sprite = helmetIcon;
                break;
        }

        // Listeners get the new option after the icon has changed.
        onSortButtonPressedRelay.Dispatch(currentOption);
    }
}
