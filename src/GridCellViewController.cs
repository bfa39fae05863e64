/*
 * Drives one inventory grid cell in Unity UI: it shows an item sprite, per-player cursors, an
 * owner icon, a glow, animator pulses and a button hint, and passes pointer input on as relays.
 * Callers set state with SetValues and SetItemImage, then call UpdateView, which picks ShowButton
 * or HideButton depending on whether a sprite is present. Reset runs those three steps in order.
 * SetValues saves the previous selection flags, and ShowButton reads them to decide which player's
 * combo hint to show. Pointer handlers are attached in OnEnable and detached in OnDisable.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Sigtrap.Relays;
using Sirenix.OdinInspector;

public class GridCellViewController : MonoBehaviour
  {
    /// <summary>
    /// The inspector calls UpdateView when these public fields are edited there. Writing them from
    /// code does not redraw the cell until UpdateView is called.
    /// </summary>
    [OnValueChanged("UpdateView")]
    public bool isTwoPlayerMode;

    [OnValueChanged("UpdateView")]
    public Sprite itemImageSprite;

    [OnValueChanged("UpdateView")]
    public bool isSelectedByP1;

    [OnValueChanged("UpdateView")]
    public bool isSelectedByP2;

    [OnValueChanged("UpdateView")]
    public Owner itemOwner;

    // Visual components
    [SerializeField]
    private Button button;
    [SerializeField]
    private Image nativeSizeItemImage;
    [SerializeField]
    private Image itemImage;
    [SerializeField]
    private Image p1Cursor;
    [SerializeField]
    private Image p2Cursor;
    [SerializeField]
    private Image equippedOnCharacterIcon;
    [SerializeField]
    private TextMeshProUGUI hitbox;
    [SerializeField]
    private Image glowImage;
    [SerializeField]
    private Image itemButtonImage;
    [SerializeField]
    private RectTransform itemButtonRectTransform;
    [SerializeField]
    private Animator animatorRoot;
    [SerializeField]
    private ButtonHint buttonHint;

    // Private members
    private bool wasSelectedByP1;
    /// <summary>
    /// Together with wasSelectedByP1, holds the selection flags from before the latest SetValues
    /// call. ShowButton uses them to tell which player joined a cell that the other player was
    /// already selecting.
    /// </summary>
    private bool wasSelectedByP2;
    private bool isDirty;
    /// <summary>
    /// Makes ShowButton play the equip pulse instead of the selected pulse. SetValues clears it
    /// whenever neither player selects the cell.
    /// </summary>
    private bool inSpellEquipMode;
    /// <summary>
    /// The state names are hashed once per instance, so each Play call takes an int instead of
    /// hashing a string.
    /// </summary>
    private int selectedHash = Animator.StringToHash("SelectedPulse");
    private int equipModeHash = Animator.StringToHash("EquipModePulse");
    [SerializeField]
    private Image faceIcon;

    /// <summary>
    /// Each relay sends this cell itself, so one listener can tell which of many cells raised the
    /// event.
    /// </summary>
    public Relay<GridCellViewController> OnCellEnter = new Relay<GridCellViewController>();
    public Relay<GridCellViewController> OnCellExit = new Relay<GridCellViewController>();
    public Relay<GridCellViewController> OnCellClick = new Relay<GridCellViewController>();

    private void Awake()
    {
      // SetValues turns the animator back on only while a player is selecting the cell.
      this.animatorRoot.enabled = false; // Disable the animator by default
    }

    // Game Object Events
    private void OnEnable()
    {
      // Each enable adds the same five handlers that OnDisable removes, so subscriptions follow
      // the object's active state.
      this.button.OnPointerEnterAsRelay().AddListener(GridCellViewController_OnPointerEnter);
      this.button.OnPointerExitAsRelay().AddListener(GridCellViewController_OnPointerExit);
      this.button.OnPointerUpAsRelay().AddListener(GridCellViewController_OnPointerUp);
      this.button.OnPointerDownAsRelay().AddListener(GridCellViewController_OnPointerDown);
      this.button.OnPointerClickAsRelay().AddListener(GridCellViewController_OnPointerClick);
    }

    private void OnDisable()
    {
      this.button.OnPointerEnterAsRelay().RemoveListener(GridCellViewController_OnPointerEnter);
      this.button.OnPointerExitAsRelay().RemoveListener(GridCellViewController_OnPointerExit);
      this.button.OnPointerUpAsRelay().RemoveListener(GridCellViewController_OnPointerUp);
      this.button.OnPointerDownAsRelay().RemoveListener(GridCellViewController_OnPointerDown);
      this.button.OnPointerClickAsRelay().RemoveListener(GridCellViewController_OnPointerClick);

      this.animatorRoot.enabled = false; // Disable the animator
    }

    public void Reset()
    {
      // Clearing the sprite first makes the following UpdateView take the HideButton path.
      this.SetItemImage(null);
      this.SetValues(false, false, Owner.None);
      this.UpdateView();
    }

    public void SetValues(bool isSelectedByP1, bool isSelectedByP2, Owner itemOwner)
    {
      // The old flags must be saved before they are overwritten, or ShowButton could not spot a
      // player joining.
      this.wasSelectedByP1 = this.isSelectedByP1;
      this.wasSelectedByP2 = this.isSelectedByP2;

      this.isSelectedByP1 = isSelectedByP1;
      this.isSelectedByP2 = isSelectedByP2;
      this.itemOwner = itemOwner;

      this.itemButtonImage.sprite = itemOwner == Owner.None
        ? InventoryConfig.Instance.gridCellUnequippedSprite
        : InventoryConfig.Instance.gridCellEquippedSprite;

      // Set owner UI
      Sprite ownerSprite = null;
      Sprite ownerCursor = null;

      // Cat gets the cat box and the P1 cursor sprite as its face icon, and Dog gets the dog box
      // and the P2 cursor sprite. With None, both sprites stay null and the face icon is hidden.
      if (itemOwner == Owner.Cat)
      {
        ownerSprite = InventoryConfig.Instance.catEquippedButtonBox;
        ownerCursor = InventoryConfig.Instance.twoPlayerP1Cursor;
      }

      if (itemOwner == Owner.Dog)
      {
        ownerSprite = InventoryConfig.Instance.dogEquippedButtonBox;
        ownerCursor = InventoryConfig.Instance.twoPlayerP2Cursor;
      }

      this.equippedOnCharacterIcon.sprite = ownerSprite;
      this.faceIcon.sprite = ownerCursor;
      this.faceIcon.enabled = itemOwner != Owner.None;

      // Make sure to clear out any lingering flags
      if(!this.isSelectedByP1 && !this.isSelectedByP2)
      {
        this.inSpellEquipMode = false;
      }

      // Need to make sure the animator stuff always gets cleared out when nobody is selecting
      this.animatorRoot.enabled = isSelectedByP1 || isSelectedByP2;
    }

    public void SetItemImage(Sprite sprite, bool useNativeSize = false)
    {
      // Both images get the sprite and are resized to it, but only one is enabled. With
      // useNativeSize false, itemImage is shown; with true, nativeSizeItemImage is shown. Both are
      // scaled to 0.8.
      this.itemImageSprite = sprite;

      // If we ever need to use the item sprite which isn't the native size
      this.itemImage.sprite = this.itemImageSprite;
      this.itemImage.SetNativeSize();

      // Otherwise we can just set it as native, which depends on the sprite's settings
      this.nativeSizeItemImage.sprite = this.itemImageSprite;
      this.nativeSizeItemImage.SetNativeSize();

      this.itemImage.enabled = !useNativeSize; // If we aren't using the native, do that
      this.nativeSizeItemImage.enabled = useNativeSize; // If we are using the the native size, show that

      this.itemImage.transform.localScale = Vector3.one * 0.8f;
      this.nativeSizeItemImage.transform.localScale = Vector3.one * 0.8f;
    }

    public void UpdateView()
    {
      // A null sprite marks an empty cell, which hides the cursors, icon, hitbox and hint.
      if (this.itemImageSprite != null)
      {
        this.ShowButton();
      }
      else
      {
        this.HideButton();
      }
    }

    public void SetIsInSpellEquipMode(bool inEquipMode)
    {
      this.inSpellEquipMode = inEquipMode;
    }

    public void Shake()
    {
      // Stop all tweening
      this.itemButtonRectTransform.DOKill();

      // Reset to default pos and scale
      this.itemButtonRectTransform.localScale = Vector3.one;
      this.itemButtonRectTransform.anchoredPosition = Vector3.zero;

      // Play the tween
      this.itemButtonRectTransform
        .DOPunchAnchorPos(new Vector3(5f, 0f), 0.5f, 10, 1f, false)
        .SetUpdate(true);
    }

    private void ShowButton()
    {
      this.itemButtonImage.enabled = true;
      var isSelected = this.isSelectedByP1 || this.isSelectedByP2;
      this.glowImage.enabled = isSelected;

      // Rebind puts the animator back in its default pose, so an unselected cell stays still and a
      // selected one restarts its pulse from the start.
      this.animatorRoot.Rebind(); // Reset the animations
      if(isSelected)
      {
        if (inSpellEquipMode)
        {
          this.animatorRoot.Play(equipModeHash);
        }
        else
        {
          this.animatorRoot.Play(selectedHash);
        }    
      }
      
      // Per-player cursors are shown only in two-player mode.
      this.p1Cursor.enabled = this.isSelectedByP1 && this.isTwoPlayerMode;
      this.p2Cursor.enabled = this.isSelectedByP2 && this.isTwoPlayerMode;

      this.equippedOnCharacterIcon.enabled = this.itemOwner != Owner.None;
      this.hitbox.enabled = true;

      if (isSelected)
        this.buttonHint.Show();
      else
        this.buttonHint.Hide();

      if (this.isTwoPlayerMode)
      {
        // When both players select the cell, the newcomer gets the combo hint. For example, if P2
        // was already selecting and P1 arrives, wasSelectedByP2 is true and index 0 is shown. If
        // neither was selecting before, neither branch runs and the hint keeps its previous
        // content.
        if (this.isSelectedByP1 && this.isSelectedByP2)
        {
          if (this.wasSelectedByP2 && this.isSelectedByP1)
          {
            this.buttonHint.UpdateView(0, true); // Show p1 combo
          }
          else if (this.wasSelectedByP1 && this.isSelectedByP2)
          {
            this.buttonHint.UpdateView(1, true); // Show p2 combo
          }
        }
        else
        {
          // With a single selector, index 0 is P1 and index 1 is P2. When nobody selects, no index
          // is set and the hint was already hidden above.
          if (this.isSelectedByP1)
          {
            this.buttonHint.UpdateView(0, true);
          }

          if (this.isSelectedByP2 && this.isTwoPlayerMode)
          {
            this.buttonHint.UpdateView(1, true);
          }
        }
      }
      else
      {
        // In single-player mode, -1 is passed whether or not the cell is selected.
        this.buttonHint.UpdateView(-1, true);
      }
    }

    private void HideButton()
    {
      this.itemButtonImage.enabled = false;
      this.glowImage.enabled = false;

      this.p1Cursor.enabled = false;
      this.p2Cursor.enabled = false;

      this.equippedOnCharacterIcon.enabled = false;
      this.hitbox.enabled = false;
      this.buttonHint.Hide();
    }

    private void GridCellViewController_OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
    {
      this.OnCellEnter.Dispatch(this);
    }

    private void GridCellViewController_OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
    {
      this.OnCellExit.Dispatch(this);
    }

    private void GridCellViewController_OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
    {
      // Only left-button clicks raise OnCellClick, while enter and exit fire for any pointer.
      if (eventData.button == UnityEngine.EventSystems.PointerEventData.InputButton.Left)
      {
        this.OnCellClick.Dispatch(this);
      }
    }

    private void GridCellViewController_OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
      if (eventData.button == UnityEngine.EventSystems.PointerEventData.InputButton.Left)
      {
        // Pressing shrinks the button to 0.9 over 0.1 seconds, and OnPointerUp scales it back to
        // 1. Both use unscaled time.
        this.itemButtonRectTransform.DOScale(0.9f, 0.1f).SetUpdate(true);
      }
    }

    private void GridCellViewController_OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
    {
      if (eventData.button == UnityEngine.EventSystems.PointerEventData.InputButton.Left)
      {
        this.itemButtonRectTransform.DOScale(1f, 0.1f).SetUpdate(true);
      }
    }
  }
