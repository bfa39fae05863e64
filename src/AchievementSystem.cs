/*
 * Turns game-state snapshots into achievement progress. Any code invokes the static
 * checkAchievement event with an AchievementID. OnCheckAchievement then reads the matching counter
 * from the Entitas game-state or quest context and compares it with fixed tier thresholds and a
 * remembered previous count. It queues a percentage and reports progress or an unlock to Steam.
 * Initialize must run first, since it fetches the contexts, sets thresholds, seeds the previous
 * counts and subscribes the handler; TearDown unsubscribes it and stops Update. Queue entries and
 * Steam calls both pass through GetIndexXBOXONE, which keeps only final-tier and single-step
 * indices and maps them to slots 0 to 8.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Gardaro.NativePlugins;
using UnityEngine.Events;
using Entitas;
using Gardaro.Platforms.Steam;

/// <summary>
/// Concrete UnityEvent type whose single argument is the AchievementID to re-check.
/// </summary>
public class AchievementEvent : UnityEvent<AchievementID> { }

public class AchievementSystem
{
    /// <summary>
    /// Static, so every instance that ran Initialize reacts to one Invoke; before Initialize, or
    /// after TearDown, this instance ignores it.
    /// </summary>
    public static AchievementEvent checkAchievement = new AchievementEvent();

    /** values for kinghood */
    private int levelI;
    private int levelII;
    private int levelIII;
    private GameStateContext gameStateContext;

    /** mainQuests */
    private int mainQuests = 18 + 3;
    /// <summary>
    /// Assigned in Initialize; the side-quest and main-quest branches count completed quests from
    /// it on each check.
    /// </summary>
    private QuestContext questContext;

    /** spells count */
    private int spellsCountI;
    private int spellsCountII;
    private int spellsCountIII;
    private int currentSpellsCount;

    /** equipments count */
    private int equipmentsCountI;
    private int equipmentsCountII;
    private int equipmentsCountIII;
    private int currentEquipmentsCount;

    /** dungeons count */
    private int dungeonsCountI;
    private int dungeonsCountII;
    private int dungeonsCountIII;

    /** side quests count */
    private int sideQuestsI;
    private int sideQuestsII;
    private int sideQuestsIII;

    /** infos */
    private int currentMainQuestsCompleted;
    private int currentSideQuestsCompleted;
    private int currentDungeonsCleared;
    private int currentRoyalArtsUnlocked;

    /// <summary>
    /// Non-generic queue of mapped slot numbers (boxed ints, cast back on dequeue); the same slot
    /// can appear several times.
    /// </summary>
    private Queue achievementQueue = new Queue();
    /// <summary>
    /// Read only by the one-argument AddAchievementToQueue, where it stops an index from being
    /// queued twice.
    /// </summary>
    private List<int> achievementList = new List<int>();
    /// <summary>
    /// Latest percent per mapped slot; a newer call for the same slot overwrites the older value
    /// before it is dequeued.
    /// </summary>
    private Dictionary<int, uint> achievementDictionary = new Dictionary<int, uint>();
    /// <summary>
    /// Checked by Update; set by Initialize and cleared by TearDown.
    /// </summary>
    public bool enabled;

    /// <summary>
    /// Must run before the event fires, because every branch of OnCheckAchievement reads the
    /// contexts stored here.
    /// </summary>
    public void Initialize()
    {        
        Debug.Log("[GA_DEBUG]:AchievementSystem::Initialize() called");

        gameStateContext = Contexts.sharedInstance.gameState;
        questContext = Contexts.sharedInstance.quest;

        levelI = 10;
        levelII = 50;
        levelIII = 99;

        sideQuestsI = 7;
        sideQuestsII = 37;
        sideQuestsIII = 67;

        spellsCountI = 4;
        spellsCountII = 8;
        spellsCountIII = 12;

        equipmentsCountI = 34;
        equipmentsCountII = 67;
        equipmentsCountIII = 101;

        dungeonsCountI = 8;
        dungeonsCountII = 38;
        dungeonsCountIII = 73;

        // Clearing before re-subscribing drops entries left from an earlier session, so a repeated
        // Initialize starts with an empty queue.
        achievementQueue.Clear();
        achievementList.Clear();
        achievementDictionary.Clear();
        checkAchievement.AddListener(OnCheckAchievement);
        // Reset info counters
        currentSideQuestsCompleted = 0;
        // Zero means "no baseline yet"; the side-quest and main-quest branches replace a zero with
        // the first count they see.
        currentMainQuestsCompleted = 0;

        // Initialize achievemnt counters 
        currentSpellsCount = gameStateContext.spellsAttainedList.value.Count;
        // Seeding from the loaded state means the first check only queues progress when the count
        // has grown past what the save already held.
        currentEquipmentsCount = gameStateContext.equipmentList.value.Count;
        currentDungeonsCleared = gameStateContext.dungeonsCleared.value;
        currentRoyalArtsUnlocked = GetRoyalArtsUnlocked();

        enabled = true;
    }

    public void TearDown()
    {
        checkAchievement.RemoveListener(OnCheckAchievement);

        enabled = false;
    }

    // ------------------------------------------- DELEGATES / HANDLERS -------------------------------------------------------

    private void OnCheckAchievement(AchievementID achievementID)
    {
        // IDs with no case below fall through the switch and do nothing.
        Debug.Log("[GA_DEBUG]:AchievementSystem::OnCheckAchievement(" + achievementID + ") called");

        switch (achievementID)
        {
            case AchievementID.Kinghood:
                // The three tests below are separate ifs, not else-ifs, so a level-99 player
                // queues indices 1, 2 and 3 on every check.
                int level = gameStateContext.level.value;

                /** Unlock achievement progressively based on player levels */
                if (level >= levelI)
                {
                    // Indices 1 and 2 have no slot in GetIndexXBOXONE, so the two-argument
                    // overload returns without queuing them; only index 3 reaches the queue.
                    AddAchievementToQueue(1, 100);
                }
                if (level >= levelII)
                {
                    AddAchievementToQueue(2, 100);
                }
                if (level >= levelIII)
                {
                    AddAchievementToQueue(3, 100);
                }

                // The level is capped at the top threshold, so a level of 120 reports 99.
                SteamUpdateProgressStat(3, Mathf.Min(level, levelIII), levelIII);

                break;

            case AchievementID.DungeonMaster:

                // Read fresh from game state; compared below with the count remembered from the
                // previous check.
                int dungeonsCleared = gameStateContext.dungeonsCleared.value;

                // Equality, not >=, so each tier fires only when the count is exactly on its
                // threshold.
                if (dungeonsCleared == dungeonsCountI)
                {
                    AddAchievementToQueue(4, 100);
                }
                if (dungeonsCleared == dungeonsCountII)
                {
                    AddAchievementToQueue(5, 100);
                }
                // The else-if binds only to this last test, so reaching exactly 73 queues 100 and
                // skips the partial-progress branch.
                if (dungeonsCleared == dungeonsCountIII)
                {
                    AddAchievementToQueue(6, 100);
                }
                else if (dungeonsCleared > currentDungeonsCleared)
                {
                    // Integer division rounds down: with 20 cleared and 15 remembered, 20*100/73 =
                    // 27, queued for slot 1.
                    AddAchievementToQueue(6, (uint)(dungeonsCleared * 100 / dungeonsCountIII));
                }

                // Stored after the comparison, so the next check measures growth from this count.
                currentDungeonsCleared = dungeonsCleared;
                SteamUpdateProgressStat(6, currentDungeonsCleared, dungeonsCountIII);

                break;

            case AchievementID.FurriendOfThePeople:

                int sideQuestsCompleted = 0;
                // Matches every quest with a QuestID; the loop keeps only completed side quests.
                QuestEntity[] sideQuestEntities = questContext.GetEntities(QuestMatcher.QuestID);
                foreach (QuestEntity q in sideQuestEntities)
                {
                    if (q.questID.value.isSideQuest && q.isQuestCompleted)
                    {
                        sideQuestsCompleted++;
                    }
                }

                // Seeds the baseline on the first call, or whenever the remembered count is zero,
                // so the >= test below passes even with no change.
                if (currentSideQuestsCompleted == 0)
                {
                    currentSideQuestsCompleted = sideQuestsCompleted;
                }

                if (sideQuestsCompleted == sideQuestsI)
                {
                    AddAchievementToQueue(7, 100);
                }
                if (sideQuestsCompleted == sideQuestsII)
                {
                    AddAchievementToQueue(8, 100);
                }
                // When the count is not exactly 67, the following else-if uses >=, so an unchanged
                // count is queued again. Example: 12 completed gives 12*100/67 = 17.
                if (sideQuestsCompleted == sideQuestsIII)
                {
                    AddAchievementToQueue(9, 100);
                }
                else if (sideQuestsCompleted >= currentSideQuestsCompleted)
                {
                    /** calculate progress   7/12 * 100 = 58,333 */
                    AddAchievementToQueue(9, (uint)(sideQuestsCompleted * 100 / sideQuestsIII));
                }

                currentSideQuestsCompleted = sideQuestsCompleted;
                SteamUpdateProgressStat(9, currentSideQuestsCompleted, sideQuestsIII);

                break;

            case AchievementID.PawsTogether:

                int mainQuestCompleted = 0;
                // AllOf requires both QuestID and MainQuest, so only main quests are counted here.
                QuestEntity[] mainQuestEntities = questContext.GetEntities(QuestMatcher.AllOf(QuestMatcher.QuestID, QuestMatcher.MainQuest));
                foreach (QuestEntity q in mainQuestEntities)
                {
                    if (q.isQuestCompleted)
                    {
                        mainQuestCompleted++;
                    }
                }

                // The final quest is tracked as a context-wide flag, not as a quest entity, so it
                // adds one to the count by hand.
                if (Contexts.sharedInstance.quest.isFinalQuestCompleted)
                {
                    mainQuestCompleted++;
                }

                if (currentMainQuestsCompleted == 0)
                {
                    currentMainQuestsCompleted = mainQuestCompleted;
                }

                // mainQuests is 18 + 3 = 21. Below 21 with a non-shrinking count, the percent is
                // count*100/21; for example, 12 gives 57.
                if (mainQuestCompleted == mainQuests)
                {
                    AddAchievementToQueue(10, 100);
                }

                else if (mainQuestCompleted >= currentMainQuestsCompleted)
                {
                    /** calculate progress   12/30 * 100 = 40 */
                    AddAchievementToQueue(10, (uint)(mainQuestCompleted * 100 / mainQuests));
                }

                // Becomes the baseline for the next PawsTogether check.
                currentMainQuestsCompleted = mainQuestCompleted;
                SteamUpdateProgressStat(10, currentMainQuestsCompleted, mainQuests);

                break;

            case AchievementID.ArcanePaws:

                int spellsCount = gameStateContext.spellsAttainedList.value.Count;
                spellsCount = gameStateContext.spellsAttainedList.value.Count;
                Debug.Log("[GA_DEBUG]:  spellsCount=" + spellsCount);

                if (spellsCount == spellsCountI)
                {
                    AddAchievementToQueue(11, 100);
                }
                if (spellsCount == spellsCountII)
                {
                    AddAchievementToQueue(12, 100);
                }
                // Only exactly 12 spells skips the else-if. For example, 6 spells above the
                // remembered count queues 6*100/12 = 50 for slot 4.
                if (spellsCount == spellsCountIII)
                {
                    AddAchievementToQueue(13, 100);
                }
                else if (spellsCount > currentSpellsCount)
                {
                    AddAchievementToQueue(13, (uint)(spellsCount * 100 / spellsCountIII));
                }

                currentSpellsCount = spellsCount;
                SteamUpdateProgressStat(13, currentSpellsCount, spellsCountIII);

                break;
            case AchievementID.FashionistaTails:

                int equipmentsCount = gameStateContext.equipmentList.value.Count;
                Debug.Log("[GA_DEBUG]:  equipmentsCount=" + equipmentsCount);

                if (equipmentsCount == equipmentsCountI)
                {
                    AddAchievementToQueue(14, 100);
                }
                if (equipmentsCount == equipmentsCountII)
                {
                    AddAchievementToQueue(15, 100);
                }
                // Only exactly 101 skips the else-if. For example, 50 pieces above the remembered
                // count queues 50*100/101 = 49 for slot 5.
                if (equipmentsCount == equipmentsCountIII)
                {
                    AddAchievementToQueue(16, 100);
                }
                else if (equipmentsCount > currentEquipmentsCount)
                {
                    AddAchievementToQueue(16, (uint)(equipmentsCount * 100 / equipmentsCountIII));
                }

                currentEquipmentsCount = equipmentsCount;
                SteamUpdateProgressStat(16, currentEquipmentsCount, equipmentsCountIII);

                break;

            // Single-step achievement: it queues a full 100 and unlocks on Steam directly instead
            // of reporting progress.
            case AchievementID.TheLupusEmpire:

                AddAchievementToQueue(17, 100);
                SteamUnlockAchievement(17);

                break;

            // Same single-step handling as above, mapped to slot 7.
            case AchievementID.CatventureBegins:

                AddAchievementToQueue(18, 100);
                SteamUnlockAchievement(18);

                break;

            case AchievementID.RoyalFur:
                // Ranges from 0 to 3, one per royal-arts flag set in game state.
                int royalArtsUnlocked = GetRoyalArtsUnlocked();
                Debug.Log("[GA_DEBUG]:  royalArtsUnlocked=" + royalArtsUnlocked);

                if (royalArtsUnlocked == 3)
                {
                    // All three arts set gives 100 under index 19.
                    AddAchievementToQueue(19, 100);
                }
                else if (royalArtsUnlocked > currentRoyalArtsUnlocked)
                {
                    // Partial progress goes under index 21, which maps to the same slot 8 as index
                    // 19. For example, 2 arts gives 200/3 = 66.
                    AddAchievementToQueue(21, (uint)((royalArtsUnlocked * 100) / 3));
                }

                currentRoyalArtsUnlocked = royalArtsUnlocked;
                SteamUpdateProgressStat(21, currentRoyalArtsUnlocked, 3);

                break;
        }
    }

    // ----------------------------------------------- PUBLIC -------------------------------------------------------------------

    public void Update()
    {
        // Nothing is dequeued while disabled, so entries wait in the queue until Initialize runs
        // again.
        if (!enabled)
        {
            return;
        }

        // One entry per call, so a burst of queued entries is drained over several Update calls.
        if (achievementQueue.Count > 0)
        {
            UnlockAchievement();
        }
    }

    // ----------------------------------------------- PRIVATE -------------------------------------------------------------------

    private void AddAchievementToQueue(int index)
    {
        // Adds the raw index without mapping it, and at most once per index while achievementList
        // is not cleared.
        if (!achievementList.Contains(index))
        {
            Debug.Log("[GA_DEBUG]:AchievementSystem::AddAchievementToQueue(index=" + index + ") called");
            achievementList.Add(index);
            achievementQueue.Enqueue(index);
        }
    }

    /// <summary>
    /// Maps the index to its slot and drops indices with no slot. Both branches enqueue, so each
    /// accepted call adds a queue entry, while the dictionary keeps only the newest percent.
    /// </summary>
    private void AddAchievementToQueue(int index, uint percent)
    {
        Debug.Log("[GA_DEBUG]:AchievementSystem::AddAchievementToQueue(index=" + index + "; precent=" + percent + ") called");

        // The rest of the method works with the mapped slot, not the caller's index.
        index = GetIndexXBOXONE(index);
        if (index < 0)
        {
            return;
        }

        // Adds the slot on first use; the else branch overwrites its percent on later calls.
        if (!achievementDictionary.ContainsKey(index))
        {
            achievementDictionary.Add(index, percent);
            achievementQueue.Enqueue(index);
        }

        else
        {
            achievementDictionary[index] = percent;
            achievementQueue.Enqueue(index);
        }
    }

    /// <summary>
    /// Handles one queued slot per call: takes the oldest entry, looks up its stored percent and
    /// logs both.
    /// </summary>
    private void UnlockAchievement()
    {
        // The queue is non-generic, so the boxed int is cast back here.
        int index = (int)achievementQueue.Dequeue();

        uint percent = 100;
        // Reads the slot's most recent percent, even when several entries for that slot are
        // queued.
        achievementDictionary.TryGetValue(index, out percent);

        Debug.Log("[GA_DEBUG]:AchievementSystem::UnlockAchievement(ps4-index=" + index + ", xbox-index=" + GetIndexXBOXONE(index) + ", persent=" + percent + ") called");

    }

    /// <summary>
    /// Returns -1 for any index not listed. Only final-tier and single-step indices get a slot, and
    /// both 19 and 21 share slot 8.
    /// </summary>
    private int GetIndexXBOXONE(int index)
    {
        int xboxOneindex = -1;

        switch (index)
        {
            case 3: xboxOneindex = 0; break;    // Kinghood
            case 6: xboxOneindex = 1; break;    // Dungeon Master
            case 9: xboxOneindex = 2; break;    // Furriend of the People
            case 10: xboxOneindex = 3; break;   // Paws Together
            case 13: xboxOneindex = 4; break;   // Arcane Paws
            case 16: xboxOneindex = 5; break;   // Fashionista Tails
            case 17: xboxOneindex = 6; break;   // The Lupus Empire
            case 18: xboxOneindex = 7; break;   // Catventure Begins
            case 19: xboxOneindex = 8; break;   // Royal Fur
            case 21: xboxOneindex = 8; break;   // Royal Fur
            default: break;
        }

        return xboxOneindex;
    }

    /// <summary>
    /// Counts how many of the three royal-arts flags are set in the stored flag value.
    /// </summary>
    private int GetRoyalArtsUnlocked()
    {
        int royalArtsUnlocked = 0;

        if (Utils.HasRoyalArtsFlag(gameStateContext.royalArtsFlags.value, RoyalArtsFlags.RollAttack))
        {
            royalArtsUnlocked++;
        }
        if (Utils.HasRoyalArtsFlag(gameStateContext.royalArtsFlags.value, RoyalArtsFlags.WaterWalk))
        {
            royalArtsUnlocked++;
        }
        if (Utils.HasRoyalArtsFlag(gameStateContext.royalArtsFlags.value, RoyalArtsFlags.RoyalSmash))
        {
            royalArtsUnlocked++;
        }

        return royalArtsUnlocked;
    }

    /// <summary>
    /// Resolves the slot through GetIndexXBOXONE and uses it as a position in the SteamAchievements
    /// list from the plugin settings; unmapped indices report nothing.
    /// </summary>
    private void SteamUpdateProgressStat(int index, int progress, int max)
    {
        index = GetIndexXBOXONE(index);
        if (index != -1)
        {
            // Slot numbers double as positions in the settings list, so that list's order must
            // match GetIndexXBOXONE.
            string apiName = NativePluginsSettings.Instance.GameServices.SteamAchievements[index].APIName;
            SteamworksPlatform.ReportIntProgress(apiName, progress);
        }
    }

    /// <summary>
    /// Same slot lookup as SteamUpdateProgressStat, but it unlocks the achievement outright instead
    /// of reporting a count.
    /// </summary>
    private void SteamUnlockAchievement(int index)
    {
        index = GetIndexXBOXONE(index);
        if (index != -1)
        {
            string apiName = NativePluginsSettings.Instance.GameServices.SteamAchievements[index].APIName;
            SteamworksPlatform.UnlockAchievement(apiName);
        }
    }
}
