/*
 * Shows each player's latest input axis values as text by listening for updates to entities in the
 * input context's InputAxis group.
 */
using UnityEngine;
using TMPro;

public class DebugInputView : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI p1axis;
    [SerializeField]
    private TextMeshProUGUI p1action;
    [SerializeField]
    private TextMeshProUGUI p2axis;
    [SerializeField]
    private TextMeshProUGUI p2action;

    void Start()
    {
        Contexts.sharedInstance.input.GetGroup(InputMatcher.InputAxis).OnEntityUpdated += (group, entity, index, previousComponent, newComponent) =>
        {
            // Player id 0 writes the first player's label and id 1 the second; updates for any
            // other id are ignored.
            if (entity.inputPlayerId.value == 0)
            {
                p1axis.text = $"X: {entity.inputAxis.x}\nY: {entity.inputAxis.y}";
            }

            if (entity.inputPlayerId.value == 1)
            {
                p2axis.text = $"X: {entity.inputAxis.x}\nY: {entity.inputAxis.y}";
            }
        };
    }
}
