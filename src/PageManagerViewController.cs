/*
 * Page dot indicator. SetNumberOfPages shows the first N dot images, SelectPage recolours the
 * chosen dot and restores the previous one, and the canvas group fades the whole row in or out.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PageManagerViewController : MonoBehaviour {
    [SerializeField]
    List<Image> pageImages;
    [SerializeField]
    CanvasGroup canvasGroup;

    public Color defaultColor;
    public Color selectedColor;

    /// <summary>
    /// Both start at 0, so SelectPage ignores every index until SetNumberOfPages sets a count.
    /// </summary>
    int previousIndex;
    int activePages;

    public void Init() {
        canvasGroup.alpha = 0f;
    }

    public void SelectPage(int index) {
        // Out-of-range indices are ignored and the highlight stays where it was.
        if (index < 0 || index >= activePages) return;

        // previousIndex may point at a dot hidden by a smaller page count, and that dot is still
        // reset to defaultColor.
        pageImages[previousIndex].color = defaultColor;
        pageImages[index].color = selectedColor;

        previousIndex = index;
    }

    /// <summary>
    /// Zero is allowed, and so is a count equal to the number of page images, which shows every
    /// image.
    /// </summary>
    public void SetNumberOfPages(int number) {
        if (number < 0 || number > pageImages.Count) return;
        activePages = number;

        for (int i = 0; i < pageImages.Count; i++) {
            pageImages[i].gameObject.SetActive(i < number);
        }
    }

    public void SetPageIndicatorsVisible(bool on) {
        canvasGroup.DOKill();

        if (on) {
            // SetUpdate(true) runs the fade on unscaled time, so it still plays while
            // Time.timeScale is 0.
            canvasGroup.DOFade(1f, 0.5f).SetUpdate(true);
        } else {
            canvasGroup.DOFade(0f, 0.5f).SetUpdate(true);
        }
    }
}
