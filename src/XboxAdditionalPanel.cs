using TMPro;
using UnityEngine;

/// <summary>
/// This class controls Options panel graphics and clicks at additional screens for Xbox One
/// </summary>
public class XboxAdditionalPanel : MonoBehaviour
{
	public GameObject userPanel;
	private TextMeshProUGUI userText;
	private Animator userAnimator;
    /// <summary>
    /// Backing field for IsOptionsMenuShown. The property only stores and returns it, with no side
    /// effects.
    /// </summary>
    private bool m_menuShowed;

	// To show 'Accept connection' box
	public XboxPrompt xboxPrompt;

    public bool IsOptionsMenuShown
    {
        get
        {
            return m_menuShowed;
        }
        set
        {
            m_menuShowed = value;
        }
    }
}
