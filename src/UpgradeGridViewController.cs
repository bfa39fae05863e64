/*
 * Shows an upgrade screen's equipment or spells in a paged grid of 12 cells, and keeps a separate
 * selected cell for player 1 and for player 2. Each time the grid is redrawn, the game-state list
 * is copied, filtered, sorted and cut into the current page, and maxPageIndex is worked out again.
 * A selection index is a cell position on the current page; GetListIndex turns it into an index
 * into the sorted list. Input first goes to the acting player's detail view, and only then moves
 * the selection on a four-column layout, turning pages at the edges. Initialize must run before
 * Activate, because both Activate and Deactivate use the two detail controllers.
 */
using CatQuest.Data;
using Rewired;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class UpgradeGridViewController : MonoBehaviour
{

    /// <summary>
    /// With the four columns used by HandleInput, one page is three rows: cells 0 to 11.
    /// </summary>
    const int GRID_CELL_COUNT_PER_PAGE = 12;

    [NonSerialized]
    public CanvasGroup canvasGroup;

    [SerializeField]
    GridCellViewController[] gridCellViewControllers;

    [SerializeField]
    Button prevPageArrow, nextPageArrow;

    [SerializeField]
    PagerViewController pagerViewController;

    [SerializeField]
    SortTabViewController sortTabViewController;

    EquipmentSortType equipmentSortType;

    /// <summary>
    /// Rebuilt by every PopulateGridWithEquipments call. Selections are read from it through
    /// GetListIndex, so it must match what the grid shows.
    /// </summary>
    List<Equipment> sortedEquipments = new List<Equipment>();

    EquipmentComparerV2 equipmentComparer = new EquipmentComparerV2(EquipmentSortType.Body);

    /// <summary>
    /// Spell counterpart of sortedEquipments, rebuilt by PopulateGridWithSpells.
    /// </summary>
    List<SpellAttained> sortedSpells = new List<SpellAttained>();

    SpellComparer spellComparer = new SpellComparer();

    /// <summary>
    /// The selection indices are cell positions on the current page, not list positions; -1 means
    /// no cell is selected. maxPageIndex is set by the last grid population.
    /// </summary>
    int p1SelectionIndex, p2SelectionIndex, pageIndex, maxPageIndex;

    TabType tabType;

    UpgradeDetailViewController p1DetailViewController, p2DetailViewController, detailViewInControl;

    /// <summary>
    /// Hands player IDs 0 and 1 to the two detail views. It ends in Deactivate, so the grid starts
    /// with no listeners, and Activate must be called before any input arrives.
    /// </summary>
    public void Initialize(UpgradeDetailViewController p1DetailViewController, UpgradeDetailViewController p2DetailViewController)
    {
        this.p1DetailViewController = p1DetailViewController;
        this.p2DetailViewController = p2DetailViewController;
        p1DetailViewController.playerID = 0;
        p2DetailViewController.playerID = 1;
        Deactivate();
    }

    public void Activate()
    {
        // Deactivate removes exactly the listeners added here. A new handler added here also needs
        // a matching removal there.
        for (int i = 0; i < gridCellViewControllers.Length; i++)
        {
            gridCellViewControllers[i].OnCellEnter.AddListener(OnCellEnter);
            gridCellViewControllers[i].OnCellExit.AddListener(OnCellExit);
            gridCellViewControllers[i].OnCellClick.AddListener(OnCellClick);
        }
        sortTabViewController.OnSortTabClick.AddListener(OnSortTabClick);
        prevPageArrow.OnPointerClickAsRelay().AddListener(prevPageArrow_OnPointerClick);
        nextPageArrow.OnPointerClickAsRelay().AddListener(nextPageArrow_OnPointerClick);
        p1DetailViewController.OnUpgradeFail.AddListener(OnP1UpgradeFail);
        p2DetailViewController.OnUpgradeFail.AddListener(OnP2UpgradeFail);
    }

    public void Deactivate()
    {
        for (int i = 0; i < gridCellViewControllers.Length; i++)
        {
            gridCellViewControllers[i].OnCellEnter.RemoveListener(OnCellEnter);
            gridCellViewControllers[i].OnCellExit.RemoveListener(OnCellExit);
            gridCellViewControllers[i].OnCellClick.RemoveListener(OnCellClick);
        }
        sortTabViewController.OnSortTabClick.RemoveListener(OnSortTabClick);
        prevPageArrow.OnPointerClickAsRelay().RemoveListener(prevPageArrow_OnPointerClick);
        nextPageArrow.OnPointerClickAsRelay().RemoveListener(nextPageArrow_OnPointerClick);
        p1DetailViewController.OnUpgradeFail.RemoveListener(OnP1UpgradeFail);
        p2DetailViewController.OnUpgradeFail.RemoveListener(OnP2UpgradeFail);
    }

    /// <summary>
    /// The selection check here still runs against the lists from the previous population.
    /// UpdateGridView then rebuilds them and checks the selection again through
    /// UpdateSelectionView.
    /// </summary>
    public void SetTabType(TabType tabType)
    {
        this.tabType = tabType;
        pageIndex = 0;
        UpdateSortDisplay();
        UpdateSelectionIndex();
        UpdateGridView();
    }

    void OnCellEnter(GridCellViewController cell)
    {
        // Only select cell through tab on console.
        // On PC, our selection is the mouse cursor, which always hovers over any cell within entered event.
        if (Contexts.sharedInstance.input.inputSystemType.value == InputSystemType.Console)
        {
            var isKbm = ScriptingUtils.IsKBMAssignedToPlayer(0);
            if (isKbm)
            {
                // Array.IndexOf returns -1 for a cell that is not in gridCellViewControllers,
                // which leaves the selection empty.
                SelectCell(Array.IndexOf(gridCellViewControllers, cell), ref p1SelectionIndex);
            }
            else
            {
                SelectCell(Array.IndexOf(gridCellViewControllers, cell), ref p2SelectionIndex);
            }
        }
    }

    void OnCellExit(GridCellViewController cell)
    {
    }

    void OnCellClick(GridCellViewController cell)
    {
        var isKbm = ScriptingUtils.IsKBMAssignedToPlayer(0);
        int playerId;
        // Select cell according to player
        // Remember player 
        // Click player 1' side if KBM is in use.
        if (isKbm)
        {
            SelectCell(Array.IndexOf(gridCellViewControllers, cell), ref p1SelectionIndex);
            playerId = 0;
        }
        // Click player 2's side if console is in use.
        // Player CANNOT click on player 1's side with console.
        else
        {
            SelectCell(Array.IndexOf(gridCellViewControllers, cell), ref p2SelectionIndex);
            playerId = 1;
        }
        // On PC a click only selects. On console it also queues a Submit input action for the same
        // player, so the click acts at once.
        if (Contexts.sharedInstance.input.inputSystemType.value == InputSystemType.Console)
        {
            Submit(playerId);
        }
    }

    /// <summary>
    /// Writes through the ref. In single-player mode it also copies the new index into
    /// p2SelectionIndex. The previous cell is redrawn first to clear its highlight, then the new
    /// one.
    /// </summary>
    void SelectCell(int newIndex, ref int selectionIndex)
    {
        var prevSelectedIndex = selectionIndex;

        selectionIndex = newIndex;

        if (!Contexts.sharedInstance.gameState.IsTwoPlayerMode())
        {
            p2SelectionIndex = newIndex;
        }

        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
        UpdateSelectionView();
        UpdateSelectedCellView(prevSelectedIndex);
        UpdateSelectedCellView(newIndex);
    }

    void UpdateSelectionIndex()
    {
        int newCellIndex;

        // A selection that falls past the end of the list is reset to the default. For example, if
        // p1 is at cell 7 and the page holds 5 items, it becomes 0 on console or -1 on PC.
        // SelectCell runs again, but it stops, because the default either is valid or equals
        // itself.
        newCellIndex = IsValidSelectionIndex(p1SelectionIndex) ? p1SelectionIndex : GetDefaultSelectionIndex();

        if (newCellIndex != p1SelectionIndex)
        {
            SelectCell(newCellIndex, ref p1SelectionIndex);
        }

        // Player 2's index is written in place on this line. The comparison below then always
        // finds them equal, so player 2 is corrected without SelectCell's sound and cell redraw.
        newCellIndex = (p2SelectionIndex = IsValidSelectionIndex(p2SelectionIndex) ? p2SelectionIndex : GetDefaultSelectionIndex());

        if (newCellIndex != p2SelectionIndex)
        {
            SelectCell(newCellIndex, ref p2SelectionIndex);
        }
    }

    /// <summary>
    /// Populating sets maxPageIndex, which UpdatePagerView inside UpdateSelectionView needs to show
    /// the arrows. That is why populating comes before the selection update.
    /// </summary>
    void UpdateGridView()
    {
        ClearGrid();
        PopulateGrid();
        UpdateSelectionView();
        UpdateSortTabView();
    }

    void UpdateSelectionView()
    {
        UpdateSelectionIndex();
        UpdatePagerView();
        UpdateCharacterView();
    }

    /// <summary>
    /// Picks the starting sort for the tab: Melee for weapons, Body for everything else.
    /// </summary>
    void UpdateSortDisplay()
    {
        if (tabType == TabType.Weapon)
        {
            equipmentSortType = EquipmentSortType.Melee;
        }
        else
        {
            equipmentSortType = EquipmentSortType.Body;
        }
        equipmentComparer.SetSortType(equipmentSortType);
    }

    /// <summary>
    /// Cells past the end of a short last page are never filled by the populate loops. Resetting
    /// them here makes them show nothing.
    /// </summary>
    void ClearGrid()
    {
        for (int i = 0; i < gridCellViewControllers.Length; i++)
        {
            gridCellViewControllers[i].Reset();
        }
    }

    void PopulateGrid()
    {
        if (tabType == TabType.Spell)
        {
            PopulateGridWithSpells();
        }
        else
        {
            PopulateGridWithEquipments();
        }
    }

    /// <summary>
    /// The Weapon tab keeps only weapon-part equipment; every other non-spell tab keeps everything
    /// except weapons.
    /// </summary>
    void PopulateGridWithEquipments()
    {
        sortedEquipments.Clear();
        sortedEquipments.AddRange(Contexts.sharedInstance.gameState.equipmentList.value);

        if (tabType == TabType.Weapon)
        {
            sortedEquipments.RemoveAll((Equipment e) => { return e.itemData.partType != EquipmentPartType.Weapon; });
        }
        else
        {
            sortedEquipments.RemoveAll((Equipment e) => { return e.itemData.partType == EquipmentPartType.Weapon; });
        }

        sortedEquipments.Sort(equipmentComparer);

        // Example: 30 items on page 2 give firstIndex 24 and lastIndex min(36, 30) = 30, so cells
        // 0 to 5 are filled.
        var firstIndex = pageIndex * GRID_CELL_COUNT_PER_PAGE;
        var lastIndex = Mathf.Min(firstIndex + GRID_CELL_COUNT_PER_PAGE, sortedEquipments.Count);

        for (int i = firstIndex; i < lastIndex; i++)
        {
            Equipment equipment = sortedEquipments[i];

            int index = i - firstIndex;
            // isLongWeapon is passed as useNativeSize, which decides how the cell sizes the icon.
            UpdateCellView(gridCellViewControllers[index], index, equipment.itemData.icon, Contexts.sharedInstance.gameState.GetEquipmentOwner(equipment), equipment.itemData.isLongWeapon);
        }

        // Integer division: 30 items give 29 / 12 = 2, 12 items give 0, and 0 items give -1 / 12 =
        // 0, since C# truncates toward zero.
        maxPageIndex = (sortedEquipments.Count - 1) / GRID_CELL_COUNT_PER_PAGE;
    }

    void PopulateGridWithSpells()
    {
        sortedSpells.Clear();
        sortedSpells.AddRange(Contexts.sharedInstance.gameState.spellsAttainedList.value);
        sortedSpells.Sort(spellComparer);

        var firstIndex = pageIndex * GRID_CELL_COUNT_PER_PAGE;
        var lastIndex = Mathf.Min(firstIndex + GRID_CELL_COUNT_PER_PAGE, sortedSpells.Count);

        for (int i = firstIndex; i < lastIndex; i++)
        {
            SpellAttained spellAttained = sortedSpells[i];

            int index = i - firstIndex;
            UpdateCellView(gridCellViewControllers[index], index, spellAttained.data.icon, Contexts.sharedInstance.gameState.GetSpellOwner(spellAttained));
        }

        maxPageIndex = (sortedSpells.Count - 1) / GRID_CELL_COUNT_PER_PAGE;
    }

    /// <summary>
    /// A cell is flagged for player 1 and player 2 separately by comparing its position with each
    /// selection index. Both flags can be set on one cell.
    /// </summary>
    void UpdateCellView(GridCellViewController cellViewController, int cellIndex, Sprite sprite, Owner owner, bool useNativeSize = false)
    {
        cellViewController.SetItemImage(sprite, useNativeSize);
        cellViewController.isTwoPlayerMode = Contexts.sharedInstance.gameState.IsTwoPlayerMode();
        cellViewController.SetValues(p1SelectionIndex == cellIndex, p2SelectionIndex == cellIndex, owner);
        cellViewController.UpdateView();
    }

    /// <summary>
    /// Each arrow is hidden at its end of the page range, so clicking it can never ask for a page
    /// outside 0..maxPageIndex.
    /// </summary>
    void UpdatePagerView()
    {
        prevPageArrow.gameObject.SetActive(pageIndex > 0);
        nextPageArrow.gameObject.SetActive(pageIndex < maxPageIndex);
        pagerViewController.SetValues(pageIndex, maxPageIndex);
        pagerViewController.UpdateView();
    }

    /// <summary>
    /// Each detail view gets the entry under its player's selection, or null when that selection is
    /// -1 or past the list. The kind of entry that does not apply to the tab is always cleared.
    /// </summary>
    void UpdateCharacterView()
    {
        if (tabType == TabType.Spell)
        {
            p1DetailViewController.SetSelectedItem(null);
            p2DetailViewController.SetSelectedItem(null);

            p1DetailViewController.SetSelectedSpell(IsValidSelectionIndex(p1SelectionIndex) ? sortedSpells[GetListIndex(p1SelectionIndex)] : null);
            p2DetailViewController.SetSelectedSpell(IsValidSelectionIndex(p2SelectionIndex) ? sortedSpells[GetListIndex(p2SelectionIndex)] : null);
            p1DetailViewController.UpdateView();
            p2DetailViewController.UpdateView();
        }
        else
        {
            p1DetailViewController.SetSelectedItem(IsValidSelectionIndex(p1SelectionIndex) ? sortedEquipments[GetListIndex(p1SelectionIndex)] : null);
            p2DetailViewController.SetSelectedItem(IsValidSelectionIndex(p2SelectionIndex) ? sortedEquipments[GetListIndex(p2SelectionIndex)] : null);
            p1DetailViewController.SetSelectedSpell(null);
            p2DetailViewController.SetSelectedSpell(null);
            p1DetailViewController.UpdateView();
            p2DetailViewController.UpdateView();
        }
    }

    /// <summary>
    /// Returns true when this grid or a detail view takes the action, including whenever either
    /// detail view is showing a message. It returns false for actions outside the navigation set.
    /// </summary>
    public bool HandleInput(int playerID, UIInputActions action)
    {
        var unhandled = false;
        if (!p1DetailViewController.isMessageShowing && !p2DetailViewController.isMessageShowing)
        {
            var detailViewController = GetDetailViewController(playerID);
            unhandled = detailViewController.HandleInput(action);
            if (unhandled)
            {
                return true;
            }
        }
        else
        {
            return true;
        }

        bool isPlayer1 = playerID == 0;
        int selectionIndex = isPlayer1 ? p1SelectionIndex : p2SelectionIndex;
        int page = pageIndex;

        unhandled = true;
        switch (action)
        {
            case UIInputActions.Up:
                // Moves up one row, for example from cell 5 to cell 1. The top row (0 to 3) stays
                // where it is.
                if (selectionIndex > 3)
                {
                    selectionIndex -= 4;
                }
                break;
            case UIInputActions.Down:
                // Moves down only from rows 0 and 1, and only onto a cell that holds an item. For
                // example, 2 becomes 6 only if list index pageIndex*12+6 exists.
                if (selectionIndex < 8 && IsValidSelectionIndex(selectionIndex + 4))
                {
                    selectionIndex += 4;
                }
                break;
            case UIInputActions.Left:
                // At left edge
                if (selectionIndex % 4 == 0)
                {
                    // On page 0 the page stays 0 and nothing moves. Otherwise, for example, cell 4
                    // on page 1 becomes cell 7 on page 0. UpdateGridView runs before the new index
                    // is stored, so it still sees the old index.
                    page = Mathf.Max(page - 1, 0);
                    if (pageIndex != page)
                    {
                        pageIndex = page;
                        // last column of the same row on the previous page
                        selectionIndex += 3;
                        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.pageChangedSFX);
                        UpdateGridView();
                    }
                }
                else if (selectionIndex % 4 > 0)
                {
                    selectionIndex--;
                }
                break;
            case UIInputActions.Right:
                // At right edge
                if (selectionIndex % 4 == 3)
                {
                    // For example, cell 7 on page 0 becomes cell 4 on page 1. On the last page the
                    // page stays the same and the selection does not move.
                    page = Mathf.Min(page + 1, maxPageIndex);
                    if (pageIndex != page)
                    {
                        pageIndex = page;
                        // first column of the same row on the next page
                        selectionIndex -= 3;
                        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.pageChangedSFX);
                        UpdateGridView();
                    }
                }
                else if (selectionIndex % 4 < 3 && IsValidSelectionIndex(selectionIndex + 1))
                {
                    selectionIndex++;
                }
                break;
            case UIInputActions.BottomLeft:
                // Turns the page without moving the selected cell. UpdateGridView then checks that
                // cell against the new page through UpdateSelectionIndex.
                page = Mathf.Max(page - 1, 0);
                if (pageIndex != page)
                {
                    pageIndex = page;
                    Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.pageChangedSFX);
                    UpdateGridView();
                }
                break;
            case UIInputActions.BottomRight:
                page = Mathf.Min(page + 1, maxPageIndex);
                if (pageIndex != page)
                {
                    pageIndex = page;
                    Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.pageChangedSFX);
                    UpdateGridView();
                }
                break;
            default:
                unhandled = false;
                break;
        }

        if (!unhandled)
        {
            return false;
        }

        // This compares with the stored field, which UpdateGridView may already have reset after a
        // page turn. If the move did not change the index, the cell is redrawn and the selection
        // sound plays anyway.
        var prevSelectionIndex = isPlayer1 ? p1SelectionIndex : p2SelectionIndex;
        bool indexChanged = selectionIndex != prevSelectionIndex;
        if (indexChanged)
        {
            ChangeSelection(playerID, selectionIndex);
        }
        else if (IsValidSelectionIndex(selectionIndex))
        {
            UpdateSelectedCellView(selectionIndex);
            Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
        }

        return unhandled;
    }

    /// <summary>
    /// Checks a cell position against the current tab's list on the current page. For example, page
    /// 1, cell 3 is list index 15, which is valid only when the list has at least 16 entries.
    /// Negative indices are never valid.
    /// </summary>
    bool IsValidSelectionIndex(int selectionIndex)
    {
        var len = 0;
        if (tabType == TabType.Spell)
        {
            len = sortedSpells.Count;
        }
        else
        {
            len = sortedEquipments.Count;
        }
        return selectionIndex >= 0 && GetListIndex(selectionIndex) < len;
    }

    /// <summary>
    /// Example: page 2, cell 5 gives 2 * 12 + 5 = 29.
    /// </summary>
    int GetListIndex(int selectionIndex)
    {
        return pageIndex * GRID_CELL_COUNT_PER_PAGE + selectionIndex;
    }

    UpgradeDetailViewController GetDetailViewController(int playerId)
    {
        return playerId == 0? p1DetailViewController : p2DetailViewController;
    }

    /// <summary>
    /// In two-player mode only the acting player's index changes. In single-player mode both
    /// indices take the new value, and player 1's index decides whether anything changed.
    /// </summary>
    void ChangeSelection(int playerId, int selectionIndex)
    {
        // If two player mode
        if (Contexts.sharedInstance.gameState.IsTwoPlayerMode())
        {
            if (playerId == 0)
            {
                // change player 1 selection
                if (p1SelectionIndex != selectionIndex)
                {
                    var prevSelectionIndex = p1SelectionIndex;
                    p1SelectionIndex = selectionIndex;
                    Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
                    UpdateSelectionView();
                    UpdateSelectedCellView(prevSelectionIndex);
                    UpdateSelectedCellView(selectionIndex);
                }
            }
            else
            {
                if (p2SelectionIndex != selectionIndex)
                {
                    var prevSelectionIndex = p2SelectionIndex;
                    p2SelectionIndex = selectionIndex;
                    Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
                    UpdateSelectionView();
                    UpdateSelectedCellView(prevSelectionIndex);
                    UpdateSelectedCellView(selectionIndex);
                }
            }
        }
        // If single player mode
        else
        {
            if (p1SelectionIndex != selectionIndex)
            {
                var prevSelectionIndex = p1SelectionIndex;
                p1SelectionIndex = p2SelectionIndex = selectionIndex;
                Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
                UpdateSelectionView();
                UpdateSelectedCellView(prevSelectionIndex);
                UpdateSelectedCellView(selectionIndex);
            }
        }
    }

    /// <summary>
    /// Only the left mouse button counts. The click runs as player 0's BottomLeft action, so it
    /// goes through the same checks as controller input, including the message-showing block.
    /// </summary>
    void prevPageArrow_OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            HandleInput(0, UIInputActions.BottomLeft);
        }
    }

    void nextPageArrow_OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            HandleInput(0, UIInputActions.BottomRight);
        }
    }

    /// <summary>
    /// Console starts on the first cell. Elsewhere, -1 leaves nothing selected until the pointer
    /// picks a cell.
    /// </summary>
    int GetDefaultSelectionIndex()
    {
        if (Contexts.sharedInstance.input.inputSystemType.value == InputSystemType.Console)
        {
            return 0;
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// Folds a list position back onto the cell array. For example, with 12 cells, list index 14
    /// gives cell 2.
    /// </summary>
    int GetSelectionIndex(int listIndex)
    {
        return listIndex % gridCellViewControllers.Length;
    }

    void UpdateSelectedCellView(int selectionIndex)
    {
        // The validity check skips -1 and cells past the end of the list, so the array is only
        // indexed at cells that hold an entry.
        if (IsValidSelectionIndex(selectionIndex))
        {
            var cellViewController = gridCellViewControllers[selectionIndex];
            // Keeps the owner already stored on the cell and updates only the two selection
            // highlights.
            cellViewController.SetValues(p1SelectionIndex == selectionIndex, p2SelectionIndex == selectionIndex, cellViewController.itemOwner);
            cellViewController.UpdateView();
        }
    }

    void Submit(int playerID)
    {
        // The submit is sent through the input context as that player's Submit action. Whatever
        // handles Submit there does the work, not this class.
        Contexts.sharedInstance.input.CreateInputAction(playerID, InputActionType.Submit);
    }

    void OnSortTabClick(int idx)
    {
        // The tab index is cast straight to the enum, so the tab order must match the enum's
        // numeric values.
        equipmentSortType = (EquipmentSortType)idx;
        DoSort();
    }

    void DoSort()
    {
        // The comparer must hold the new type before UpdateGridView re-sorts. The page index is
        // kept, so the same page shows the reordered list.
        equipmentComparer.SetSortType(equipmentSortType);
        sortTabViewController.SetSortType(equipmentSortType);
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
        UpdateGridView();
    }

    /// <summary>
    /// Each call toggles between two sort types: Melee and Ranged for weapons, Head and Body
    /// otherwise.
    /// </summary>
    void Sort()
    {
        if (tabType == TabType.Weapon)
        {
            equipmentSortType = equipmentSortType == EquipmentSortType.Melee ? EquipmentSortType.Ranged : EquipmentSortType.Melee;
        }
        else
        {
            equipmentSortType = equipmentSortType == EquipmentSortType.Head ? EquipmentSortType.Body : EquipmentSortType.Head;
        }
        DoSort();
    }

    void UpdateSortTabView()
    {
        sortTabViewController.UpdateView();
    }

    void OnP1UpgradeFail()
    {
        // Shakes the cell at player 1's current selection on this page.
        OnUpgradeFail(p1SelectionIndex);
    }

    void OnP2UpgradeFail()
    {
        OnUpgradeFail(p2SelectionIndex);
    }

    void OnUpgradeFail(int index)
    {
        // The index is used directly as the cell position, with the negative sound played as
        // feedback.
        gridCellViewControllers[index].Shake();
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonNegativeSFX);
    }

}
