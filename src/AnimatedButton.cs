/*
 * Gives a UI button a quick scale animation for hover, press and release, driven both by pointer
 * events and by a Rewired action. OnEnable subscribes four pointer handlers to the button's relay
 * events and OnDisable removes the same four, so the two lists must stay matched. Each frame,
 * Update polls the configured action and treats a press like a left-click press and a release like
 * a left-click release. All animation goes through ScaleDown, ScaleUp and RevertToOriginalScale,
 * which tween the image and the label separately and skip whichever is unassigned.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using Rewired;
using TMPro;

public class AnimatedButton : MonoBehaviour
{
    [SerializeField]
    public Button button;
    [SerializeField]
    public Image image;
    [SerializeField]
    TextMeshProUGUI textMesh;
    
    /// <summary>
    /// Rewired player to poll, but only in two-player mode; otherwise player 0 is read. A value of
    /// -1 turns off polling in Update.
    /// </summary>
    [ActionIdProperty(typeof(RewiredConsts.Player))]
    [SerializeField]
    int playerId = 0;
    /// <summary>
    /// A value of -1 also turns off polling in Update.
    /// </summary>
    [ActionIdProperty(typeof(RewiredConsts.Action))]
    [SerializeField]
    int actionId;
    /// <summary>
    /// When set, Update polls the negative side of the action instead of the positive one.
    /// </summary>
    [SerializeField]
    bool isNegative;

    /// <summary>
    /// Suppresses only the hover scale-up; press and release still animate.
    /// </summary>
    public bool disableMouseOver;
    /// <summary>
    /// When false, Update returns at once, so only pointer events animate the button.
    /// </summary>
    public bool enableButtonUpdate = true;

    public void SetButtonSprite(Sprite sprite) {
        image.sprite = sprite;
    }

    public void SetPlayerId(int playerId) {
        this.playerId = playerId;
    }

    private void OnEnable() {
        button.OnPointerEnterAsRelay().AddListener(OnPointerEnter);
        button.OnPointerExitAsRelay().AddListener(OnPointerExit);
        button.OnPointerDownAsRelay().AddListener(OnPointerDown);
        button.OnPointerUpAsRelay().AddListener(OnPointerUp);
    }

    private void OnDisable() {
        button.OnPointerEnterAsRelay().RemoveListener(OnPointerEnter);
        button.OnPointerExitAsRelay().RemoveListener(OnPointerExit);
        button.OnPointerDownAsRelay().RemoveListener(OnPointerDown);
        button.OnPointerUpAsRelay().RemoveListener(OnPointerUp);
    }

    private void Update() {
        if(!enableButtonUpdate) {
            return;
        }
        
        bool hasInvalidID = playerId == -1 ||
            actionId == -1;
        if (hasInvalidID) return;

        // In single-player mode the configured id is ignored and player 0 is read, so one player's
        // bindings drive every such button.
        int rewiredPlayerID = Contexts.sharedInstance.gameState.IsTwoPlayerMode() ? playerId : 0;
        Player rPlayer = ReInput.players.GetPlayer(rewiredPlayerID);        

        // Down and up are checked independently in the same frame; if both report true, both
        // handlers run, down first.
        bool buttonDown = isNegative ? rPlayer.GetNegativeButtonDown(actionId) : rPlayer.GetButtonDown(actionId);
        if (buttonDown) {
            OnButtonDown();
        }
        bool buttonUp = isNegative ? rPlayer.GetNegativeButtonUp(actionId) : rPlayer.GetButtonUp(actionId);
        if(buttonUp) {
            OnButtonUp();
        }
    }

    #region Events

    private void OnPointerEnter(PointerEventData eventData) {
        if(!disableMouseOver) {
            ScaleUp();
        }        
    }

    /// <summary>
    /// Leaving resets the scale even when disableMouseOver blocked the scale-up, and also undoes a
    /// pressed look if the pointer slides off while held.
    /// </summary>
    private void OnPointerExit(PointerEventData eventData) {
        RevertToOriginalScale();
    }

    private void OnPointerDown(PointerEventData eventData) {
        // Only the left mouse button presses the button down; OnPointerUp checks the same button,
        // so right or middle clicks never change the scale.
        if (eventData.button == PointerEventData.InputButton.Left) {
            ScaleDown();
        }
    }

    private void OnPointerUp(PointerEventData eventData) {
        if (eventData.button == PointerEventData.InputButton.Left) {
            RevertToOriginalScale();
        }
    }

    private void OnButtonDown() {
        ScaleDown();
    }

    private void OnButtonUp() {
        RevertToOriginalScale();
    }

    #endregion Events

    /// <summary>
    /// Shrinks to 90 percent over 0.1 seconds; SetUpdate(true) runs the tween on unscaled time, so
    /// it still animates when Time.timeScale is 0.
    /// </summary>
    private void ScaleDown() {
        if(image != null)
            image.rectTransform.DOScale(0.9f, 0.1f).SetUpdate(true);

        if(textMesh != null)
            textMesh.DOScale(0.9f, 0.1f).SetUpdate(true);
    }

    /// <summary>
    /// Grows to 110 percent over 0.1 seconds, also on unscaled time.
    /// </summary>
    private void ScaleUp() {
        if(image != null)
            image.rectTransform.DOScale(1.1f, 0.1f).SetUpdate(true);

        if(textMesh != null)
            textMesh.DOScale(1.1f, 0.1f).SetUpdate(true);
    }

    /// <summary>
    /// Tweens back to scale 1, which this component treats as the resting size whatever scale the
    /// objects started with.
    /// </summary>
    private void RevertToOriginalScale() {
        if(image != null)
            image.rectTransform.DOScale(1f, 0.1f).SetUpdate(true);

        if(textMesh != null)
            textMesh.DOScale(1f, 0.1f).SetUpdate(true);
    }
}
