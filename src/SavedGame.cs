/*
 * Holds the persisted state of one save slot. That covers player stats, checkpoint positions,
 * quest, chest, key, portal, equipment, spell and royal-art progress, plus the recorded game state
 * changes. SavedGameHelper fills these fields from the live contexts and reads them back. This
 * class only creates defaults and hands itself to the framework file system service for
 * serialization. Save, Load and HasSavedGame each check the SavedGame feature flag first, so with
 * that feature off nothing is written or read.
 */
using UnityEngine;
using System.Collections.Generic;
using CatQuest.Data;
using Gardaro.Framework.FileSystem;
using System;
using System.IO;

[System.Serializable]
public class SavedGame {

    /// <summary>
    /// Version - Use to patch the data structure.
    /// </summary>
    public static int Version = 1;

    /// <summary>
    /// Descriptive data about the save, refreshed by SavedGameHelper before each full or
    /// progress-only save.
    /// </summary>
    [System.Serializable]
	public struct Metadata{
        public int version;
		/// <summary>
		/// Nullable so that a game never saved before can be told apart. It is stamped on the first
		/// save.
		/// </summary>
		public DateTime? startTime;
		public TimeSpan playTime;
		public string deviceName;
		public Guid installGuid;
        public DateTime modificationDate;
	}

	public Metadata metadata;
	public int level;
	public int exp;
	public int gold;

	public Vector3 p1position;
	public Vector3 p2position;
	public bool isSaveStone;

	public List<TriggerID> chestsCollected;

	/// <summary>
	/// Quests data.
	/// </summary>
	[System.Serializable]
	public struct Quest{
		public QuestID id;
		public string state;
		public string[] history;
	}
	public QuestID currentQuest;
	public List<Quest> questsInProgress;
	public List<QuestID> questsCompleted;

	public QuestID nextQuest;

    /// <summary>
    /// Equipment Data
    /// </summary>
	public List<Equipment> equipmentObtained;
	public List<Equipment> catEquipment;
	public List<Equipment> dogEquipment;

    /// <summary>
    /// Keys IDs
    /// </summary>
	public List<KeyID> keysObtained;

    /// <summary>
    /// Portals IDs
    /// </summary>
    public List<PortalID> portalsUsed;
    
    /// <summary>
    /// Spell Data
    /// </summary>
    public List<SpellAttained> spellsAttained;
	public List<SpellAttained> catSpells;
    public List<SpellAttained> dogSpells;

    /// <summary>
    /// Royal Art Data
    /// </summary>
    public int dungeonsCleared;
    public RoyalArtsFlags royalArtsFlags;

    /// <summary>
    /// Undo Changes
    /// </summary>
    public List<GameStateChange> gameStateChanges;

    /// <summary>
    /// Marked so it is not written to the save file.
    /// </summary>
    [System.NonSerialized]
    public bool isDirty;

    private string savedGamePath;

    /// <summary>
    /// Saved Game Path
    /// </summary>
    public string path {
        get { return savedGamePath; }
    }

    /// <summary>
    /// Save Mask
    /// </summary>
    [Flags]
    public enum Flags{
        /// <summary>
        /// Each flag is a distinct bit, so areas combine with bitwise OR; for example, Chests |
        /// Keys is 8 | 64 = 72.
        /// </summary>
        None            = 0,
        Metadata        = 1 << 0,
        PlayerProgress  = 1 << 1,
        QuestProgress   = 1 << 2,
        Chests          = 1 << 3,
        Equipments      = 1 << 4,
        Spells          = 1 << 5,
        Keys            = 1 << 6,
        Portals         = 1 << 7,
        RoyalArts       = 1 << 8,
    }

	/// <summary>
	/// Defaults for a new game are level 1 and empty lists. The equipped slots are pre-filled with
	/// nulls, three per character for equipment and four for spells, because the helper indexes
	/// these lists by slot number.
	/// </summary>
	public SavedGame(string path){
		this.level = 1;
		this.chestsCollected = new List<TriggerID>();
		this.questsInProgress = new List<Quest>();
		this.questsCompleted = new List<QuestID>();
		this.equipmentObtained = new List<Equipment>();
		this.catEquipment = new List<Equipment>(){ null, null, null };
		this.dogEquipment = new List<Equipment>(){ null, null, null };
		this.keysObtained = new List<KeyID>();
		this.portalsUsed = new List<PortalID>();
        this.spellsAttained = new List<SpellAttained>();
        this.catSpells = new List<SpellAttained>() { null, null, null, null };
        this.dogSpells = new List<SpellAttained>() { null, null, null, null };
        this.gameStateChanges = new List<GameStateChange>();
        this.savedGamePath = path;
	}
    
    public void Save(){
        Debug.Log("[GA_DEBUG]:SavedGame.Save() called");

        // With the feature off, the call does nothing and nothing reaches the file system.
        if(!Contexts.sharedInstance.framework.features.value.HasFlag(Features.SavedGame)){
            return;
        }

        var fileSystem = Contexts.sharedInstance.framework.fileSystemService.value;
        fileSystem.Serialize(savedGamePath, this);
	}

    public static bool HasSavedGame(string path){
        // Reports false when saving is disabled, even if a file exists at path.
        if(!Contexts.sharedInstance.framework.features.value.HasFlag(Features.SavedGame)){
            return false;
        }

        var fileSystem = Contexts.sharedInstance.framework.fileSystemService.value;
        return fileSystem.Exists(path);
    }

	public static SavedGame Load(string path){
        Debug.Log("[GA_DEBUG]:SavedGame.Load(path=" + path + ") called");

        if(!Contexts.sharedInstance.framework.features.value.HasFlag(Features.SavedGame)){
            // With saving disabled, callers get a fresh default game bound to path instead of the
            // file contents.
            return new SavedGame(path);
        }

        var fileSystem = Contexts.sharedInstance.framework.fileSystemService.value;
        return fileSystem.Deserialize<SavedGame>(path);
	}
}
