/*
 * Runs a scripted conversation in a speech bubble. SetData loads a Dialog and prepares its first
 * line, and Show pops the bubble open; when that scale tween finishes, OnShow reveals the text one
 * character at a time with periodic beep sounds. A Submit input or a left click calls Next, which
 * either finishes the running reveal at once or steps through each speaker's lines in order,
 * hiding the panel after the final line. The flags isDialogBoxAppearing and isDialogPlaying gate
 * Next, so input during an animation cannot skip ahead.
 */
using System;
using CatQuest.Data;
using DG.Tweening;
using Gardaro.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DialogPanelViewController : BasePanelViewController, IPointerClickHandler
{
    [SerializeField]
    private Image panelBG;
    [SerializeField]
    private RectTransform dialogBoxTransform;
    [SerializeField]
    private TextMeshProUGUI message;
    [SerializeField]
    private TextMeshProUGUI speakerName;
    [SerializeField]
    private StaticAnimation arrow;
    [SerializeField]
    private LayoutElement bubbleLayoutElement;
    [SerializeField]
    private Image speakerImage;
    [SerializeField]
    private Image eyesImage;
    [SerializeField]
    private Image mouthImage;
    [SerializeField]
    private VerticalLayoutGroup verticalLayoutGroup;
    /// <summary>
    /// Bubble Y used when the panel UI scale is above 1; bigScreenAnchor is used otherwise.
    /// </summary>
    [SerializeField]
    private float smallScreenAnchor = 140f;
    [SerializeField]
    private float bigScreenAnchor = 120f;

    /// <summary>
    /// Typewriter reveal tween created by OnShow; Next completes it early and ResetPanel kills it.
    /// </summary>
    private Tween tween;
    private Dialog block;
    /// <summary>
    /// Together with lineIndex, a cursor into block.speakers and into that speaker's lines.
    /// </summary>
    private int speakerIndex;
    private int lineIndex;
    /// <summary>
    /// Becomes true only when the reveal of the last line of the last speaker completes; read
    /// through HasEnded.
    /// </summary>
    private bool ended;
    private Vector3 desiredScale = Vector3.one;
    /// <summary>
    /// Y position cached by Initialize and reused on every repositioning, so side changes only move
    /// the bubble along X.
    /// </summary>
    private float bubbleYPos;
    private bool isDialogBoxAppearing;
    private bool isDialogPlaying;
    /// <summary>
    /// Name and side of the last shown speaker; OnNext compares against these to decide whether the
    /// bubble pops in again.
    /// </summary>
    private string previousSpeaker;
    private Dialog.Speaker.Side previousSide;
    private ConfigContext configContext;
    /// <summary>
    /// Two-player input lock: while false, only playerInControl's input is processed.
    /// </summary>
    private bool allowOtherPlayerInput = true;
    private int playerInControl;

    /// <summary>
    /// Must run before Show or SetData, because configContext and bubbleYPos are set only here.
    /// Example: a panel scale of 1.2 enlarges the whole panel 1.2 times and puts the bubble at y
    /// 140, while a scale of 1 or less keeps the local scale and uses y 120.
    /// </summary>
    public void Initialize()
    {
        Vector2 panelPos = dialogBoxTransform.anchoredPosition;
        float scale = Contexts.sharedInstance.config.cameraPreset.value.uiScales.panels;

        if (scale > 1f)
        {
            transform.localScale = Vector3.one * scale;
            panelPos.y = smallScreenAnchor;
        }
        else
            panelPos.y = bigScreenAnchor;

        dialogBoxTransform.anchoredPosition = panelPos;
        bubbleYPos = dialogBoxTransform.anchoredPosition.y;
        configContext = Contexts.sharedInstance.config;
    }

    /// <summary>
    /// Grows the bubble from zero to desiredScale with an OutBack overshoot on unscaled time
    /// (SetUpdate(true)), so it still plays when Time.timeScale is 0. On completion it unblocks
    /// Next, runs the optional callback and then starts typing through OnShow.
    /// </summary>
    void ShowAnimation(Action onShow = null)
    {
        arrow.StartAnimation();
        dialogBoxTransform.localScale = Vector3.zero;
        isDialogBoxAppearing = true;
        dialogBoxTransform.DOScale(desiredScale, configContext.gameConfig.value.panelSystemData.dialogPanelShowTime).SetUpdate(true).SetEase(Ease.OutBack)
                          .OnComplete(() =>
                           {
                               isDialogBoxAppearing = false;
                               onShow?.Invoke();
                               OnShow();
                           });
    }

    /// <summary>
    /// Shrinks the bubble to zero on unscaled time and stops the arrow animation; typing is not
    /// touched here.
    /// </summary>
    void HideAnimation(Action onHide = null)
    {
        arrow.EndAnimation();
        dialogBoxTransform.DOScale(Vector3.zero, configContext.gameConfig.value.panelSystemData.dialogPanelHideTime).SetUpdate(true).SetEase(Ease.InCubic)
                          .OnComplete(() => onHide?.Invoke());
    }

    /// <summary>
    /// Expects at least one speaker whose first entry in lines exists, since index 0 is read
    /// directly. Seeding previousSide and previousSpeaker from the first speaker means the first
    /// OnNext replays the pop-in only if the speaker or side differs.
    /// </summary>
    public void SetData(Dialog block)
    {
        previousSide = block.speakers[0].side;
        previousSpeaker = LocalizationHelper.GetCharacterName(block.speakers[0].character);
        this.block = block;
        speakerIndex = 0;
        lineIndex = 0;
        ended = false;
        SetData(block.speakers[0], block.speakers[0].lines[0]);
    }

    /// <summary>
    /// Lays out one line without animating it. The background is flipped to face the speaker, the
    /// pivot moves to the bottom-left or bottom-right corner, and X is offset by half the bubble's
    /// preferred width. Example: with preferredWidth 600, a left speaker gives pivot (0, 0) and x
    /// -300, and a right speaker gives pivot (1, 0) and x 300.
    /// </summary>
    private void SetData(Dialog.Speaker speaker, Dialog.Line line)
    {
        message.DOKill();
        message.text = string.Empty;

        bool isLeft = speaker.side == Dialog.Speaker.Side.Left;
        if (isLeft)
        {
            // A zero-duration tween applies the flip instantly.
            panelBG.transform.DOScaleX(1f, 0f);
        }
        else
        {
            panelBG.transform.DOScaleX(-1f, 0f);
        }

        dialogBoxTransform.pivot = new Vector2(isLeft ? 0 : 1, 0f);
        dialogBoxTransform.anchoredPosition = new Vector2(bubbleLayoutElement.preferredWidth * 0.5f * (isLeft ? -1 : 1), bubbleYPos);

        if (LocalizationHelper.IsRightToLeft)
        {
            message.alignment = TextAlignmentOptions.TopRight;
            message.isRightToLeftText = true;
        }
        else
        {
            message.alignment = TextAlignmentOptions.TopLeft;
            message.isRightToLeftText = false;
        }

        message.TranslateOrDefault(line.term, line.text);

        // The full text is already assigned; zero visible characters keeps it hidden until the
        // OnShow tween reveals it.
        message.maxVisibleCharacters = 0;

        // Stops the previous portrait's breathing loop before deciding whether a portrait is shown
        // at all.
        speakerImage.transform.DOKill();

        //empty character
        if (speaker.character == null)
        {
            speakerName.text = string.Empty;
            speakerImage.enabled = false;
            eyesImage.enabled = false;
            mouthImage.enabled = false;
            return;
        }

        speakerName.SetTranslatedText(LocalizationHelper.GetCharacterName(speaker.character));
        speakerName.color = speaker.character.nameColor;

        if (speaker.character.basePortrait != null)
        {
            speakerImage.enabled = true;
            eyesImage.enabled = true;
            mouthImage.enabled = true;
            SetFaceAndExpression(speaker);
        }
        else
        {
            speakerImage.enabled = false;
            eyesImage.enabled = false;
            mouthImage.enabled = false;
        }
    }

    /// <summary>
    /// Shows the base portrait with an idle breathing loop, where -1 loops yoyo the Y scale between
    /// 1 and 0.95 every 0.5 s without end. Only the first expression set is used, and a missing
    /// eyes or mouth sprite hides just that layer.
    /// </summary>
    private void SetFaceAndExpression(Dialog.Speaker speaker)
    {
        Sprite speakerSprite = speaker.character.basePortrait;
        speakerImage.sprite = speakerSprite;
        speakerImage.SetNativeSize();
        speakerImage.transform.localScale = Vector3.one;

        speakerImage.transform.DOKill();
        speakerImage.transform.DOScaleY(0.95f, 0.5f).SetLoops(-1, LoopType.Yoyo);

        CharacterData.ExpressionSet expressionSet = speaker.character.expressionFeatures.Length > 0 ? speaker.character.expressionFeatures[0] : null;

        if (expressionSet == null)
        {
            eyesImage.enabled = false;
            mouthImage.enabled = false;
            return;
        }

        //set eyes
        if (expressionSet.eyes != null)
        {
            Sprite eyePortrait = expressionSet.eyes;
            eyesImage.sprite = eyePortrait;
            eyesImage.SetNativeSize();

            Vector2 spriteSizeDelta = eyesImage.rectTransform.sizeDelta;
            // Converts the sprite's pixel pivot into a 0–1 RectTransform pivot by dividing by the
            // native size; e.g. pivot (32, 16) on a 64×32 size gives (0.5, 0.5). Zeroing
            // anchoredPosition then puts that point on the anchor.
            Vector2 normalizedPivot = new Vector2(eyePortrait.pivot.x / spriteSizeDelta.x, eyePortrait.pivot.y / spriteSizeDelta.y);
            eyesImage.rectTransform.pivot = normalizedPivot; //Fix anchoring to original sprite origin point.
            eyesImage.rectTransform.anchoredPosition = Vector3.zero;
        }
        else
        {
            eyesImage.enabled = false;
        }

        //set mouth
        if (expressionSet.mouth != null)
        {
            Sprite mouthPortrait = expressionSet.mouth;
            mouthImage.sprite = mouthPortrait;
            mouthImage.SetNativeSize();

            Vector2 mouthSizeDelta = mouthImage.rectTransform.sizeDelta;
            Vector2 normalizedPivot = new Vector2(mouthPortrait.pivot.x / mouthSizeDelta.x, mouthPortrait.pivot.y / mouthSizeDelta.y);
            mouthImage.rectTransform.pivot = normalizedPivot; //Fix anchoring to original sprite origin point.
            mouthImage.rectTransform.anchoredPosition = Vector3.zero;
        }
        else
        {
            mouthImage.enabled = false;
        }
    }

    /// <summary>
    /// Ignored while the bubble is popping in. While typing, one press completes the tween:
    /// Kill(true) runs its OnComplete, which clears isDialogPlaying and updates ended, and all
    /// characters are made visible. Only a press after typing has finished advances the dialog.
    /// </summary>
    public void Next()
    {
        if (isDialogBoxAppearing)
            return;

        if (isDialogPlaying)
        {
            if (tween.IsPlaying() && tween.ElapsedPercentage() < 1f)
            {
                tween.Kill(true);
                message.maxVisibleCharacters = message.GetTextInfo(message.text).characterCount;
            }

            return;
        }


        // False only on the last line of the last speaker, which is when the panel hides instead
        // of advancing.
        bool valid = !(speakerIndex == block.speakers.Length - 1 &&
                      lineIndex == block.speakers[speakerIndex].lines.Length - 1);

        if (valid)
        {
            // Example: speakers with 2 and 3 lines; from (0, 1) the cursor moves to (1, 0), and
            // from (1, 2) valid is false, so the panel hides.
            if (lineIndex == block.speakers[speakerIndex].lines.Length - 1)
            {
                lineIndex = 0;
                speakerIndex++;
            }
            else
            {
                lineIndex++;
            }

            SetData(block.speakers[speakerIndex], block.speakers[speakerIndex].lines[lineIndex]);
            OnNext();
        }
        else
        {
            Hide();
        }

        // The button sound plays on an advance or a hide, but not on the early returns above.
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
    }

    public bool HasEnded()
    {
        return ended;
    }

    /// <summary>
    /// Reveal duration equals beepInterval times the number of beeps, where beeps = ceil(characters
    /// / charsPerBeep). Example: 45 characters, 4 characters per beep and a 0.1 s interval give 12
    /// beeps and 1.2 s. The start beep counts as the first; OnUpdate adds one each time the
    /// accumulated time passes the interval, keeping the remainder and stopping at the total.
    /// </summary>
    private void OnShow()
    {
        message.DOKill();

        TMP_TextInfo textInfo = message.GetTextInfo(message.text);

        float beepRate = configContext.gameConfig.value.panelSystemData.dialogBeepInterval;
        float charsPerBeep = configContext.gameConfig.value.panelSystemData.dialogCharsPerBeep;
        int beeps = Mathf.CeilToInt(textInfo.characterCount / charsPerBeep);

        float elapsed = 0;
        int beepCount = 0;
        isDialogPlaying = true;

        tween = message
                .DOMaxVisibleCharacters(textInfo.characterCount, beepRate * beeps)
                .SetUpdate(true)
                .SetEase(Ease.Linear)
                .OnStart(() =>
                {
                    elapsed = 0;
                    Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.dialogBeep);
                    beepCount = 1;
                })
                .OnUpdate(() =>
                {
                    elapsed += Time.deltaTime;
                    if (elapsed > beepRate && beepCount < beeps)
                    {
                        Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.dialogBeep);
                        elapsed -= beepRate;
                        beepCount++;
                    }
                })
                .OnComplete(() =>
                {
                    // ended is only recomputed here, so it reflects the cursor at the moment a
                    // line finishes revealing.
                    ended = speakerIndex == block.speakers.Length - 1 && lineIndex == block.speakers[speakerIndex].lines.Length - 1;
                    isDialogPlaying = false;
                });
    }

    /// <summary>
    /// Pops the bubble in again at the new side when the side or speaker name differs from the
    /// previous line; otherwise typing starts immediately. A null character counts as an empty
    /// name, so two consecutive empty speakers on one side count as the same.
    /// </summary>
    private void OnNext()
    {
        var speaker = block.speakers[speakerIndex];
        Dialog.Speaker.Side side = speaker.side;
        CharacterData character = speaker.character;
        string speakerName = character == null ? string.Empty : LocalizationHelper.GetCharacterName(character);
        if (side != previousSide || speakerName != previousSpeaker)
        {
            previousSide = side;
            previousSpeaker = speakerName;
            bool isLeft = side == Dialog.Speaker.Side.Left;
            dialogBoxTransform.pivot = new Vector2(isLeft ? 0 : 1, 0f);
            dialogBoxTransform.anchoredPosition = new Vector2(bubbleLayoutElement.preferredWidth * 0.5f * (isLeft ? -1 : 1), bubbleYPos);
            dialogBoxTransform.localScale = Vector2.zero;
            isDialogBoxAppearing = true;
            dialogBoxTransform.DOScale(desiredScale, configContext.gameConfig.value.panelSystemData.dialogPanelShowTime).SetUpdate(true).SetEase(Ease.OutBack)
                              .OnComplete(() =>
                               {
                                   isDialogBoxAppearing = false;
                                   OnShow();
                               });
        }
        else
        {
            OnShow();
        }
    }

    /// <summary>
    /// Kill without completion skips the reveal tween's OnComplete, so ended keeps its previous
    /// value here.
    /// </summary>
    public void ResetPanel()
    {
        isDialogBoxAppearing = false;
        isDialogPlaying = false;
        if (tween != null && tween.IsActive())
            tween.Kill();
        dialogBoxTransform.DOKill();
        dialogBoxTransform.localScale = Vector2.zero;
        speakerIndex = 0;
    }

    /// <summary>
    /// SetData must already have run, since the pop-in ends in OnShow, which reads message.text and
    /// block.
    /// </summary>
    public override void Show()
    {
        ResetPanel();
        baseCanvas.enabled = true;
        ShowAnimation();
    }

    /// <summary>
    /// The shrink tween is started and base.Hide runs immediately, without waiting for it to
    /// finish.
    /// </summary>
    public override void Hide()
    {
        HideAnimation();
        base.Hide();
    }

    /// <summary>
    /// In two-player mode, the first input claims control for 0.2 s of unscaled time. During that
    /// window, the other player's input is dropped, and the controlling player's input passes
    /// without renewing the lock. Other modes have no lock.
    /// </summary>
    public override void ProcessInput(int playerID, UIInputActions action)
    {
        if (Contexts.sharedInstance.gameState.gameMode.value == GameMode.TwoPlayer)
        {
            if (allowOtherPlayerInput)
            {
                allowOtherPlayerInput = false;
                playerInControl = playerID;
                DOTween.Sequence()
                       .SetUpdate(true)
                       .AppendInterval(.2f)
                       .OnComplete(() => { allowOtherPlayerInput = true; });
            }
            else if (playerID != playerInControl) return;
        }

        switch (action)
        {
            case UIInputActions.Submit:
                Next();
                break;
            default:
                break;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
            Next();
    }
}
