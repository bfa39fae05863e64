/*
 * Places pooled world-space marker icons over portals, quest givers and quest bookkeepers and
 * keeps them in step with quest progress. Initialize stores the passed arrays, creates icons into
 * three dictionaries, subscribes to current-quest changes and applies the current state once.
 * TearDown returns every icon through Destroy, clears the dictionaries and unsubscribes, so it
 * must follow Initialize. Portal icons are decided once at creation, while quest-giver and
 * bookkeeper icons are shown or hidden again on each current-quest change.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using Sigtrap.Relays;
using CatQuest.Data;

public class MetaIcons : MonoBehaviour, ICurrentQuestListener
{
    private GameStateContext gameStateContext;
    private QuestContext questContext;
    private PortalTrigger[] portalTriggers;
    private QuestGiver[] questGivers;
    private QuestBookkeeper[] bookkeepers;

    /// <summary>
    /// Keyed by portal, quest ID and bookkeeper transform; each value is a pooled icon held here
    /// until the matching Disable method destroys it.
    /// </summary>
    private Dictionary<PortalTrigger, WorldUIMetaIconViewController> metaIcons = new Dictionary<PortalTrigger, WorldUIMetaIconViewController>();
    private Dictionary<QuestID, WorldUIMetaIconViewController> questMetaIcons = new Dictionary<QuestID, WorldUIMetaIconViewController>();
    private Dictionary<Transform, WorldUIMetaIconViewController> bookkeeperMetaIcons = new Dictionary<Transform, WorldUIMetaIconViewController>();

    public void Initialize(PortalTrigger[] portalTriggers, QuestGiver[] questGivers, QuestBookkeeper[] bookkeepers)
    {
        gameStateContext = Contexts.sharedInstance.gameState;
        questContext = Contexts.sharedInstance.quest;

        this.portalTriggers = portalTriggers;
        this.questGivers = questGivers;
        this.bookkeepers = bookkeepers;

        EnablePortalMetaIcons();
        EnableQuestMetaIcons();
        EnableBookkeeperMetaIcons();

        gameStateContext.currentQuestEntity.AddCurrentQuestListener(this);
        // Applies the current quest state straight away instead of waiting for the next change
        // notification.
        OnCurrentQuest(Contexts.sharedInstance.gameState.currentQuestEntity, Contexts.sharedInstance.gameState.currentQuestEntity.currentQuest.questID);
    }

    public void TearDown()
    {
        DisablePortalMetaIcons();
        DisableQuestMetaIcons();
        DisableBookkeeperMetaIcons();

        gameStateContext.currentQuestEntity.RemoveCurrentQuestListener(this);

        gameStateContext = null;
    }

    [Button]
    public void EnableMinimapMode()
    {
        // Minimap mode doubles each icon's scale, so (1,1,1) becomes (2,2,2); DisableMinimapMode
        // sets the scale back to exactly (1,1,1).
        foreach (var kvp in metaIcons)
        {
            kvp.Value.transform.localScale = Vector3.one * 2.0f;
        }

        foreach (var kvp in questMetaIcons)
        {
            kvp.Value.transform.localScale = Vector3.one * 2.0f;
        }

        foreach (var kvp in bookkeeperMetaIcons)
        {
            kvp.Value.transform.localScale = Vector3.one * 2.0f;
        }
    }

    [Button]
    public void DisableMinimapMode()
    {
        foreach (var kvp in metaIcons)
        {
            kvp.Value.transform.localScale = Vector3.one;
        }

        foreach (var kvp in questMetaIcons)
        {
            kvp.Value.transform.localScale = Vector3.one;
        }

        foreach (var kvp in bookkeeperMetaIcons)
        {
            kvp.Value.transform.localScale = Vector3.one;
        }
    }

    private void EnablePortalMetaIcons()
    {
        // Enable portal meta icons
        foreach (PortalTrigger portalTrigger in portalTriggers)
        {
            PortalID portalID = portalTrigger.portalID;
            // GetEntityWithPortalID must return an entity for every portal passed in.
            bool isObtained = Contexts.sharedInstance.gameState.GetEntityWithPortalID(portalID).isObtained;

            SceneType destinationSceneType = ScriptingUtils.GetSceneTypeFromName(portalTrigger.destinationScene.sceneName);
            bool IsUnenteredKingsmarker = destinationSceneType == SceneType.Kingsmarker && !isObtained;

            // A Kingsmarker portal gets a New icon only until it is obtained; once obtained it
            // gets no icon at all.
            if (IsUnenteredKingsmarker)
            {
                WorldUIMetaIconViewController icon = Contexts.sharedInstance.framework.gameObjectPoolService.value.GetInstance<WorldUIMetaIconViewController>();
                icon.transform.position = portalTrigger.transform.position;
                icon.ShowIcon(MetaIconType.New);

                metaIcons.Add(portalTrigger, icon);
            }

            bool IsUntouchedKingdom = destinationSceneType == SceneType.Cave || destinationSceneType == SceneType.Ruins || destinationSceneType == SceneType.Tomb;
            // Cave, ruins and tomb destinations start with an icon: New before they are obtained,
            // and InProgress afterwards until they are complete.
            if (IsUntouchedKingdom)
            {
                WorldUIMetaIconViewController icon = Contexts.sharedInstance.framework.gameObjectPoolService.value.GetInstance<WorldUIMetaIconViewController>();
                icon.transform.position = portalTrigger.transform.position;

                metaIcons.Add(portalTrigger, icon);

                if (!isObtained)
                {
                    icon.ShowIcon(MetaIconType.New);
                }
                else
                {
                    // All returns true on an empty collection, so an obtained destination with no
                    // chests and no spells counts as complete.
                    bool hasAllChests = portalTrigger.destinationScene.chests.All((chestTriggerID) =>
                    {
                        return Contexts.sharedInstance.gameState.GetEntityWithChestID(chestTriggerID).isObtained;
                    });

                    bool hasAllSpells = portalTrigger.destinationScene.spells.All((spellID) =>
                    {
                        return Contexts.sharedInstance.gameState.HasSpell(spellID);
                    });

                    bool isCompleted = hasAllChests && hasAllSpells;

                    if (!isCompleted)
                    {
                        icon.ShowIcon(MetaIconType.InProgress);
                    }
                    else
                    {
                        // A finished destination loses its icon at once, and the icon goes back
                        // through Destroy.
                        metaIcons.Remove(portalTrigger);
                        icon.Destroy();
                    }
                }
            }
        }
    }

    private void DisablePortalMetaIcons()
    {
        // Disable portal meta icons
        foreach (var kvp in metaIcons)
        {
            kvp.Value.Destroy();
        }

        metaIcons.Clear();
    }

    private void EnableQuestMetaIcons()
    {
        foreach (var questGiver in questGivers)
        {
            WorldUIMetaIconViewController viewController = Contexts.sharedInstance.framework.gameObjectPoolService.value.GetInstance<WorldUIMetaIconViewController>();
            // Quest IDs must be unique among quest givers, since Dictionary.Add throws on a
            // repeated key; these icons get their state from the first UpdateQuestMetaIcons call.
            questMetaIcons.Add(questGiver.questID, viewController);
            viewController.transform.position = questGiver.transform.position;
        }
    }

    private void DisableQuestMetaIcons()
    {
        foreach (var kvp in questMetaIcons)
        {
            kvp.Value.Destroy();
        }

        questMetaIcons.Clear();
    }

    private void UpdateQuestMetaIcons()
    {
        foreach (var kvp in questMetaIcons)
        {
            QuestID questID = kvp.Key;
            WorldUIMetaIconViewController viewController = kvp.Value;

            bool isStartedQuest = Contexts.sharedInstance.gameState.currentQuest.questID != null;
            bool isQuestUnlocked = QuestHelper.IsUnlocked(questID);
            bool isQuestCompleted = QuestHelper.IsCompleted(questID);

            // Any current quest hides every giver icon; with none, an unlocked and uncompleted
            // quest shows the side or main quest marker.
            bool canStartQuest = !isStartedQuest && isQuestUnlocked && !isQuestCompleted;
            if (canStartQuest)
            {
                viewController.ShowIcon(questID.isSideQuest ? MetaIconType.SideQuestAvailable : MetaIconType.MainQuestAvailable);
            }
            else
            {
                viewController.HideIcon();
            }
        }
    }

    private void EnableBookkeeperMetaIcons()
    {
        foreach (var bookkeeper in bookkeepers)
        {
            WorldUIMetaIconViewController viewController = Contexts.sharedInstance.framework.gameObjectPoolService.value.GetInstance<WorldUIMetaIconViewController>();
            bookkeeperMetaIcons.Add(bookkeeper.transform, viewController);
            viewController.transform.position = bookkeeper.transform.position;
            // Bookkeeper icons start hidden and appear only through UpdateBookkeeperMetaIcons.
            viewController.HideIcon();
        }
    }

    private void DisableBookkeeperMetaIcons()
    {
        foreach (var kvp in bookkeeperMetaIcons)
        {
            kvp.Value.Destroy();
        }

        bookkeeperMetaIcons.Clear();
    }

    private void UpdateBookkeeperMetaIcons()
    {
        foreach (var kvp in bookkeeperMetaIcons)
        {
            WorldUIMetaIconViewController viewController = kvp.Value;

            // The icon shows only while a current quest exists and its quest entity reports
            // isQuestControllerStarted; every bookkeeper gets the same state.
            bool isStartedQuest = gameStateContext.currentQuest.questID != null;
            bool IsBookkeeperUnlocked = false;
            if (isStartedQuest)
            {
                QuestEntity questEntity = questContext.GetEntityWithQuestID(gameStateContext.currentQuest.questID);
                IsBookkeeperUnlocked = questEntity.isQuestControllerStarted;
            }

            bool canUnlockBookkeeper = isStartedQuest && IsBookkeeperUnlocked;
            if (canUnlockBookkeeper)
            {
                viewController.ShowIcon(MetaIconType.BookKeeper);
            }
            else
            {
                viewController.HideIcon();
            }
        }
    }


    // ** ICurrentQuestListener **
    public void OnCurrentQuest(GameStateEntity entity, QuestID questID)
    {
        // The questID argument is unused; both updates re-read the current quest from the game
        // state.
        UpdateQuestMetaIcons();
        UpdateBookkeeperMetaIcons();
    }
}
