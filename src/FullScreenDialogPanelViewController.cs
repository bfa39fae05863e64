/*
 * Shows a sequence of full-screen messages one at a time, advanced by Submit, Cancel or a left
 * click. Each advance plays a button sound. It first completes a running fade, then fades the
 * current text out and the next one in. After the last message, or when no messages are set, the
 * panel hides. The hidden flag makes input do nothing until Show is called again.
 */
using Entitas;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using UnityEngine.EventSystems;
using Gardaro.Localization;

public class FullScreenDialogPanelViewController : BasePanelViewController, IPointerClickHandler
{
    [SerializeField] TextMeshProUGUI message;
    [SerializeField] StaticAnimation arrow;

    [SerializeField] float textIn;
    [SerializeField] float textOut;

    int messageIndex;
    string[] messages;
    bool isAnimating;
    bool hidden;
    [SerializeField] Image arrowImage;
    

    public void SetData(string[] messages)
    {
        // A null array is ignored, so any previous messages stay.
        if(messages == null) return;
        
        messageIndex = 0;
        this.messages = messages;

        message.SetTranslatedText(messages[messageIndex]);
        // The first message starts invisible; Show fades it in.
        message.alpha = 0; // Starting position.
    }

    void Next()
    {
        if(hidden) return;

        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
        // A press during a fade skips straight to the fully shown text instead of advancing.
        if(isAnimating)
        {
            EndMessageAnimation();
        }
        else if(messages != null)
        {
            messageIndex++;
            if(messageIndex >= messages.Length) // End of the messages
            {
                messageIndex = 0;
                messages = null;
                Hide();
            }
            else
            {
                DoNextMessageAnimationSequence();
            }
        }
        else
        {
            Hide();
        }
    }
    void EndMessageAnimation()
    {
        message.DOKill();
        message.SetTranslatedText(messages[messageIndex]);
        message.alpha = 1;
        isAnimating = false;
    }
    void DoNextMessageAnimationSequence()
    {
        isAnimating = true;

        message.DOFade(0, textOut).SetUpdate(true).OnComplete
        (() => {
            // Literal backslash-n sequences in the message text are turned into real line breaks.
            message.SetTranslatedText(messages[messageIndex].Replace("\\n", "\n"));
            DoMessageFadeIn();
        });
    }

    void DoMessageFadeIn()
    {
        // isAnimating stays true from the start of the fade-out through the end of the fade-in, so
        // a press at any point in between completes the current message.
        isAnimating = true;
        
        message.DOFade(1, textIn).SetUpdate(true).OnComplete
        (() => {
            isAnimating = false;
        });
    }

    public override void Show()
    {
        Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.fullscreenMessagePanelAppearSFX);

        baseCanvas.enabled = true;

        arrow.StartAnimation();
        DoMessageFadeIn();
        hidden = false;

        arrowImage.SetAlpha(0);
        // fadeTime comes from the base panel; the arrow fades in from fully transparent.
        arrowImage.DOFade(1, fadeTime).SetUpdate(true);
    }

    public override void Hide()
    {
        base.Hide();
        message.DOFade(0, fadeTime).SetUpdate(true);
        arrow.EndAnimation();
        // Set after base.Hide so that Next ignores all later input until Show runs.
        hidden = true;
    }
    
    public override void ProcessInput(int playerID, UIInputActions action)
    {
        if(action == UIInputActions.Submit || action == UIInputActions.Cancel) Next();
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        if(eventData.button == PointerEventData.InputButton.Left)
            Next();
    }
}
