/*
 * Runs one player character's inventory panel. It mirrors that character's three equipment parts
 * and four spell slots in local arrays, turns input and slot clicks into edits on them, and after
 * each edit refreshes the view and calls Commit to write every slot back to the game state.
 * Initialize must run before UpdateView, because the character lookup, render texture and skins
 * depend on playerCharacter. Equipping a spell takes two steps: Submit enters spell equip mode,
 * then a slot choice equips the spell and leaves the mode. Each mode change is broadcast so the
 * other panel can respond through the ReactTo methods.
 */
using CatQuest.Data;
using Sirenix.OdinInspector;
using DG.Tweening;
using Rewired;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InventoryCharacterViewController : MonoBehaviour
{
    /// <summary>
    /// Marks this panel as the one taking input; Enable and Disable copy it into the stats and
    /// spell-slot sub-views, and editing it in the inspector calls UpdateView.
    /// </summary>
    [OnValueChanged("UpdateView")]
    public bool isActive = false;
    
    [HeaderAttribute("[ External References ]")]
    [SerializeField]
    private CharacterSpellSlotsViewController spellSlotsViewController;
    [SerializeField]
    private CharacterRenderCamera characterRenderCamera;
    [SerializeField]
    private Button touchAreaButton;
    [SerializeField]
    private CanvasGroup emblemCanvasGroup;
    [SerializeField]
    private RawImage characterImage;
    [SerializeField]
    private CharacterStatsViewController characterStatsViewController;
    [SerializeField]
    private SelectedItemViewController selectedItemViewController;
    [SerializeField]
    private SelectedSpellViewController selectedSpellViewController;
    [SerializeField]
    private CanvasGroup instructionCanvasGroup;

    private PlayerCharacter playerCharacter;
    private InventoryTabType tabType;
    private Equipment selectedItem;
    private SpellAttained selectedSpell;
    /// <summary>
    /// Indexed by (int)EquipmentPartType; Commit and UpdateCharacterImage walk indices 0 to 2 and
    /// cast each one back to the part type.
    /// </summary>
    private Equipment[] equippedItems = new Equipment[3];
    /// <summary>
    /// Index is the slot number that Spell1 to Spell4 map to in HandleInput and that Commit sends
    /// to the equip-spell command.
    /// </summary>
    private SpellAttained[] equippedSpells = new SpellAttained[4];
    
    [SerializeField]
    private TMPro.TextMeshProUGUI swapInstruction;

    public Relay OnCharacterViewClick = new Relay();
    public Relay<SpellAttained> OnSpellEquipped = new Relay<SpellAttained>();
    public Relay<Equipment> OnItemEquipped = new Relay<Equipment>();
    public Relay<SpellAttained> OnEquippedSpellSlotClick = new Relay<SpellAttained>();
    /// <summary>
    /// Fires only on a real transition, because EnterSpellEquipMode and ExitSpellEquipMode each
    /// check the current state first.
    /// </summary>
    public Relay<bool> OnSpellEquipMode = new Relay<bool>();
    public Relay OnEquipFail = new Relay();

    /// <summary>
    /// Set by ReactToOtherSpellEquipMode on an inactive panel in single player, so slot clicks here
    /// can equip selectedSpell while this panel is not in spell equip mode itself.
    /// </summary>
    private bool allowSinglePlayerEquip;
    
    public bool isInSpellEquipMode {  get; private set; }

    /// <summary>
    /// Screen position of the slot most recently filled by EquipSpell, taken from the spell-slot
    /// view.
    /// </summary>
    public Vector3 equippedSpellSlotPosition {  get; private set; }

    private bool isEquipmentTab { get { return tabType == InventoryTabType.Equipments; } }
    private bool isSpellTab { get { return tabType == InventoryTabType.Spells; } }

    /// <summary>
    /// Both equip buttons route through SendSubmitInput. Each listener added here is removed again
    /// in Disable, so the two calls must stay paired.
    /// </summary>
    public void Enable(bool enableSpellEquipMode = false)
    {
        isActive = true;
        characterStatsViewController.isActive = isActive;
        spellSlotsViewController.isActive = isActive;

        selectedItemViewController.OnEquipButtonClick.AddListener(SendSubmitInput);
        selectedSpellViewController.OnEquipButtonClick.AddListener(SendSubmitInput);

        // Reset directly rather than through ExitSpellEquipMode, so no "false" event is sent here
        // and EnterSpellEquipMode's guard is sure to pass and send "true".
        isInSpellEquipMode = false;
        if (enableSpellEquipMode)
        {
            EnterSpellEquipMode();
        }

        // Snapped to zero; UpdateSwapGroup later fades it to the value that fits the current tab
        // and active state.
        instructionCanvasGroup.alpha = 0;

        // Register to events
        spellSlotsViewController.OnSpellSlotClick.AddListener(spellSlotsViewController_OnSpellSlotClick);
    }

    public void Disable()
    {
        isActive = false;
        characterStatsViewController.isActive = isActive;
        spellSlotsViewController.isActive = isActive;

        selectedItemViewController.OnEquipButtonClick.RemoveListener(SendSubmitInput);
        selectedSpellViewController.OnEquipButtonClick.RemoveListener(SendSubmitInput);

        // Sends the mode-off event only if the panel was still in spell equip mode.
        ExitSpellEquipMode();

        instructionCanvasGroup.alpha = 0;

        // Deregister events
        spellSlotsViewController.OnSpellSlotClick.RemoveListener(spellSlotsViewController_OnSpellSlotClick);
    }

    /// <summary>
    /// Any character other than Cat gets the dog texture and dog default skin. The click listener
    /// added here is removed in TearDown, not in Disable.
    /// </summary>
    public void Initialize(PlayerCharacter playerCharacter)
    {
        this.playerCharacter = playerCharacter;

        RenderTexture texture = playerCharacter == PlayerCharacter.Cat ?
                                SingletonScriptableObject<InventoryConfig>.Instance.catRenderTexture :
                                SingletonScriptableObject<InventoryConfig>.Instance.dogRenderTexture;

        characterRenderCamera.SetDefaultSkinData(playerCharacter == PlayerCharacter.Cat ?
                                                 SingletonScriptableObject<InventoryConfig>.Instance.catDefaultSkinData :
                                                  SingletonScriptableObject<InventoryConfig>.Instance.dogDefaultSkinData);
        characterImage.texture = texture;

        touchAreaButton.OnPointerClickAsRelay().AddListener(touchAreaButton_OnPointerClick);

        allowSinglePlayerEquip = false;
    }

    /// <summary>
    /// Clears only the local mirrors and does not call Commit, so the game state keeps the
    /// equipment and spells.
    /// </summary>
    public void TearDown()
    {
        for (int i = 0; i < equippedItems.Length; i++)
        {
            equippedItems[i] = null;
        }

        for (int i = 0; i < equippedSpells.Length; i++)
        {
            equippedSpells[i] = null;
        }

        touchAreaButton.OnPointerClickAsRelay().RemoveListener(touchAreaButton_OnPointerClick);
    }

    public void SetSelectedItem(Equipment equipment)
    {
        this.selectedItem = equipment;
    }

    public void SetSelectedSpell(SpellAttained spell)
    {
        this.selectedSpell = spell;
    }

    /// <summary>
    /// Tries the last active controller first. If there is none, it uses the first joystick, else
    /// the keyboard, else null. A mouse is swapped for the keyboard, or for null if there is no
    /// keyboard.
    /// </summary>
    private Controller GetActiveController(int playerId = 0)
    {
        Player player = ReInput.players.GetPlayer(playerId);

        Controller controller = player.controllers.GetLastActiveController();
        if (controller == null)		// no known active controller
        {
            if (player.controllers.joystickCount > 0)		// use first joystick if available
                controller = player.controllers.Joysticks[0];
            else		// assume mouse/keyboard
                controller = player.controllers.hasKeyboard ? player.controllers.Keyboard : null;
        }
        else if (controller.type == ControllerType.Mouse)		// last active controller was the mouse
                                                                // use keyboard instead
            controller = player.controllers.hasKeyboard ? player.controllers.Keyboard : null;
        return controller;
    }

    // Returns whether any inputs are valid for the current context.
    public bool HandleInput(UIInputActions action, int playerId = 0)
    {
        // Set to false only for actions the current mode does not handle.
        bool validInput = true;
        
        // Check for spell equip mode
        if (isInSpellEquipMode)
        {
            // Only joystick input has its corner buttons remapped to spell slots, e.g. BottomLeft
            // becomes Spell3 and fills slot 2.
            Controller activeController = GetActiveController(playerId);
            if (activeController != null && activeController.type == ControllerType.Joystick)
            {
                switch (action)
                {
                    case UIInputActions.TopLeft: action = UIInputActions.Spell1; break;
                    case UIInputActions.TopRight: action = UIInputActions.Spell2; break;
                    case UIInputActions.BottomLeft: action = UIInputActions.Spell3; break;
                    case UIInputActions.BottomRight: action = UIInputActions.Spell4; break;
                }
            }

            switch (action)
            {
                case UIInputActions.Up:
                case UIInputActions.Down:
                case UIInputActions.Left:
                case UIInputActions.Right:
                    // Directions are accepted but do nothing, so they count as handled while a
                    // slot is being chosen.
                    break;

                // Writes selectedSpell straight into the slot and replaces its contents. The extra
                // clearing of other slots happens only in the slot-click handler.
                case UIInputActions.Spell1: EquipSpell(this.selectedSpell, 0); break;
                case UIInputActions.Spell2: EquipSpell(this.selectedSpell, 1); break;
                case UIInputActions.Spell3: EquipSpell(this.selectedSpell, 2); break;
                case UIInputActions.Spell4: EquipSpell(this.selectedSpell, 3); break;

                case UIInputActions.Cancel: Cancel(); break;

                // In equip mode Submit backs out of the mode the same way Cancel does.
                case UIInputActions.Submit: Cancel(); break;

                default: validInput = false; break;
            }
        }
        else
        {
            switch (action)
            {
                case UIInputActions.Submit: Submit(); break;

                default:
                    validInput = false;
                    break;
            }
        }

        return validInput;
    }

    #region Signal handlers

    /// <summary>
    /// When equipping is allowed, the target slot is cleared first, then any other slot that holds
    /// the same spell data, so the spell ends up in one slot only. Example: the selected spell sits
    /// in slot 2 and slot 0 is clicked while another spell is there. Slot 0 is cleared, then slot
    /// 2, then the spell goes into slot 0. Each step runs UpdateView and Commit. Otherwise,
    /// clicking a filled slot reports its spell and clicking an empty slot does nothing.
    /// </summary>
    private void spellSlotsViewController_OnSpellSlotClick(int slotIndex)
    {
        if (isInSpellEquipMode || allowSinglePlayerEquip)
        {
            // If there's a spell equipped in the same slot, unequip it first
            if (IsAnySpellEquippedInSlot(slotIndex))
            {
                UnequipSpell(slotIndex);
            }

            // If the selected spell is already equipped, unequip it first
            if(IsSpellEquipped(this.selectedSpell))
            {
                // Cannot receive -1 here, because IsSpellEquipped has just found a matching slot.
                UnequipSpell(GetSlotIndexOfSpell(this.selectedSpell));
            }

            // Equip to the slot
            EquipSpell(this.selectedSpell, slotIndex);
        }
        else
        {
            if (IsAnySpellEquippedInSlot(slotIndex))
            {
                // If there's a spell equipped, select it
                OnEquippedSpellSlotClick.Dispatch(equippedSpells[slotIndex]);
            }
        }
    }

    #endregion

    /// <summary>
    /// Leaves spell equip mode first so a pending slot choice does not carry over, and reloads the
    /// mirrors from the game state before UpdateView reads them. A duration of zero or less snaps
    /// alphas instead of tweening them.
    /// </summary>
    public void ShowForTabType(InventoryTabType tabType, float duration)
    {
        ExitSpellEquipMode();

        // Get current equipped items & spells
        GetCurrentEquippedData();

        this.tabType = tabType;
        UpdateView();

        // A positive duration is handled by the fade in UpdateCharacterEmblem, run through
        // UpdateView.
        if (duration <= 0f)
            emblemCanvasGroup.alpha = 0;

        switch (tabType)
        {
            case InventoryTabType.Map:
            case InventoryTabType.Options:
                characterStatsViewController.Hide(duration);
                spellSlotsViewController.Hide(duration);
                if (duration <= 0f)
                {
                    selectedItemViewController.canvasGroup.alpha = 0;
                    selectedSpellViewController.canvasGroup.alpha = 0;
                }
                else
                {
                    // SetUpdate(true) runs the fade on unscaled time, so it still plays if the
                    // game's time scale is zero.
                    selectedItemViewController.canvasGroup.DOFade(0f, duration).SetUpdate(true);
                    selectedSpellViewController.canvasGroup.DOFade(0f, duration).SetUpdate(true);
                }
                break;
            case InventoryTabType.Equipments:
                characterStatsViewController.Show(duration);
                spellSlotsViewController.Hide(duration);
                break;
            case InventoryTabType.Spells:
                characterStatsViewController.Hide(duration);
                spellSlotsViewController.Show(duration);
                break;
        }
    }

    /// <summary>
    /// Both branches are plain ifs, but tabType can match only one of them. An early return skips
    /// the final UpdateView, although the equip and unequip helpers refresh the view on their own.
    /// </summary>
    private void Submit()
    {
        if (tabType == InventoryTabType.Equipments)
        {
            if (selectedItem == null)
                return;

            Owner itemOwner = Contexts.sharedInstance.gameState.GetEquipmentOwner(selectedItem);
            // Fails only when the owner is the opposite character; any other Owner value gets past
            // this check.
            if ((playerCharacter == PlayerCharacter.Cat && itemOwner == Owner.Dog) ||
                playerCharacter == PlayerCharacter.Dog && itemOwner == Owner.Cat)
            {
                OnEquipFail.Dispatch();
                return;
            }

            if (IsItemEquipped(selectedItem))
            {
                // Unequip it
                UnequipItem(selectedItem);
            }
            else
            {
                // Equip it
                EquipItem(selectedItem);
            }
        }
        if (tabType == InventoryTabType.Spells)
        {
            if (selectedSpell == null)
                return;

            Owner spellOwner = Contexts.sharedInstance.gameState.GetSpellOwner(selectedSpell);
            if ((playerCharacter == PlayerCharacter.Cat && spellOwner == Owner.Dog) ||
                playerCharacter == PlayerCharacter.Dog && spellOwner == Owner.Cat)
            {
                OnEquipFail.Dispatch();
                return;
            }

            if (IsSpellEquipped(selectedSpell))
            {
                // Unequip it
                UnequipSpell(GetSlotIndexOfSpell(selectedSpell));
            }
            else
            {
                // Submit on an unequipped spell toggles spell equip mode; the spell is written to
                // a slot later, when one is chosen.
                if (isInSpellEquipMode)
                {
                    // This submit is from the 'reselect equipment' button in the touch version
                    ExitSpellEquipMode();
                    Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
                }
                else
                {
                    // Equip it
                    EnterSpellEquipMode();
                    Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
                }
            }
        }

        UpdateView();
    }

    /// <summary>
    /// Does nothing outside spell equip mode, which matches HandleInput treating Cancel as invalid
    /// there.
    /// </summary>
    private void Cancel()
    {
        if (isInSpellEquipMode)
        {
            ExitSpellEquipMode();
            Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
            UpdateView();
        }
    }

    /// <summary>
    /// Compares by reference within the item's part slot. On a match it clears the slot locally and
    /// refreshes the view without calling Commit.
    /// </summary>
    public void ReactToOtherItemEquipped(Equipment equipment)
    {
        if(equippedItems[(int) equipment.itemData.partType] == equipment)
        {
            equippedItems[(int) equipment.itemData.partType] = null;

            UpdateView();
        }
    }

    /// <summary>
    /// Matches by spell data, not by instance. UnequipSpell also commits, and the early return
    /// skips the single-player mode exit below.
    /// </summary>
    public void ReactToOtherSpellEquipped(SpellAttained spell)
    {
        // Unequip spell
        for(int i=0; i<4; i++)
        {
            if(equippedSpells[i] != null && equippedSpells[i].data == spell.data)
            {
                UnequipSpell(i);
                return;
            }
        }

        // Exit spell equip mode in single player
        if(Contexts.sharedInstance.gameState.gameMode.value == GameMode.SinglePlayer)
        {
            // Cleared directly, so no OnSpellEquipMode event is sent and the spell-slot view is
            // updated only through UpdateView.
            isInSpellEquipMode = false;
            UpdateView();
        }
    }

    public void ReactToOtherSpellEquipMode(bool isInSpellEquipMode)
    {
        // Only an inactive panel in single player follows the other panel's spell equip mode.
        if (Contexts.sharedInstance.gameState.gameMode.value == GameMode.TwoPlayer || isActive)
            return;

        allowSinglePlayerEquip = isInSpellEquipMode;

        if (isInSpellEquipMode)
        {
            // Checked with Contains so the handler is never added twice, because Enable may
            // already have added it.
            if (!spellSlotsViewController.OnSpellSlotClick.Contains(spellSlotsViewController_OnSpellSlotClick))
                spellSlotsViewController.OnSpellSlotClick.AddListener(spellSlotsViewController_OnSpellSlotClick);
        }
        else
        {
            spellSlotsViewController.OnSpellSlotClick.RemoveListener(spellSlotsViewController_OnSpellSlotClick);
        }
        
    }

    #region Signal handlers

    /// <summary>
    /// Left-clicking the inactive character on the Equipments or Spells tab asks the game to switch
    /// to this character, as player 0.
    /// </summary>
    private void touchAreaButton_OnPointerClick(PointerEventData eventData)
    {
        bool isAllowed = tabType != InventoryTabType.Map && (isEquipmentTab || isSpellTab);
        if (isAllowed && !isActive && eventData.button == PointerEventData.InputButton.Left)
            Contexts.sharedInstance.input.CreateInputAction(0, InputActionType.SinglePlayerSwitch);
    }

    #endregion

    /// <summary>
    /// Needs a game entity for playerCharacter. Order matters: UpdateCharacterStats sets the stat
    /// changes to zero before UpdateSelectedItem writes the preview differences, so swapping them
    /// would erase the preview.
    /// </summary>
    public void UpdateView()
    {
        GameEntity playerEntity = Contexts.sharedInstance.game.GetEntityWithPlayerCharacter(playerCharacter);

        selectedItemViewController.SetPlayerId(playerEntity.playerId.value);
        selectedSpellViewController.SetPlayerId(playerEntity.playerId.value);

        UpdateCharacterImage();
        UpdateCharacterStats();
        UpdateSelectedItem();
        UpdateSpellSlots();
        UpdateSelectedSpell();
        UpdateSwapGroup();
        UpdateCharacterEmblem();
    }

    #region Command utilities

    /// <summary>
    /// Commits any changes to the equipped items and spells. This will record equipment changes effectively unequipping and equipping items.
    /// </summary>
    private void Commit()
    {
        // Writes all seven slots on every call: an equip command for each filled slot and an
        // unequip command for each empty one. The game state then matches the mirrors whichever
        // slot changed.
        Owner owner = playerCharacter == PlayerCharacter.Cat ? Owner.Cat : Owner.Dog;

        // Commit any changes
        for (int i = 0; i < 3; i++)
        {
            if (equippedItems[i] != null)
            {
                Contexts.sharedInstance.gameState.CreateEquipItemCommand(equippedItems[i].itemData, owner, (EquipmentPartType)i);
            }
            else
            {
                Contexts.sharedInstance.gameState.CreateUnequipItemCommand(owner, (EquipmentPartType)i);
            }
        }
        for (int i = 0; i < 4; i++)
        {
            if (equippedSpells[i] != null)
            {
                Contexts.sharedInstance.gameState.CreateEquipSpellCommand(equippedSpells[i].data, owner, i);
            }
            else
            {
                Contexts.sharedInstance.gameState.CreateUnequipSpellCommand(owner, i);
            }
        }
    }

    private void GetCurrentEquippedData()
    {
        // Fills the existing arrays in place, so their lengths stay 3 and 4.
        Contexts.sharedInstance.gameState.GetEquipmentOnPlayerCharacter(playerCharacter, equippedItems);
        Contexts.sharedInstance.gameState.GetSpellsOnPlayerCharacter(playerCharacter, equippedSpells);
    }

    #endregion

    #region Update utilities

    private void UpdateCharacterImage()
    {
        // Update skin parts
        for (int i = 0; i < 3; i++)
        {
            // An empty part passes a null skin to the render camera; longWeapon is used only for
            // the weapon part.
            EquipmentSkinData skinData = null;
            bool longWeapon = false;
            if (equippedItems[i] != null)
            {
                skinData = equippedItems[i].itemData.skinData;
                longWeapon = equippedItems[i].itemData.isLongWeapon;
            }

            switch ((EquipmentPartType)i)
            {
                case EquipmentPartType.Body:
                    characterRenderCamera.SetArmorSkin(skinData);
                    break;
                case EquipmentPartType.Head:
                    characterRenderCamera.SetHelmetSkin(skinData);
                    break;
                case EquipmentPartType.Weapon:
                    characterRenderCamera.SetWeaponSkin(skinData, longWeapon);
                    break;
            }
        }

        // Update character color
        bool isInactive = tabType != InventoryTabType.Map && (isEquipmentTab || isSpellTab) && !isActive;
        Color color = isInactive ? SingletonScriptableObject<InventoryConfig>.Instance.inactiveCharacterColor : SingletonScriptableObject<InventoryConfig>.Instance.activeCharacterColor;

        // Stops any running colour tween without completing it before starting the new one, so
        // repeated updates do not stack.
        characterImage.DOKill(false);
        characterImage.DOColor(color, SingletonScriptableObject<InventoryConfig>.Instance.activeTransitionTime).SetUpdate(true);
    }

    private void UpdateCharacterStats()
    {
        // Get data
        GameEntity entity = Contexts.sharedInstance.game.GetEntityWithPlayerCharacter(playerCharacter);
        int attack = entity.stats.attack.Value;
        int magic = entity.stats.magic.Value;
        int defence = entity.stats.defence.Value;
        int health = entity.health.value;
        int baseMaxHealth = entity.stats.health.baseValue;
        int maxHealth = entity.stats.health.Value;
        int mana = entity.mana.value;
        int maxMana = entity.stats.mana.Value;

        // No ranged weapon HP reduction by default
        float rangedWeaponHp = entity.hasRangedWeaponHPReduction ? entity.rangedWeaponHPReduction.percentage : 1;

        characterStatsViewController.SetStats(attack, magic, defence, mana, maxMana, health, baseMaxHealth, maxHealth, rangedWeaponHp);

        // Clear any pre-existing stat changes first
        // This will be done individually by updating selected items/spell
        characterStatsViewController.SetStatChanges(0, 0, 0, 0, 0, 0);
        characterStatsViewController.UpdateView();

        // Stats are shown only on the Equipments tab, with a fixed 0.25 second transition.
        if (isEquipmentTab)
            characterStatsViewController.Show(0.25f);
        else
            characterStatsViewController.Hide(0.25f);
    }

    private void UpdateSpellSlots()
    {
        for (int i = 0; i < 4; i++)
        {
            // An empty slot passes a null sprite.
            Sprite sprite = equippedSpells[i] != null ? equippedSpells[i].data.icon : null;
            spellSlotsViewController.SetValue(i, sprite);
        }

        spellSlotsViewController.SetEquipMode(this.isInSpellEquipMode);

        spellSlotsViewController.UpdateView();
    }

    private void UpdateSelectedItem()
    {
        // The item card is shown only when the Equipments tab is open, this panel is active and an
        // item is selected.
        if (!isEquipmentTab || !isActive || selectedItem == null)
        {
            selectedItemViewController.Hide(0.25f);
            return;
        }

        selectedItemViewController.Show(0.25f);

        // Get player stats
        GameEntity playerEntity = Contexts.sharedInstance.game.GetEntityWithPlayerCharacter(playerCharacter);

        int level = selectedItem.level;
        string name = LocalizationHelper.GetEquipmentName(selectedItem.itemData);
        int attack = selectedItem.attack;
        int magic = selectedItem.magic;
        int health = selectedItem.health;
        int defence = selectedItem.defense;
        string description = LocalizationHelper.GetEquipmentPassiveDescription(selectedItem.itemData);

        selectedItemViewController.SetValues(level, name, attack, magic, health, defence, description);

        bool isWeapon = selectedItem.itemData.partType == EquipmentPartType.Weapon;
        bool isRangedWeapon = selectedItem.itemData.weaponType == WeaponType.Ranged;
        float rangedWeaponHPReduction = Contexts.sharedInstance.config.gameConfig.value.rangedWeaponHPReductionPercentage;
        // Set to 0 for non-weapons, 1 for melee weapons and the configured reduction percentage
        // for ranged weapons.
        float rangedWeaponHP = isWeapon ?  isRangedWeapon ?
                                            rangedWeaponHPReduction : 1
                                         : 0;

        // Stat changes
        Equipment equippedItem = equippedItems[(int)selectedItem.itemData.partType];
        int baseHealth = playerEntity.stats.health.baseValue;
        // Health includes the HP passive, so the preview matches GetSelectedItemHealth.
        int selectedHealth = GetSelectedItemHealth(selectedItem, baseHealth);
        if (equippedItem != null)
        {
            int equippedHealth = GetSelectedItemHealth(equippedItem, baseHealth);
            characterStatsViewController.SetStatChanges(attack - equippedItem.attack, magic - equippedItem.magic,
                                                        defence - equippedItem.defense, selectedHealth - equippedHealth,
                                                        0, rangedWeaponHP);
        }
        else
        {
            characterStatsViewController.SetStatChanges(attack, magic, defence, selectedHealth, 0, rangedWeaponHP);
        }

        selectedItemViewController.SetEquipped(IsItemEquipped(selectedItem));

        characterStatsViewController.UpdateView();
        selectedItemViewController.UpdateView();
    }

    private void UpdateSelectedSpell()
    {
        if (!isSpellTab || !isActive || selectedSpell == null)
        {
            selectedSpellViewController.Hide(0.25f);
            return;
        }

        selectedSpellViewController.Show(0.25f);

        string name = LocalizationHelper.GetSpellName(selectedSpell.data);
        string description = LocalizationHelper.GetSpellDescription(selectedSpell.data);
        InstantEffect instantEffect = selectedSpell.data.GetPrimaryEffect();

        GameEntity playerEntity = Contexts.sharedInstance.game.GetEntityWithPlayerCharacter(playerCharacter);

        int healAmount = 0;
        if (instantEffect != null)
        {
            float value = Formula.GetSpellEffectValue(instantEffect.value, instantEffect.valuePerLevel, selectedSpell.level);
            // The effect value is treated as a percentage of magic, floored, with a minimum of 1.
            // Example: magic 30 at 50 gives 15; magic 1 at 50 gives 0.5, which floors to 0 and is
            // raised to 1.
            healAmount = Mathf.Max(Mathf.FloorToInt(playerEntity.stats.magic.Value * value / 100), 1);
        }

        Sprite icon = UIUtils.GetIconForSpellDescription(selectedSpell.data);
        Color color = UIUtils.GetColorForSpellDescription(selectedSpell.data);

        selectedSpellViewController.SetValues(selectedSpell.level, name, healAmount, icon, color, description);

        selectedSpellViewController.SetEquipped(IsSpellEquipped(selectedSpell));

        characterStatsViewController.UpdateView();
        selectedSpellViewController.UpdateView();
    }

    private void UpdateSwapGroup()
    {
        // The swap hint shows only on the inactive panel, and the next line hides it on the Map
        // and Options tabs.
        float alpha = this.isActive ? 0 : 1;

        // Hide in map and options
        alpha *= tabType == InventoryTabType.Map || tabType == InventoryTabType.Options ? 0 : 1;

        instructionCanvasGroup.DOFade(alpha, 0.25f).SetUpdate(true);

        bool isTouch = Contexts.sharedInstance.input.inputSystemType.value == InputSystemType.Touch;
        swapInstruction.text = isTouch ? I2.Loc.ScriptLocalization.Script.INVENTORY_TAPTOSWITCH : I2.Loc.ScriptLocalization.Script.INVENTORY_ACTION_TO_SWAP;
    }

    #endregion

    #region Utilities

    private bool IsAnySpellEquippedInSlot(int slotIndex)
    {
        // Indexes the array directly, so slotIndex must be 0 to 3.
        return equippedSpells[slotIndex] == null ? false : true;
    }

    private bool IsItemEquipped(Equipment item)
    {
        // Compares the item by reference, unlike IsSpellEquipped, which compares spell data.
        int index = (int)item.itemData.partType;
        bool isEquipped = equippedItems[index] == item ? true : false;
        return isEquipped;
    }

    private bool IsSpellEquipped(SpellAttained spell)
    {
        // A null spell counts as not equipped.
        if (spell != null)
        {
            for (int i = 0; i < 4; i++)
            {
                if (equippedSpells[i] != null && equippedSpells[i].data == spell.data)
                {
                    return true;
                }
            }
        }
        return false;
    }

    private int GetSlotIndexOfSpell(SpellAttained spell)
    {
        for (int i = 0; i < 4; i++)
        {
            if (equippedSpells[i] != null && equippedSpells[i].data == spell.data)
            {
                return i;
            }
        }
        // Returns -1 when there is no match. The callers shown call this only after
        // IsSpellEquipped has returned true.
        return -1;
    }

    #endregion

    #region Player data change utilities

    /// <summary>
    /// OnSpellEquipped fires while the mode is still on; the mode is left afterwards, then the view
    /// is refreshed and Commit writes the new slot.
    /// </summary>
    private void EquipSpell(SpellAttained spell, int slot)
    {
        // Vibrate on spell equipped
        SingletonMonoBehaviour<VibrationController>.Instance.LightRumble(playerCharacter);

        equippedSpells[slot] = spell;
        equippedSpellSlotPosition = spellSlotsViewController.GetSlotPosition(slot);
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.spellEquippedSFX);

        OnSpellEquipped.Dispatch(spell);

        // Exit spell equip mode
        ExitSpellEquipMode();

        UpdateView();

        Commit();
    }

    private void UnequipSpell(int slotIndex)
    {
        equippedSpells[slotIndex] = null;
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.spellUnequippedSFX);

        UpdateView();

        Commit();
    }

    private void EquipItem(Equipment item)
    {
        // Vibrate on equipment selected
        SingletonMonoBehaviour<VibrationController>.Instance.LightRumble(playerCharacter);

        // Replaces the item already in that part; Commit then records the new one, with no
        // separate unequip for the old one.
        equippedItems[(int)item.itemData.partType] = item;
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.equipmentEquippedSFX);

        OnItemEquipped.Dispatch(item);

        UpdateView();

        Commit();
    }

    private void UnequipItem(Equipment item)
    {
        equippedItems[(int)item.itemData.partType] = null;
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.equipmentUnequippedSFX);

        UpdateView();

        Commit();
    }

    #endregion

    #region Spell equip mode utilities

    /// <summary>
    /// Updates the spell-slot view at once rather than waiting for UpdateView.
    /// </summary>
    private void EnterSpellEquipMode()
    {
        if (!isInSpellEquipMode)
        {
            isInSpellEquipMode = true;
            spellSlotsViewController.SetEquipMode(this.isInSpellEquipMode);
            spellSlotsViewController.UpdateView();
            OnSpellEquipMode.Dispatch(isInSpellEquipMode);
        }
    }

    private void ExitSpellEquipMode()
    {
        if (isInSpellEquipMode)
        {
            isInSpellEquipMode = false;
            spellSlotsViewController.SetEquipMode(this.isInSpellEquipMode);
            spellSlotsViewController.UpdateView();
            OnSpellEquipMode.Dispatch(isInSpellEquipMode);
        }
    }

    #endregion

	/// <summary>
	/// Sends a Submit action for player 0 through the input system instead of calling Submit
	/// directly.
	/// </summary>
	private void SendSubmitInput()
    {
        Contexts.sharedInstance.input.CreateInputAction(0, InputActionType.Submit);
    }

    /// <summary>
    /// The passive is a percentage of base health, rounded up before it is added or subtracted.
    /// Example: base 100, item health 20, IncreaseHP 15 gives 20 + 15 = 35. ReduceHP 15 on base 101
    /// takes off ceil(15.15) = 16.
    /// </summary>
    private int GetSelectedItemHealth(Equipment equipment, int baseHealth)
    {
        int passiveHealth = 0;
        if (equipment.itemData.passiveAbility.type == PassiveType.IncreaseHP)
        {
            float percentage = equipment.itemData.passiveAbility.intValue / 100f;
            passiveHealth += Mathf.CeilToInt(baseHealth * percentage);
        }
        if (equipment.itemData.passiveAbility.type == PassiveType.ReduceHP)
        {
            float percentage = equipment.itemData.passiveAbility.intValue / 100f;
            passiveHealth -= Mathf.CeilToInt(baseHealth * percentage);
        }

        return equipment.health + passiveHealth;
    }

    private void UpdateCharacterEmblem()
    {
        // The emblem is visible only on the active panel while the Equipments or Spells tab is
        // open.
        bool isShown = (isEquipmentTab || isSpellTab) && isActive;
        float alpha = isShown ? 1 : 0;

        emblemCanvasGroup.DOKill(false);
        emblemCanvasGroup.DOFade(alpha, SingletonScriptableObject<InventoryConfig>.Instance.activeTransitionTime).SetUpdate(true);
    }
}
