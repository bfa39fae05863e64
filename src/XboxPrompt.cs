/*
 * Component holding serialized references for an on-screen prompt: canvas, fade group, message
 * texts, button hints, arrow animation and yes/no buttons. It also holds two completion callbacks,
 * the player being assigned and a join message format.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Gardaro.NativePlugins;
using DG.Tweening;
using TMPro;

public class XboxPrompt : MonoBehaviour
{
    [SerializeField] private Canvas canvas;
    [SerializeField] private CanvasGroup canvasGroup;

    [SerializeField] private Transform messageBoxTransform;
    [SerializeField] private TextMeshProUGUI messageBoxText;
    [SerializeField] private TextMeshProUGUI messageBottomBoxText;
    
    /// <summary>
    /// Receives a bool result when an assignment finishes; both callbacks start as null.
    /// </summary>
    private Action<bool> assignmentCompleteCallback = null;
    private Action warningCompleteCallback = null;
    /// <summary>
    /// Starts at 1 rather than 0.
    /// </summary>
    private int assigningPlayer = 1;
    /// <summary>
    /// The {0} placeholder is filled through string formatting before the fixed join text.
    /// </summary>
    private string joinFormatString = "{0} press any button to join.";

    [SerializeField] private ButtonHint submitButtonHint; 
    [SerializeField] private ButtonHint buttonHint;
    [SerializeField] private StaticAnimation arrowAnimation;
    [SerializeField] private Button yesButton;
    [SerializeField] private Button noButton;
    [SerializeField] private GameObject arrow;
}
