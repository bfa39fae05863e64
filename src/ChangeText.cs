/*
 * Shows a signed stat change: it is hidden at zero and tinted with the inventory config's positive
 * or negative color. The number uses the shared signed format string.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ChangeText : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI textMesh;

    public void SetValue(int change)
    {
        textMesh.enabled = change != 0;
        textMesh.color = change > 0 ? SingletonScriptableObject<InventoryConfig>.Instance.positiveValueTextColor : SingletonScriptableObject<InventoryConfig>.Instance.negativeValueTextColor;
        textMesh.text = change.ToString(Constants.Strings.SignedValueStringFormat);
    }
}
