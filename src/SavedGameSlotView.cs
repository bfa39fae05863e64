/*
 * A selectable slot button that shows either an empty-slot group or a details group with title and
 * timestamp, tinted by selection state. Pointer listeners on buttonImage are added in OnEnable and
 * removed in OnDisable, so they act only while the object is active. Hover dispatches
 * OnSavedGameSlotSelect. A left click and a Submit action both go through Submit, which dispatches
 * OnSavedGameSlotSubmit.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using Sigtrap.Relays;

public class SavedGameSlotView : InventoryMenuItem
{
    public Relay<SavedGameSlotView> OnSavedGameSlotSelect = new Relay<SavedGameSlotView>();
    public Relay<SavedGameSlotView> OnSavedGameSlotSubmit = new Relay<SavedGameSlotView>();

    /// <summary>
    /// Chooses which of emptySlotGroup and detailsGroup is active; false until SetEmpty or
    /// SetDetails is called.
    /// </summary>
    bool isEmpty;
    string title;
    string timestamp;

    [SerializeField] Image buttonImage;
    [SerializeField] TextMeshProUGUI newGameTextMesh;
    [SerializeField] TextMeshProUGUI titleTextMesh;
    [SerializeField] TextMeshProUGUI detailsTextMesh;
    [SerializeField] TextMeshProUGUI timestampTextMesh;
    [SerializeField] GameObject emptySlotGroup;
    [SerializeField] GameObject detailsGroup;

    void OnEnable()
    {
        buttonImage.OnPointerEnterAsRelay().AddListener(buttonImage_OnPointerEnter);
        buttonImage.OnPointerExitAsRelay().AddListener(buttonImage_OnPointerExit);
        buttonImage.OnPointerDownAsRelay().AddListener(buttonImage_OnPointerDown);
        buttonImage.OnPointerUpAsRelay().AddListener(buttonImage_OnPointerUp);
        buttonImage.OnPointerClickAsRelay().AddListener(buttonImage_OnPointerClick);
    }

    void OnDisable()
    {
        buttonImage.OnPointerEnterAsRelay().RemoveListener(buttonImage_OnPointerEnter);
        buttonImage.OnPointerExitAsRelay().RemoveListener(buttonImage_OnPointerExit);
        buttonImage.OnPointerDownAsRelay().RemoveListener(buttonImage_OnPointerDown);
        buttonImage.OnPointerUpAsRelay().RemoveListener(buttonImage_OnPointerUp);
        buttonImage.OnPointerClickAsRelay().RemoveListener(buttonImage_OnPointerClick);
    }

    /// <summary>
    /// Keeps the previous title and timestamp strings, and only the active group changes.
    /// </summary>
    public void SetEmpty()
    {
        isEmpty = true;
        UpdateView();
    }

    public void SetDetails(string title, string timestamp)
    {
        isEmpty = false;
        this.title = title;
        this.timestamp = timestamp;
        UpdateView();
    }

    /// <summary>
    /// Recomputes the whole look from state. The inherited isSelected picks the selected or enabled
    /// color from InventoryConfig, and that one color goes to the image and every text.
    /// </summary>
    public override void UpdateView()
    {
        emptySlotGroup.SetActive(isEmpty);
        detailsGroup.SetActive(!isEmpty);

        titleTextMesh.text = title;
        titleTextMesh.enabled = false;
        detailsTextMesh.text = title;
        timestampTextMesh.text = timestamp;

        Color color = isSelected ? SingletonScriptableObject<InventoryConfig>.Instance.titleScene.selectedColor : SingletonScriptableObject<InventoryConfig>.Instance.titleScene.enabledColor;
        timestampTextMesh.color = detailsTextMesh.color = titleTextMesh.color = newGameTextMesh.color = buttonImage.color = color;
    }

    /// <summary>
    /// Only Submit is consumed. Returning false lets the caller handle other actions such as
    /// navigation.
    /// </summary>
    public override bool HandleInput(int playerId, UIInputActions action)
    {
        switch (action)
        {
            case UIInputActions.Submit:
                Submit();
                return true;
        }
        return false;
    }

    void buttonImage_OnPointerEnter(PointerEventData pointerEventData)
    {
        OnSavedGameSlotSelect.Dispatch(this);
    }

    void buttonImage_OnPointerExit(PointerEventData pointerEventData)
    {
    }

    /// <summary>
    /// A left press paints everything in the selected color, and the release calls UpdateView to
    /// restore the color for the current isSelected.
    /// </summary>
    void buttonImage_OnPointerDown(PointerEventData pointerEventData)
    {
        if (pointerEventData.button == PointerEventData.InputButton.Left)
        {
            timestampTextMesh.color = detailsTextMesh.color = titleTextMesh.color = newGameTextMesh.color = buttonImage.color = SingletonScriptableObject<InventoryConfig>.Instance.titleScene.selectedColor;
        }
    }

    void buttonImage_OnPointerUp(PointerEventData pointerEventData)
    {
        if (pointerEventData.button == PointerEventData.InputButton.Left)
        {
            UpdateView();
        }
    }

    void buttonImage_OnPointerClick(PointerEventData pointerEventData)
    {
        // Only the left button submits, so right or middle clicks do nothing here.
        if (pointerEventData.button == PointerEventData.InputButton.Left)
        {
            Submit();
        }
    }

    void Submit()
    {
        OnSavedGameSlotSubmit.Dispatch(this);
    }
}
