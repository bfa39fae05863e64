/*
 * Shows a quest title banner labelled as a main or side quest, plays its animator state and hides
 * itself three seconds later.
 */
using Gardaro.Localization;
using UnityEngine;
using DG.Tweening;

public class QuestTitlePanelViewController : BasePanelViewController
{
    [SerializeField] private Animator animator;
    /// <summary>
    /// Hashed once, so Play doesn't convert the state name on each call.
    /// </summary>
    private static int gameOverHash = Animator.StringToHash("UI_GameOver");
    [SerializeField] private TMPro.TextMeshProUGUI titleText;
    [SerializeField] private TMPro.TextMeshProUGUI questTypeText;
    public bool isMainQuest;

    public void SetData(string title)
    {
        titleText.SetTranslatedText(title);
    }

    public override void Show()
    {
        // The label is picked by isMainQuest, so set that field before calling Show.
        questTypeText.Translate(isMainQuest ? "Script/MAIN_QUEST" : "Script/SIDE_QUEST");
        baseCanvas.enabled = true;
        DOTween.Sequence()
            .AppendCallback(() =>
            {
                animator.Play(gameOverHash);
                
            })
            .AppendInterval(3f)
            .AppendCallback(() =>
            {
                Hide();
            });
    }

    public override void Hide()
    {
        base.Hide();
    }
}
