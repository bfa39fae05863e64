/*
 * Shows a pop-up message box that pages through a list of localized strings, one page per player
 * input. SetData or SetDataForTutorial loads the list and renders the first page. Show then scales
 * the box in, and Next accepts Submit, Cancel or left-click input only once that scale finishes.
 * Pages without a sprite reveal their text character by character, and the first input during that
 * reveal just completes it. Later inputs advance a page or, on the last page, hide the panel.
 * Every tween uses unscaled time, so the panel keeps animating while Time.timeScale is zero.
 */
using DG.Tweening;
using Gardaro.Localization;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MessagePanelViewController : BasePanelViewController, IPointerClickHandler
{
    /// <summary>
    /// Stays at one unless the configured panel UI scale is above one; a scale of 1.25 makes the
    /// box grow to (1.25, 1.25, 1.25).
    /// </summary>
    private Vector3 desiredScale = Vector3.one;
    public TextMeshProUGUI message;
    public Image image;

    [SerializeField]
    Image panel;
    List<string> messageList = new List<string>();
    [SerializeField]
    StaticAnimation arrow;
    [SerializeField]
    RectTransform messageBoxTransform;
    /// <summary>
    /// Set true only when the show tween completes and false as soon as hiding starts, so Next
    /// ignores input while the box is animating.
    /// </summary>
    bool isShowing = false;
    Tween tween;
    int index = 0;
    bool ended = false;
    ConfigContext configContext;
    [SerializeField]
    ButtonHint buttonHint;
    int actionId = 0;
    bool usesButtonHint = false;
    public void Initialize()
    {
        baseCanvas.enabled = false;
        baseCanvasGroup.alpha = 0;
        baseCanvasGroup.interactable = false;

        float uiScale =Contexts.sharedInstance.config.cameraPreset.value.uiScales.panels;
        if (uiScale > 1)
            desiredScale = Vector3.one * uiScale;

        configContext = Contexts.sharedInstance.config;
    }

    void ShowAnimation(Action onShow=null)
    {
        arrow.StartAnimation();
        // Starts from zero scale and kills any running hide tween, so the two tweens don't fight
        // over localScale.
        messageBoxTransform.localScale = Vector3.zero;
        messageBoxTransform.DOKill();
        messageBoxTransform.DOScale(desiredScale,configContext.gameConfig.value.panelSystemData.messagePanelShowTime)
            .SetEase(Ease.OutBack)
            .OnComplete(() =>
            {
                onShow?.Invoke();
                isShowing = true;

            })
            .SetUpdate(true);
    }

    void HideAnimation(Action onHide=null)
    {
        isShowing = false;
        messageBoxTransform.DOKill();
        arrow.EndAnimation();
        messageBoxTransform.DOScale(Vector3.zero, configContext.gameConfig.value.panelSystemData.messagePanelHideTime)
            .SetEase(Ease.InCubic)
            .OnComplete(() =>
            {
                onHide?.Invoke();
            })
            .SetUpdate(true);
    }
    /// <summary>
    /// messages needs at least one entry, since index 0 is rendered straight away.
    /// </summary>
    public void SetData(string[] messages,Sprite sprite=null)
    {
        messageList.Clear();
        messageList.AddRange(messages);
        index = 0;
        ended = false;
        image.sprite = sprite;
        usesButtonHint = false;
        actionId = -1;
        SetData(messageList[index]);
    }

    public void SetDataForTutorial(string[] messages,int actionId,Sprite sprite=null)
    {
        messageList.Clear();
        messageList.AddRange(messages);
        index = 0;
        ended = false;
        image.sprite = sprite;
        usesButtonHint = true;
        this.actionId = actionId;

        SetData(messageList[index]);
    }
    void SetData(string message)
    {
        if (image.sprite == null)
        {
            image.gameObject.SetActive(false);
            this.message.alignment = LocalizationHelper.IsRightToLeft ? TextAlignmentOptions.TopRight : TextAlignmentOptions.TopLeft;
            this.message.SetTranslatedText(message);
            // Text starts fully hidden, and the tween raises maxVisibleCharacters to the parsed
            // character count over the configured display time.
            this.message.maxVisibleCharacters = 0;

            tween = this.message.DOMaxVisibleCharacters(this.message.GetTextInfo(this.message.text).characterCount, configContext.gameConfig.value.panelSystemData.messagePanelDisplayTime)
                .SetEase(Ease.Linear)
                .SetUpdate(true);
            tween.OnComplete(() =>
            {
                // Only the last page marks the dialogue as ended.
                ended = index == messageList.Count - 1;
            });
        }
        else
        {
            image.gameObject.SetActive(true);
            this.message.alignment = TextAlignmentOptions.Center;
            this.message.SetTranslatedText(message);
            // With a sprite, the whole text shows at once.
            this.message.maxVisibleCharacters = this.message.GetTextInfo(this.message.text).characterCount;
            ended = index == messageList.Count - 1;
        }

        if (usesButtonHint)
        {
            buttonHint.SetValues(0,actionId,false);
            buttonHint.UpdateView(-1,true);
        }

        // The hint object stays hidden for plain messages set through SetData.
        buttonHint.gameObject.SetActive(usesButtonHint);
    }

    void Next()
    {
        if (!isShowing)
            return;
        // A page that is still being typed is completed instead of advanced. Complete also runs
        // the OnComplete callback, and the early return skips the button sound.
        if (image.sprite == null && tween.IsPlaying() && tween.ElapsedPercentage(true) < 1)
        {
            tween.Complete();
            return;
        }
        else
        {
            ended = index == messageList.Count - 1;
            if (!ended)
            {
                index++;
                SetData(messageList[index]);
                Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.pageChangedSFX);
            }
            else
            {
                //close
                Hide();
            }

        }
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);

    }

    public override void Show()
    {
        Contexts.sharedInstance.audio.CreateSFX(configContext.gameConfig.value.messagePanelAppearSFX);

        ShowAnimation();
        baseCanvas.enabled = true;
    }

    public override void Hide()
    {
        HideAnimation();
        base.Hide();
        
    }

    public override void ProcessInput(int playerID, UIInputActions action)
    {
        if (action == UIInputActions.Submit)
        {
            Next();
        }
        else if (action == UIInputActions.Cancel)
        {
            // Cancel behaves the same as Submit, so either input pages through.
            Next();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
            Next();
    }
}
