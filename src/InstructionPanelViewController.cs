/*
 * Displays a translated instruction, optionally with a tutorial button hint. SetData or
 * SetDataForTutorial must come before Show, because the usesButtonHint flag they set decides
 * whether Show activates and shows the hint or deactivates and hides it.
 */
using Gardaro.Localization;
using TMPro;
using UnityEngine;

public class InstructionPanelViewController : BasePanelViewController
{
    [SerializeField]
    private ButtonHint buttonHint;

    [SerializeField]
    private TextMeshProUGUI instruction;

    private bool usesButtonHint;

    public void SetData(string message)
    {
        usesButtonHint = false;
        SetText(message);
    }

    public void SetDataForTutorial(string message, int playerId, int actionId)
    {
        usesButtonHint = true;
        SetText(message);
        buttonHint.SetValues(playerId, actionId, true);
    }

    private void SetText(string message)
    {
        instruction.SetTranslatedText(message);
    }

    public override void Show()
    {
        baseCanvas.enabled = true;

        buttonHint.gameObject.SetActive(usesButtonHint);
        buttonHint.UpdateView();

        if (usesButtonHint)
            buttonHint.Show();
        else
            buttonHint.Hide();
    }

    public override void Hide()
    {
        base.Hide();
    }
}
