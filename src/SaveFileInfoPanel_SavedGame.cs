/*
 * Pairs a save file info panel with a text label through public fields.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SaveFileInfoPanel_SavedGame : MonoBehaviour
{
    public SaveFileInfoPanel infoPanel;
    public TextMeshProUGUI barText;
}
