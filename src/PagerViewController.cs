/*
 * Shows a row of page indicator images, one per page, with the current page's image using the
 * selected sprite. SetValues stores the indices and derives the page count but draws nothing, so
 * UpdateView must follow it to create, show, hide and re-sprite the indicators.
 */
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

public class PagerViewController : MonoBehaviour
{
    [OnValueChanged("UpdateView")]
    [Range(0, 29)]
    public int pageIndex;

    [OnValueChanged("UpdateView")]
    [Range(0, 29)]
    public int maxPageIndex;

    /// <summary>
    /// Derived only in SetValues as maxPageIndex + 1; the inspector callbacks on the two index
    /// fields do not recompute it.
    /// </summary>
    private int numberOfPages;

    public CanvasGroup canvasGroup;

    [SerializeField] private RectTransform pageIndicatorContainer;
    [SerializeField] private GameObject pageIndicatorPrefab;

    public void SetValues(int pageIndex, int maxPageIndex)
    {
        this.pageIndex = pageIndex;
        this.maxPageIndex = maxPageIndex;

        numberOfPages = maxPageIndex + 1;
    }

    public void UpdateView()
    {
        // Instantiate prefabs if needed
        var missingIndicatorCount = numberOfPages - pageIndicatorContainer.childCount;

        // Indicators are only ever added, never destroyed; when the container already has as many
        // children as pages or more, the count is zero or negative and this loop does nothing.
        for (int i = 0; i < missingIndicatorCount; i++)
        {
            Instantiate(pageIndicatorPrefab, pageIndicatorContainer);
        }

        // Update each page indicator
        for (int i = 0; i < pageIndicatorContainer.childCount; i++)
        {
            var child = pageIndicatorContainer.GetChild(i);

            // Example: maxPageIndex 2 gives 3 pages; with 5 children, children 3 and 4 are hidden
            // and only child pageIndex gets the selected sprite.
            var visible = i < numberOfPages;
            var isCurrentPage = i == pageIndex;

            child.gameObject.SetActive(visible);
            child.GetComponent<Image>().sprite = isCurrentPage ? SingletonScriptableObject<InventoryConfig>.Instance.pageIndicator.selectedSprite : SingletonScriptableObject<InventoryConfig>.Instance.pageIndicator.normalSprite;
        }
    }
}
