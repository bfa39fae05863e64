/*
 * Inspector buttons compare right-to-left handling of one I2 Localization term on a world
 * TextMeshPro and a UI TextMeshProUGUI. The RTLTMP buttons switch the global language to Arabic or
 * English, set the translated text and toggle isRightToLeftText. I2_FixTexts logs translations
 * with fix off and on, then shapes its own formatted text with RTLSupport.FixRTL.
 */
using I2.Loc;
using RTLTMPro;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;

public class RTLTest : MonoBehaviour
{
    [Header( "Targets" )]
    [SerializeField] private TextMeshPro textMesh;
    [SerializeField] private TextMeshProUGUI textMeshGUI;

    [TermsPopup]
    [SerializeField] private string term;

    [Button()]
    void RTLTMP_FixTexts()
    {
        LocalizationManager.CurrentLanguage = "Arabic";

        textMesh.text = LocalizationHelper.Translate( term );
        textMesh.isRightToLeftText = true;

        textMeshGUI.text = LocalizationHelper.Translate( term );
        textMeshGUI.isRightToLeftText = true;
    }

    [Button()]
    void RTLTMP_UnfixTexts()
    {
        LocalizationManager.CurrentLanguage = "English";

        textMesh.text = LocalizationHelper.Translate( term );
        textMesh.isRightToLeftText = false;

        textMeshGUI.text = LocalizationHelper.Translate( term );
        textMeshGUI.isRightToLeftText = false;
    }

    [Button()]
    void I2_FixTexts()
    {
        LocalizationManager.CurrentLanguage = "Arabic";

        // Print I2Loc Text with the Terms we want to RTL, but only terms we want to substitue
        Debug.LogFormat( "Fix=false {0}", LocalizationManager.GetTranslation( term, false ) );

        var text = LocalizationManager.GetTranslation( term, false );
        // The number fills a {0} placeholder in the translation. Without a placeholder it is
        // dropped, and malformed braces make string.Format throw.
        var formattedText = string.Format( text, 123 );
        Debug.LogFormat( "Fix=false Translate {0}", LocalizationHelper.Translate( formattedText ) );

        // Print out what happens when we pass "fix" as true
        Debug.LogFormat( "Fix=true {0}", LocalizationManager.GetTranslation( term, true ) );

        Debug.LogFormat( "IgnoreNumbers={0}", LocalizationManager.GetTranslation( term, true ) );

        textMesh.text = RTLSupport.FixRTL( formattedText, true, true, false );
        textMesh.isRightToLeftText = true;

        // Only the UI copy is additionally reversed with I2Utils.ReverseText after shaping.
        textMeshGUI.text = I2Utils.ReverseText( RTLSupport.FixRTL( formattedText, true, true, false ) );
        textMeshGUI.isRightToLeftText = true;
    }
}
