/*
 * Provides an on-screen text console. Every write appends to one StringBuilder, pushes it into the
 * TextMeshPro label and scrolls to the bottom. Submitted input goes out through
 * OnInputFieldSubmit; the field is then emptied and selection returns to the input button. The
 * public *_Submit and OnEditEnd methods are entry points for UI events.
 */
using Sigtrap.Relays;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GUIDebugConsole : MonoBehaviour
{
    [SerializeField] private ScrollRect scrollRect;
    [SerializeField] private TextMeshProUGUI output;
    [SerializeField] private TMP_InputField inputField;
    [Header( "[ Buttons ]" )]
    [SerializeField] private Button inputButton;
    [SerializeField] private Button submitButton;
    [SerializeField] private Button clearButton;

    public Relay<string> OnInputFieldSubmit = new Relay<string>();

    private StringBuilder sb = new StringBuilder();

    /// <summary>
    /// The listener is added on enable and removed on disable, so toggling the console never
    /// registers it twice.
    /// </summary>
    void OnEnable()
    {
        clearButton.OnPointerClickAsRelay().AddListener( clearOutputButton_OnPointerClick );
        inputButton.Select();
    }

    void OnDisable()
    {
        clearButton.OnPointerClickAsRelay().RemoveListener( clearOutputButton_OnPointerClick );
    }

    public void ClearOutput()
    {
        sb.Length = 0;
        output.SetText( sb );

        // Forcing the canvas update lets the layout take the new text size before the scroll is
        // set; 0 is the bottom of the ScrollRect.
        Canvas.ForceUpdateCanvases();
        scrollRect.verticalNormalizedPosition = 0.0f;
    }

    public void Log(object line)
    {
        sb.AppendLine( line.ToString() );
        output.SetText( sb );

        Canvas.ForceUpdateCanvases();
        scrollRect.verticalNormalizedPosition = 0.0f;
    }

    public void LogFormat(string format, params object[] args)
    {
        sb.AppendLine( string.Format( format, args ) );
        output.SetText( sb );

        Canvas.ForceUpdateCanvases();
        scrollRect.verticalNormalizedPosition = 0.0f;
    }

    private void clearOutputButton_OnPointerClick(PointerEventData pointerEventData)
    {
        ClearOutput();
    }

    public void inputField_OnEditEnd(string input)
    {
        SubmitInput();
    }

    public void inputButton_Submit()
    {
        // Selecting and activating the field lets typing start without a pointer click.
        EventSystem.current.SetSelectedGameObject( inputField.gameObject );
        inputField.ActivateInputField();
    }

    public void submitButton_Submit()
    {
        SubmitInput();
    }

    public void clearButton_Submit()
    {
        ClearOutput();
    }

    /// <summary>
    /// Selection goes back to the input button so controller navigation has a starting point again.
    /// </summary>
    private void SubmitInput()
    {
        OnInputFieldSubmit.Dispatch( inputField.text );
        inputField.text = string.Empty;
        EventSystem.current.SetSelectedGameObject( inputButton.gameObject );
    }
}
