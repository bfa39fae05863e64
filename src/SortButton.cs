/*
 * One sort tab in the inventory. It reports left clicks through OnSortButtonClick and squeezes its
 * image while pressed. When UpdateView runs, it slides, recolours and re-skins itself as selected
 * or unselected. Pointer relays are attached in OnEnable and detached in OnDisable, so the
 * listeners exist only while the object is enabled. SetSelected only stores the flag; a later
 * UpdateView or SetSort applies it.
 */
using DG.Tweening;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SortButton : MonoBehaviour
{
    #region Fields

    public Relay											OnSortButtonClick = new Relay ();

    [SerializeField]
    private Button											button;

    [SerializeField]
    private Sprite											inactiveButtonImage;

    [SerializeField]
    private Sprite											activeButtonImage;

    [SerializeField]
    private Image											icon;

    [SerializeField]
    private Sprite[]										icons;

    [SerializeField]
    private AnimatedButton									animatedButton;

    [SerializeField]
    private ButtonHint										buttonHint;

    [SerializeField]
    private Image											buttonImage;

    [SerializeField]
    private RectTransform									buttonImageRectTransform;

    [SerializeField]
    private GameObject										buttonPromptContainer;

    private bool											isSelected;

    #endregion

    #region Methods

    private void OnEnable()
    {
        this.button.OnPointerDownAsRelay().AddListener(OnPointerDown);
        this.button.OnPointerUpAsRelay().AddListener(OnPointerUp);
        this.button.OnPointerClickAsRelay().AddListener(OnPointerClick);
    }

    private void OnDisable()
    {
        this.button.OnPointerDownAsRelay().RemoveListener(OnPointerDown);
        this.button.OnPointerUpAsRelay().RemoveListener(OnPointerUp);
        this.button.OnPointerClickAsRelay().RemoveListener(OnPointerClick);
    }

    public void SetSort(int sortIndex)
    {
        // sortIndex indexes icons directly, so a value outside 0 to icons.Length-1 throws.
        // SetNativeSize then resizes the image to the new sprite.
        this.icon.sprite = this.icons[sortIndex];
        this.icon.SetNativeSize();
        UpdateView();
    }

    public void SetSelected(bool selected)
    {
        this.isSelected = selected;
    }


    public void UpdateView()
    {
        var buttonRectTransform = this.button.transform as RectTransform;
        // Killing tweens on both targets first stops an earlier selection change from finishing on
        // top of this one.
        buttonRectTransform.DOKill();
        this.buttonImage.DOKill();

        if (this.isSelected)
        {
            // A selected tab moves to anchored Y 0 and an unselected tab to Y 12. Each move takes
            // 0.15 s regardless of time scale.
            buttonRectTransform.DOAnchorPosY(0, 0.15f).SetUpdate(true);
            this.buttonImage.sprite = SingletonScriptableObject<InventoryConfig>.Instance.sortSettings.tabActiveSprite;
            this.buttonImage.DOColor(SingletonScriptableObject<InventoryConfig>.Instance.sortSettings.tabEnabledColor, 0.15f).SetUpdate(true);
        }
        else
        {
            buttonRectTransform.DOAnchorPosY(12, 0.15f).SetUpdate(true);
            this.buttonImage.sprite = SingletonScriptableObject<InventoryConfig>.Instance.sortSettings.tabInactiveSprite;
            this.buttonImage.DOColor(SingletonScriptableObject<InventoryConfig>.Instance.sortSettings.tabDisabledColor, 0.15f).SetUpdate(true);
        }

        // Only the selected tab lets AnimatedButton run its button update.
        this.animatedButton.enableButtonUpdate = this.isSelected;
    }

    private void OnPointerDown(PointerEventData eventData)
    {
        this.buttonImageRectTransform.DOScale(0.9f, 0.1f).SetUpdate(true);
    }

    private void OnPointerUp(PointerEventData eventData)
    {
        this.buttonImageRectTransform.DOScale(1f, 0.1f).SetUpdate(true);

    }

    private void OnPointerClick(PointerEventData eventData)
    {
        // Middle and right clicks are ignored.
        if (eventData.button == PointerEventData.InputButton.Left)
            this.OnSortButtonClick.Dispatch();
    }

    private void MoveTabImageUp ()
    {
        this.buttonImageRectTransform.DOAnchorPosY(0, 0.1f).SetUpdate(true);
    }

    private void MoveTabImageDown ()
    {
        this.buttonImageRectTransform.DOAnchorPosY(-15, 0.1f).SetUpdate(true);
    }

    #endregion
}
