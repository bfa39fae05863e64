/*
 * Drives a world-space player panel that shows level, experience, health and mana. Initialize
 * subscribes to the game-state level and experience entities and fills in the level text and
 * experience bar with their current values. RegisterPlayerListeners then hooks the health and mana
 * bars and this panel to one player entity, and UnregisterPlayerListeners undoes that. On a level
 * change, UpdateBarBases recomputes the bars' base values, and a ranged-weapon HP reduction
 * shortens the health bar to the given fraction.
 */
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Canvas))]
public class PlayerWorldPanel : MonoBehaviour, ILevelListener, IRangedWeaponHPReductionListener, IRangedWeaponHPReductionRemovedListener
{
    public Image face;
    [InlineEditor(InlineEditorModes.FullEditor, InlineEditorObjectFieldModes.Boxed,Expanded =true)]
    public FillBar manaFill;
    [InlineEditor(InlineEditorModes.FullEditor, InlineEditorObjectFieldModes.Boxed, Expanded = true)]
    public FillBar hpFill;
    [InlineEditor(InlineEditorModes.FullEditor, InlineEditorObjectFieldModes.Boxed, Expanded = true)]
    public FillBar expFill;
    /// <summary>
    /// Odin's OnValueChanged refreshes the text when level is edited in the inspector, matching
    /// what the Level setter does at runtime.
    /// </summary>
    [ShowInInspector]
    [OnValueChanged("UpdateLevelDisplay")]
    int level;
    public int Level
    {
        get
        {
            return level;
        }
        set
        {
            level = value;
            UpdateLevelDisplay();
        }
    }
    public TextMeshProUGUI levelDisplay;
    public Canvas canvas;
    GameEntity registeredPlayer;
    public void Initialize()
    {
        var gameState = Contexts.sharedInstance.gameState;
        gameState.levelEntity.AddLevelListener(this);

        gameState.experienceEntity.AddExperienceListener(expFill);
        Level = gameState.level.value;
        // Seeds the bar with the current experience value right after subscribing.
        expFill.OnExperience(gameState.experienceEntity, gameState.experience.value);
        canvas = GetComponent<Canvas>();
    }

    public void RegisterPlayerListeners(GameEntity playerEntity)
    {
        hpFill.animateFilling = false;
        registeredPlayer = playerEntity;
        playerEntity.AddHealthListener(hpFill);
        playerEntity.AddManaListener(manaFill);
        playerEntity.AddRangedWeaponHPReductionListener(this);
        playerEntity.AddRangedWeaponHPReductionRemovedListener(this);

        // Applies any reduction already on the entity; without one, the bar is restored to its
        // full length of 1.
        if (playerEntity.hasRangedWeaponHPReduction)
        {
            hpFill.SetNormalizedBarLength(playerEntity.rangedWeaponHPReduction.percentage);
        }
        else
        {
            hpFill.SetNormalizedBarLength(1);
        }
    }

    public void UnregisterPlayerListeners(GameEntity playerEntity)
    {
        if (playerEntity.hasHealthListener)
            playerEntity.RemoveHealthListener(hpFill, true);
        if (playerEntity.hasManaListener)
            playerEntity.RemoveManaListener(manaFill, true);
        playerEntity.RemoveRangedWeaponHPReductionListener(this, true);
        playerEntity.RemoveRangedWeaponHPReductionRemovedListener(this, true);
        // A different entity's registration is left in place, so UpdateBarBases keeps reading it.
        if (registeredPlayer == playerEntity)
            registeredPlayer = null;
    }
    public void OnLevel(GameStateEntity entity, int value)
    {
        Level = value;
        // Recomputes the bars' base values for the new level.
        UpdateBarBases();
    }

    void UpdateLevelDisplay()
    {
        levelDisplay.text = level.ToString();
    }

    public void UpdateBarBases()
    {
        // Reads the player that registered the listeners, or the entity with player id 0 if none did.
        var playerEntity = registeredPlayer ?? Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        hpFill.baseValue = playerEntity.stats.health.Value;
        manaFill.baseValue = playerEntity.stats.mana.Value;
        // The experience bar's base is the amount needed to pass the current game-state level.
        expFill.baseValue = Formula.GetExpToNextLevel( Contexts.sharedInstance.gameState.level.value);
    }

    public void OnRangedWeaponHPReduction(GameEntity entity, float percentage)
    {
        hpFill.SetNormalizedBarLength(percentage);
    }

    public void OnRangedWeaponHPReductionRemoved(GameEntity entity)
    {
        hpFill.SetNormalizedBarLength(1);
    }
}
