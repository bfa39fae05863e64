/*
 * Thin wrapper that forwards sorting, showing and timed hiding to the glow QuestObject.
 */
using UnityEngine;

public class AncientTabletView : MonoBehaviour {
    [SerializeField] QuestObject glow;

    public void UpdateView() {
        glow.UpdateSortingOrder(transform.position.y, 1);
    }

    public void Show() {
        glow.Show();
    }

    public void Hide(float t) {
        glow.Hide(1, t);
    }
}
