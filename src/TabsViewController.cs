/*
 * Tab row where the active tab is raised by yOffset and the previously active one is lowered back.
 * Each move is a 0.1 s tween on unscaled time.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TabsViewController : MonoBehaviour {
    public UIButtonViewController[] tabs;
    public float yOffset;

    UIButtonViewController currentTab;
    float yOriginal;

    public void Init() {
        // All tabs rest at the first tab's starting height, so Init must run before ShowTab.
        yOriginal = tabs[0].transform.localPosition.y;
    }

    public void ShowTab(TabType type) {
        if (currentTab != null) {
            currentTab.transform.DOKill();
            currentTab.transform.DOLocalMoveY(yOriginal, 0.1f).SetEase(Ease.OutCubic).SetUpdate(true);
        }

        // TabType values index into tabs, so the array order must match the enum.
        currentTab = tabs[(int)type];
        currentTab.transform.DOKill();
        currentTab.transform.DOLocalMoveY(yOriginal + yOffset, 0.1f).SetEase(Ease.OutCubic).SetUpdate(true);
    }

    public void SetVisibleTabs(bool showHelmet = true, bool showArmor = true, bool showWeapon = true, bool showSpells = true) {
        // Hides each tab's parent object rather than the button itself.
        tabs[(int)TabType.Helmet].transform.parent.gameObject.SetActive(showHelmet);
        tabs[(int)TabType.Armor].transform.parent.gameObject.SetActive(showArmor);
        tabs[(int)TabType.Weapon].transform.parent.gameObject.SetActive(showWeapon);
        tabs[(int)TabType.Spell].transform.parent.gameObject.SetActive(showSpells);
    }
}
