/*
 * Shows the inventory's equipment or spell list as a paged grid of cells, three rows of four and
 * twelve per page, and keeps a separate cell selection for each of two players. Every redraw
 * rebuilds a filtered, sorted copy of the game-state list and fills the current page's cells. It
 * then rechecks the selections and updates the pager and both character panels, in that order.
 * Selection changes from the pad, pointer and character panels go through SelectCell or
 * ChangeSelection, which store a cell index on the current page (or -1 for none) and redraw the
 * old and new cells. Initialize must run before Activate, and Deactivate removes what Activate
 * subscribed.
 */
using System;
using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GridViewController : InventorySubViewController, IEquippedItemsListener, IInputHandler, IEquippedSpellsListener
{
    /// <summary>
    /// Page size; the navigation in HandleInput treats a page as rows of four cells (indexes 0-3,
    /// 4-7, 8-11).
    /// </summary>
    private const int cellsPerPage = 12;

    [SerializeField]
    private GridCellViewController[] gridCellViewControllers;
    [SerializeField]
    private Button prevPageArrow;
    [SerializeField]
    private Button nextPageArrow;
    [SerializeField]
    private PagerViewController pagerViewController;
    [SerializeField]
    private SortTabViewController sortTabViewController;
    /// <summary>
    /// Rebuilt on every redraw from the game-state list, then filtered by the current sort tab and
    /// sorted; a cell maps to entry pageIndex * 12 + cellIndex.
    /// </summary>
    private List<Equipment> sortedEquipments = new List<Equipment>();
    private EquipmentComparerV2 equipmentComparer = new EquipmentComparerV2(EquipmentSortType.Body);
    private EquipmentSortType equipmentSortType;
    private List<SpellAttained> sortedSpells = new List<SpellAttained>();
    private SpellComparer spellComparer = new SpellComparer();
    /// <summary>
    /// Cell index on the current page, not a list index; -1 means nothing is selected, which only
    /// happens when input is not Console.
    /// </summary>
    private int p1SelectionIndex;
    private int p2SelectionIndex;
    private int pageIndex;
    /// <summary>
    /// Last page that holds entries, set by the populate methods; it stays 0 for an empty list.
    /// </summary>
    private int maxPageIndex;
    private InventoryTabType tabType;
    private InventoryCharacterViewController p1CharacterViewController;
    private InventoryCharacterViewController p2CharacterViewController;

    public void Initialize(InventoryCharacterViewController p1CharacterViewController, InventoryCharacterViewController p2CharacterViewController)
    {
        this.p1CharacterViewController = p1CharacterViewController;
        this.p2CharacterViewController = p2CharacterViewController;
    }

    public void Activate()
    {
        // The game-state listeners redraw the whole grid whenever equipped items or spells change,
        // so owner markers on the cells follow equips made from either panel.
        Contexts.sharedInstance.gameState.equippedItemsEntity.AddEquippedItemsListener(this);
        Contexts.sharedInstance.gameState.equippedSpellsEntity.AddEquippedSpellsListener(this);
        foreach (GridCellViewController gridCell in gridCellViewControllers)
        {
            gridCell.OnCellEnter.AddListener(OnCellEnter);
            gridCell.OnCellExit.AddListener(OnCellExit);
            gridCell.OnCellClick.AddListener(OnCellClick);
        }
        sortTabViewController.OnSortTabClick.AddListener(OnSortTabClick);
        // Cross-wires the two character panels so that an equip or spell-equip-mode change on one
        // panel is reported to the other.
        p1CharacterViewController.OnSpellEquipped.AddListener(p2CharacterViewController.ReactToOtherSpellEquipped);
        p1CharacterViewController.OnItemEquipped.AddListener(p2CharacterViewController.ReactToOtherItemEquipped);
        p2CharacterViewController.OnSpellEquipped.AddListener(p1CharacterViewController.ReactToOtherSpellEquipped);
        p2CharacterViewController.OnItemEquipped.AddListener(p1CharacterViewController.ReactToOtherItemEquipped);
        p1CharacterViewController.OnEquipFail.AddListener(OnP1EquipFail);
        p2CharacterViewController.OnEquipFail.AddListener(OnP2EquipFail);
        p1CharacterViewController.OnSpellEquipMode.AddListener(p2CharacterViewController.ReactToOtherSpellEquipMode);
        p2CharacterViewController.OnSpellEquipMode.AddListener(p1CharacterViewController.ReactToOtherSpellEquipMode);
        // The clicked spell becomes a cell index through the modulo in GetSelectionIndex. Index 14
        // gives cell 2, after the grid turns to the page that holds it. IndexOf returns -1 for a
        // spell that is not in the list, and -1 % 12 is still -1.
        p1CharacterViewController.OnEquippedSpellSlotClick.AddListener(spell =>
        {
            int spellIndex = sortedSpells.IndexOf(spell);
            if (spellIndex >= 0 && spellIndex / cellsPerPage != pageIndex)
            {
                pageIndex = spellIndex / cellsPerPage;
                UpdateGridView();
            }
            SelectCell(GetSelectionIndex(spellIndex), ref p1SelectionIndex);
        });
        p2CharacterViewController.OnEquippedSpellSlotClick.AddListener(spell =>
        {
            int spellIndex = sortedSpells.IndexOf(spell);
            if (spellIndex >= 0 && spellIndex / cellsPerPage != pageIndex)
            {
                pageIndex = spellIndex / cellsPerPage;
                UpdateGridView();
            }
            SelectCell(GetSelectionIndex(spellIndex), ref p2SelectionIndex);
        });
        p1CharacterViewController.OnSpellEquipMode.AddListener(inSpellEquipMode =>
        {
            // A player with no selected cell (-1) has no cell to mark, and indexing the array with
            // -1 would throw.
            if (p1SelectionIndex < 0)
            {
                return;
            }
            gridCellViewControllers[p1SelectionIndex].SetIsInSpellEquipMode(inSpellEquipMode);
            UpdateSelectedCellView(p1SelectionIndex);
        });
        p2CharacterViewController.OnSpellEquipMode.AddListener(inSpellEquipMode =>
        {
            if (p2SelectionIndex < 0)
            {
                return;
            }
            gridCellViewControllers[p2SelectionIndex].SetIsInSpellEquipMode(inSpellEquipMode);
            UpdateSelectedCellView(p2SelectionIndex);
        });
        prevPageArrow.OnPointerClickAsRelay().AddListener(prevPageArrow_OnPointerClick);
        nextPageArrow.OnPointerClickAsRelay().AddListener(nextPageArrow_OnPointerClick);
    }

    private void OnP1EquipFail()
    {
        OnEquipFail(p1SelectionIndex);
    }

    private void OnP2EquipFail()
    {
        OnEquipFail(p2SelectionIndex);
    }

    /// <summary>
    /// Shakes the failing player's selected cell and plays the negative sound; the index must be a
    /// real cell, since -1 would throw here.
    /// </summary>
    private void OnEquipFail(int index)
    {
        GridCellViewController gridCell = gridCellViewControllers[index];
        gridCell.Shake();
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonNegativeSFX);
    }

    public void Deactivate()
    {
        // The has-checks let Deactivate run without error when the listeners are already gone, for
        // example after a second call.
        if (Contexts.sharedInstance.gameState.equippedItemsEntity.hasEquippedItemsListener)
        {
            Contexts.sharedInstance.gameState.equippedItemsEntity.RemoveEquippedItemsListener(this);
        }
        if (Contexts.sharedInstance.gameState.equippedSpellsEntity.hasEquippedSpellsListener)
        {
            Contexts.sharedInstance.gameState.equippedSpellsEntity.RemoveEquippedSpellsListener(this);
        }
        foreach (GridCellViewController gridCell in gridCellViewControllers)
        {
            gridCell.OnCellEnter.RemoveListener(OnCellEnter);
            gridCell.OnCellExit.RemoveListener(OnCellExit);
            gridCell.OnCellClick.RemoveListener(OnCellClick);
        }
        sortTabViewController.OnSortTabClick.RemoveListener(OnSortTabClick);
        p1CharacterViewController.OnSpellEquipped.RemoveListener(p2CharacterViewController.ReactToOtherSpellEquipped);
        p1CharacterViewController.OnItemEquipped.RemoveListener(p2CharacterViewController.ReactToOtherItemEquipped);
        p2CharacterViewController.OnSpellEquipped.RemoveListener(p1CharacterViewController.ReactToOtherSpellEquipped);
        p2CharacterViewController.OnItemEquipped.RemoveListener(p1CharacterViewController.ReactToOtherItemEquipped);
        p1CharacterViewController.OnEquipFail.RemoveListener(OnP1EquipFail);
        p2CharacterViewController.OnEquipFail.RemoveListener(OnP2EquipFail);
        // The lambdas added in Activate have no stored delegate that RemoveListener could match,
        // so these four events go through RemoveAll; this also drops the
        // ReactToOtherSpellEquipMode listeners wired between the panels.
        p1CharacterViewController.OnSpellEquipMode.RemoveAll(true, true);
        p2CharacterViewController.OnSpellEquipMode.RemoveAll(true, true);
        p1CharacterViewController.OnEquippedSpellSlotClick.RemoveAll(true, true);
        p2CharacterViewController.OnEquippedSpellSlotClick.RemoveAll(true, true);
        prevPageArrow.OnPointerClickAsRelay().RemoveListener(prevPageArrow_OnPointerClick);
        nextPageArrow.OnPointerClickAsRelay().RemoveListener(nextPageArrow_OnPointerClick);
    }

    /// <summary>
    /// Only a real tab change resets to the first page and redraws; the selections are kept and
    /// rechecked against the new list by UpdateSelectionIndex.
    /// </summary>
    public void SetTabType(InventoryTabType tabType)
    {
        if (tabType != this.tabType)
        {
            this.tabType = tabType;
            pageIndex = 0;
            UpdateGridView();
        }
    }

    /// <summary>
    /// Player 0 reads the first selection and any other ID the second; the selection must be a real
    /// cell, because -1 would throw on the array access.
    /// </summary>
    public Vector3 GetPlayerSelectedCellPosition(int playerID)
    {
        if (playerID == 0)
        {
            return gridCellViewControllers[p1SelectionIndex].transform.position;
        }
        else
        {
            return gridCellViewControllers[p2SelectionIndex].transform.position;
        }
    }

    /// <summary>
    /// Hover selects only when the input system type is Console and neither panel is in spell-equip
    /// mode; the selection goes to whichever player holds keyboard and mouse.
    /// </summary>
    private void OnCellEnter(GridCellViewController cell)
    {
        if (Contexts.sharedInstance.input.inputSystemType.value != InputSystemType.Console)
        {
            return;
        }
        bool p1InSpellEquipMode = p1CharacterViewController.isInSpellEquipMode;
        bool p2InSpellEquipMode = p2CharacterViewController.isInSpellEquipMode;
        bool noOneInSpellEquipMode = !p1InSpellEquipMode && !p2InSpellEquipMode;
        bool kbmAssignedToP1 = ScriptingUtils.IsKBMAssignedToPlayer(0);
        if (noOneInSpellEquipMode)
        {
            if (kbmAssignedToP1)
            {
                SelectCell(Array.IndexOf(gridCellViewControllers, cell), ref p1SelectionIndex);
            }
            else
            {
                SelectCell(Array.IndexOf(gridCellViewControllers, cell), ref p2SelectionIndex);
            }
        }
    }

    private void OnCellExit(GridCellViewController cell)
    {
    }

    /// <summary>
    /// A click selects the cell for the keyboard-and-mouse player, and under Console input it also
    /// queues a Submit action for that player, so the click acts like a confirm.
    /// </summary>
    private void OnCellClick(GridCellViewController cell)
    {
        bool kbmAssignedToP1 = ScriptingUtils.IsKBMAssignedToPlayer(0);
        int playerID = 0;
        if (kbmAssignedToP1)
        {
            SelectCell(Array.IndexOf(gridCellViewControllers, cell), ref p1SelectionIndex);
            playerID = 0;
        }
        else
        {
            SelectCell(Array.IndexOf(gridCellViewControllers, cell), ref p2SelectionIndex);
            playerID = 1;
        }
        if (Contexts.sharedInstance.input.inputSystemType.value == InputSystemType.Console)
        {
            Submit(playerID);
        }
    }

    /// <summary>
    /// Stores the new index through the ref, and in single-player mode copies it to the second
    /// selection so both fields agree. It then rechecks the selection, which can call back into
    /// SelectCell once: with Console input and cell 5 empty, it falls back to 0, and 0 is then left
    /// alone even on an empty list, so the recursion stops. Redrawing prevIndex clears its
    /// highlight, and invalid indexes such as -1 are skipped by UpdateSelectedCellView.
    /// </summary>
    private void SelectCell(int newIndex, ref int selectionIndex)
    {
        int prevIndex = selectionIndex;
        selectionIndex = newIndex;
        if (!Contexts.sharedInstance.gameState.IsTwoPlayerMode())
        {
            p2SelectionIndex = newIndex;
        }
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
        UpdateSelectionView();
        UpdateSelectedCellView(prevIndex);
        UpdateSelectedCellView(newIndex);
    }

    private void UpdateSelectionIndex()
    {
        // An index is kept only while it points at an entry on the current page. Otherwise it
        // falls back to the default, 0 under Console input and -1 otherwise; e.g. cell 7 on a page
        // with two entries becomes 0.
        int p1DefaultIndex = IsValidSelectionIndex(p1SelectionIndex) ? p1SelectionIndex : GetDefaultSelectionIndex();
        if (p1DefaultIndex != p1SelectionIndex)
        {
            SelectCell(p1DefaultIndex, ref p1SelectionIndex);
        }
        int p2DefaultIndex = IsValidSelectionIndex(p2SelectionIndex) ? p2SelectionIndex : GetDefaultSelectionIndex();
        p2SelectionIndex = p2DefaultIndex;
        if (p2DefaultIndex != p2SelectionIndex)
        {
            SelectCell(p2DefaultIndex, ref p2SelectionIndex);
        }
    }

    /// <summary>
    /// The order matters: PopulateGrid must refill the sorted lists and maxPageIndex before
    /// UpdateSelectionView checks selections against them and sets the pager arrows.
    /// </summary>
    private void UpdateGridView()
    {
        ClearGrid();
        PopulateGrid();
        UpdateSelectionView();
        UpdateSortTabView();
    }

    private void UpdateSelectionView()
    {
        UpdateSelectionIndex();
        UpdatePagerView();
        UpdateCharacterView();
    }

    private void ClearGrid()
    {
        // Every cell is reset first because PopulateGrid only writes the cells that hold entries,
        // so a short last page leaves the rest empty.
        for (int i = 0; i < gridCellViewControllers.Length; ++i)
        {
            gridCellViewControllers[i].Reset();
        }
    }

    private void PopulateGrid()
    {
        if (tabType == InventoryTabType.Equipments)
        {
            PopulateGridWithEquipments();
        }
        if (tabType == InventoryTabType.Spells)
        {
            PopulateGridWithSpells();
        }
    }

    private void PopulateGridWithEquipments()
    {
        sortedEquipments.Clear();
        sortedEquipments.AddRange(Contexts.sharedInstance.gameState.equipmentList.value);
        // RemoveAll drops the entries for which EquipmentFilter returns true, so only the current
        // sort tab's category remains.
        sortedEquipments.RemoveAll(EquipmentFilter);
        sortedEquipments.Sort(equipmentComparer);
        // Example: 30 entries on page 2 give beginIndex 24 and endIndex min(36, 30) = 30, so cells
        // 0-5 are filled.
        int beginIndex = pageIndex * cellsPerPage;
        int endIndex = Mathf.Min(beginIndex + cellsPerPage, sortedEquipments.Count);
        for (int i = beginIndex; i < endIndex; ++i)
        {
            Equipment equipment = sortedEquipments[i];
            int cellIndex = i - beginIndex;
            UpdateCellView(gridCellViewControllers[cellIndex], cellIndex, equipment.itemData.icon, Contexts.sharedInstance.gameState.GetEquipmentOwner(equipment), equipment.itemData.isLongWeapon);
        }
        // Integer division gives the last page: 30 entries give 29 / 12 = 2. An empty list gives
        // -1 / 12, which is 0 in C# because division truncates toward zero.
        maxPageIndex = (sortedEquipments.Count - 1) / cellsPerPage;
    }

    private void PopulateGridWithSpells()
    {
        sortedSpells.Clear();
        sortedSpells.AddRange(Contexts.sharedInstance.gameState.spellsAttainedList.value);
        sortedSpells.Sort(spellComparer);
        int beginIndex = pageIndex * cellsPerPage;
        int endIndex = Mathf.Min(beginIndex + cellsPerPage, sortedSpells.Count);
        for (int i = beginIndex; i < endIndex; ++i)
        {
            SpellAttained spell = sortedSpells[i];
            int cellIndex = i - beginIndex;
            // Spells pass no native-size flag, so their icons use the default false; equipment
            // passes its long-weapon flag.
            UpdateCellView(gridCellViewControllers[cellIndex], cellIndex, spell.data.icon, Contexts.sharedInstance.gameState.GetSpellOwner(spell));
        }
        maxPageIndex = (sortedSpells.Count - 1) / cellsPerPage;
    }

    private void UpdateCellView(GridCellViewController cellViewController, int cellIndex, Sprite sprite, Owner owner, bool useNativeSize = false)
    {
        bool isTwoPlayerMode = Contexts.sharedInstance.gameState.IsTwoPlayerMode();
        cellViewController.SetItemImage(sprite, useNativeSize);
        cellViewController.isTwoPlayerMode = isTwoPlayerMode;
        // Each cell is told whether either player's selection sits on it, which lets one cell show
        // both players' highlights.
        cellViewController.SetValues(p1SelectionIndex == cellIndex, p2SelectionIndex == cellIndex, owner);
        cellViewController.UpdateView();
    }

    private void UpdatePagerView()
    {
        // Each arrow shows only when a page exists in its direction; maxPageIndex must already be
        // current, which UpdateGridView ensures.
        prevPageArrow.gameObject.SetActive(pageIndex > 0);
        nextPageArrow.gameObject.SetActive(pageIndex < maxPageIndex);
        pagerViewController.SetValues(pageIndex, maxPageIndex);
        pagerViewController.UpdateView();
    }

    private void UpdateCharacterView()
    {
        if (tabType == InventoryTabType.Equipments)
        {
            // The selected entry is found through GetListIndex, so its page offset is added, and
            // the other kind is cleared so a panel never shows a stale item from the other tab.
            p1CharacterViewController.SetSelectedItem(IsValidSelectionIndex(p1SelectionIndex) ? sortedEquipments[GetListIndex(p1SelectionIndex)] : null);
            p2CharacterViewController.SetSelectedItem(IsValidSelectionIndex(p2SelectionIndex) ? sortedEquipments[GetListIndex(p2SelectionIndex)] : null);
            p1CharacterViewController.SetSelectedSpell(null);
            p2CharacterViewController.SetSelectedSpell(null);
            p1CharacterViewController.UpdateView();
            p2CharacterViewController.UpdateView();
        }

        if (tabType == InventoryTabType.Spells)
        {
            p1CharacterViewController.SetSelectedItem(null);
            p2CharacterViewController.SetSelectedItem(null);
            p1CharacterViewController.SetSelectedSpell(IsValidSelectionIndex(p1SelectionIndex) ? sortedSpells[GetListIndex(p1SelectionIndex)] : null);
            p2CharacterViewController.SetSelectedSpell(IsValidSelectionIndex(p2SelectionIndex) ? sortedSpells[GetListIndex(p2SelectionIndex)] : null);
            p1CharacterViewController.UpdateView();
            p2CharacterViewController.UpdateView();
        }
    }

    /// <summary>
    /// The player's character panel gets first chance at the action; only if it declines does the
    /// grid move. Moves work on a local copy of the selection and are applied at the end through
    /// ChangeSelection. Returns false only for actions the grid does not use, so the caller can
    /// pass them on.
    /// </summary>
    public bool HandleInput(int playerID, UIInputActions action)
    {
        bool inputHandled = false;

        InventoryCharacterViewController characterViewController = GetCharacterViewController(playerID);
        inputHandled = characterViewController.HandleInput(action, playerID);
        if (inputHandled)
        {
            return true;
        }

        bool isP1 = playerID == 0;
        int selectionIndex = isP1 ? p1SelectionIndex : p2SelectionIndex;
        int newPageIndex = pageIndex;
        inputHandled = true;
        switch (action)
        {
            case UIInputActions.Sort:
            {
                // On the spells tab the Sort action does nothing, but it still counts as handled.
                if (tabType == InventoryTabType.Equipments)
                {
                    Sort();
                }
            }
            break;

            case UIInputActions.Up:
                if (selectionIndex > 3)
                {
                    selectionIndex = selectionIndex - 4; //move one row up
                }
                break;

            case UIInputActions.Down:
                // Row 2 (cells 8-11) has no row below, and the target cell must hold an entry; on
                // a partial last page, Down from 5 to 9 is refused when only 8 entries are left.
                if (selectionIndex < 8 && IsValidSelectionIndex(selectionIndex + 4))
                {
                    selectionIndex = selectionIndex + 4; //move one row down
                }
                break;

            case UIInputActions.Left:
                // Under C#'s remainder a selection of -1 gives -1 % 4 = -1, so Left with no
                // selection fails both tests and does nothing.
                if (selectionIndex % 4 == 0) //left edge cell
                {
                    newPageIndex = Mathf.Max(newPageIndex - 1, 0);
                    if (pageIndex != newPageIndex)
                    {
                        pageIndex = newPageIndex;
                        // Keeps the row: left edge cell 4 on page 1 becomes right edge cell 7 on
                        // page 0. The page is redrawn before the selection moves, and an empty
                        // landing cell is reset by the recheck inside ChangeSelection.
                        selectionIndex = selectionIndex + 3; //jump to right edge cell
                        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.pageChangedSFX);
                        UpdateGridView();
                    }
                }
                else if (selectionIndex % 4 > 0)
                {
                    selectionIndex = selectionIndex - 1; //move one cell left
                }
                break;

            case UIInputActions.Right:
                if (selectionIndex % 4 == 3) //right edge cell
                {
                    newPageIndex = Mathf.Min(newPageIndex + 1, maxPageIndex);
                    if (pageIndex != newPageIndex)
                    {
                        pageIndex = newPageIndex;
                        // Keeps the row on the next page: cell 7 becomes cell 4. If the new page
                        // has no entry there, the recheck in UpdateSelectionView falls back to the
                        // default cell.
                        selectionIndex = selectionIndex - 3; //jump to left edge cell
                        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.pageChangedSFX);
                        UpdateGridView();
                    }
                }
                else if (selectionIndex % 4 < 3 && IsValidSelectionIndex(selectionIndex + 1))
                {
                    selectionIndex = selectionIndex + 1; //move one cell right
                }
                break;

            case UIInputActions.BottomLeft:
                // Page turns clamp to 0..maxPageIndex and keep the same cell index; nothing
                // changes on the first or last page, so no sound is played there.
                newPageIndex = Mathf.Max(newPageIndex - 1, 0);
                if (pageIndex != newPageIndex)
                {
                    pageIndex = newPageIndex;
                    Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.pageChangedSFX);
                    UpdateGridView();
                }
                break;

            case UIInputActions.BottomRight:
                newPageIndex = Mathf.Min(newPageIndex + 1, maxPageIndex);
                if (pageIndex != newPageIndex)
                {
                    pageIndex = newPageIndex;
                    Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.pageChangedSFX);
                    UpdateGridView();
                }
                break;

            default:
                inputHandled = false;
                break;
        }
        if (!inputHandled)
        {
            return false;
        }

        // The selection is read again here, not taken from the copy made before the switch,
        // because a page turn's UpdateGridView may already have reset it.
        int previousSelectionIndex = isP1 ? p1SelectionIndex : p2SelectionIndex;
        bool indexChanged = selectionIndex != previousSelectionIndex;
        if (indexChanged)
        {
            ChangeSelection(playerID, selectionIndex);
        }
        else
        {
            // A press that cannot move, such as Up in the top row, still redraws the current cell
            // and plays the selection sound.
            if (IsValidSelectionIndex(selectionIndex))
            {
                UpdateSelectedCellView(selectionIndex);
                Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
            }
        }

        return inputHandled;
    }

    private bool IsValidSelectionIndex(int selectionIndex)
    {
        int listCount = 0;
        if (tabType == InventoryTabType.Equipments)
        {
            listCount = sortedEquipments.Count;
        }
        if (tabType == InventoryTabType.Spells)
        {
            listCount = sortedSpells.Count;
        }
        // A valid index is non-negative and maps to an existing entry of the active tab's list on
        // the current page; with no tab match the count stays 0 and every index is invalid.
        return selectionIndex >= 0 && GetListIndex(selectionIndex) < listCount;
    }

    private int GetListIndex(int selectionIndex)
    {
        return (pageIndex * cellsPerPage) + selectionIndex;
    }

    void IEquippedItemsListener.OnEquippedItems(GameStateEntity entity, EquippedItem[] cat, EquippedItem[] dog)
    {
        UpdateGridView();
    }

    /// <summary>
    /// In two-player mode the ID picks the panel. In single-player mode the ID is ignored and the
    /// first active panel is used, checking the first panel before the second. It throws if neither
    /// is active.
    /// </summary>
    private InventoryCharacterViewController GetCharacterViewController(int playerId)
    {
        if (Contexts.sharedInstance.gameState.IsTwoPlayerMode())
        {
            return playerId == 0 ? p1CharacterViewController : p2CharacterViewController;
        }
        if (p1CharacterViewController.isActive)
        {
            return p1CharacterViewController;
        }
        if (p2CharacterViewController.isActive)
        {
            return p2CharacterViewController;
        }
        throw new UnityException("GridViewController::GetCharacterViewController");
    }

    /// <summary>
    /// Same steps as SelectCell but only when the index really changes; single-player mode writes
    /// both selections so the two fields stay equal.
    /// </summary>
    private void ChangeSelection(int playerId, int selectionIndex)
    {
        if (Contexts.sharedInstance.gameState.IsTwoPlayerMode())
        {
            if (playerId == 0)
            {
                if (p1SelectionIndex != selectionIndex)
                {
                    int prevIndex = p1SelectionIndex;
                    p1SelectionIndex = selectionIndex;
                    Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
                    UpdateSelectionView();
                    UpdateSelectedCellView(prevIndex);
                    UpdateSelectedCellView(selectionIndex);
                }
            }
            else
            {
                if (p2SelectionIndex != selectionIndex)
                {
                    int prevIndex = p2SelectionIndex;
                    p2SelectionIndex = selectionIndex;
                    Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
                    UpdateSelectionView();
                    UpdateSelectedCellView(prevIndex);
                    UpdateSelectedCellView(selectionIndex);
                }
            }
        }
        else
        {
            if (p1SelectionIndex != selectionIndex)
            {
                int prevIndex = p1SelectionIndex;
                p1SelectionIndex = p2SelectionIndex = selectionIndex;
                Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
                UpdateSelectionView();
                UpdateSelectedCellView(prevIndex);
                UpdateSelectedCellView(selectionIndex);
            }
        }
    }

    /// <summary>
    /// Invalid indexes, -1 and empty cells alike, are ignored, so callers can pass a previous index
    /// without checking it; the cell keeps its stored owner.
    /// </summary>
    private void UpdateSelectedCellView(int selectionIndex)
    {
        if (IsValidSelectionIndex(selectionIndex))
        {
            var cellViewController = gridCellViewControllers[selectionIndex];
            cellViewController.SetValues(p1SelectionIndex == selectionIndex, p2SelectionIndex == selectionIndex, cellViewController.itemOwner);
            // The spell-mode highlight is only changed in single-player mode. The state comes from the
            // panel that GetCharacterViewController(0) returns.
            if (Contexts.sharedInstance.gameState.gameMode.value == GameMode.SinglePlayer)
            {
                if (p1CharacterViewController.isActive || p2CharacterViewController.isActive)
                {
                    InventoryCharacterViewController characterViewController = GetCharacterViewController(0);
                    cellViewController.SetIsInSpellEquipMode(characterViewController.isInSpellEquipMode);
                }
                else
                {
                    cellViewController.SetIsInSpellEquipMode(false);
                }
            }
            cellViewController.UpdateView();
        }
    }

    /// <summary>
    /// Only the left mouse button turns the page. It is routed as player 0's page action so the
    /// same clamping, sound and character-panel first chance apply.
    /// </summary>
    private void prevPageArrow_OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            HandleInput(0, UIInputActions.BottomLeft);
        }
    }

    private void nextPageArrow_OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            HandleInput(0, UIInputActions.BottomRight);
        }
    }

    private int GetDefaultSelectionIndex()
    {
        return Contexts.sharedInstance.input.inputSystemType.value == InputSystemType.Console ? 0 : -1;
    }

    /// <summary>
    /// Wraps a list index by the number of cells: list index 14 maps to cell 2.
    /// </summary>
    private int GetSelectionIndex(int listIndex)
    {
        return listIndex % this.gridCellViewControllers.Length;
    }

    private void Submit(int playerID)
    {
        Contexts.sharedInstance.input.CreateInputAction(playerID, InputActionType.Submit);
    }

    /// <summary>
    /// Predicate for RemoveAll that returns false, meaning keep, only for an entry in the current
    /// sort tab's category. Body and Head match the part type, while Melee and Ranged need a weapon
    /// part of that weapon type. Any other sort value removes every entry.
    /// </summary>
    private bool EquipmentFilter(Equipment equipment)
    {
        EquipmentPartType part = equipment.itemData.partType;
        if (equipmentSortType == EquipmentSortType.Body && part == EquipmentPartType.Body)
        {
            return false;
        }
        if (equipmentSortType == EquipmentSortType.Head && part == EquipmentPartType.Head)
        {
            return false;
        }
        if (equipmentSortType == EquipmentSortType.Melee && part == EquipmentPartType.Weapon && equipment.itemData.weaponType == WeaponType.Melee)
        {
            return false;
        }
        if (equipmentSortType == EquipmentSortType.Ranged && part == EquipmentPartType.Weapon && equipment.itemData.weaponType == WeaponType.Ranged)
        {
            return false;
        }
        return true;
    }

    private void OnSortTabClick(int equipmentSortType)
    {
        this.equipmentSortType = (EquipmentSortType)equipmentSortType;
        DoSort();
    }

    /// <summary>
    /// Cycles to the next of four sort types: value 3 becomes 4, and (4 + 4) % 4 gives 0. Adding
    /// the count before the modulo keeps the result non-negative.
    /// </summary>
    private void Sort()
    {
        const int sortTypeCount = 4;
        int equipmentSortType = (int)this.equipmentSortType;
        ++equipmentSortType;
        equipmentSortType = (equipmentSortType + sortTypeCount) % sortTypeCount;
        this.equipmentSortType = (EquipmentSortType)equipmentSortType;
        DoSort();
    }

    private void DoSort()
    {
        // Changing the filter changes the list, so the page and both selections go back to their
        // defaults before the comparer and tab view are updated and the grid is redrawn.
        pageIndex = 0;
        p1SelectionIndex = p2SelectionIndex = GetDefaultSelectionIndex();
        equipmentComparer.SetSortType(equipmentSortType);
        sortTabViewController.SetSortType(equipmentSortType);
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
        UpdateGridView();
    }

    private void UpdateSortTabView()
    {
        sortTabViewController.UpdateView();
    }

    void IEquippedSpellsListener.OnEquippedSpells(GameStateEntity entity, SpellAttained[] catSpells, SpellAttained[] dogSpells)
    {
        UpdateGridView();
    }
}
