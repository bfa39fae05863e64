/*
 * Undoable game-state changes: each subclass captures its arguments at construction and, on Apply
 * or Revert, acts on the shared game-state context through Contexts.sharedInstance. Spell,
 * equipment and key changes do not edit components here; they call the context's Create…Command
 * methods, so each has its effect when that command is handled. Royal-art changes instead read the
 * current RoyalArtsFlags value and replace it immediately with the given flags set or cleared.
 * Being serializable, a sequence of these can be stored and replayed.
 */
using CatQuest.Data;
using UnityEngine;
using Gardaro.Framework.FileSystem;
using System;

[Serializable]
public abstract class GameStateChange {
	/// <summary>
	/// In every subclass here Revert issues the opposite operation of Apply, using the same stored
	/// arguments.
	/// </summary>
	public abstract void Apply();
	public abstract void Revert();
}

[Serializable]
public class GameStateAddSpellChange : GameStateChange {
	/// <summary>
	/// Both Apply and Revert pass this same spell and level, so the remove command targets exactly
	/// what the add command added.
	/// </summary>
	SpellData spellData;
	int level;

	public GameStateAddSpellChange (SpellData spellData, int level) {
		this.spellData = spellData;
		this.level = level;
	}

	public override void Apply () {
		Contexts.sharedInstance.gameState.CreateAddSpellCommand(spellData, level);
	}

	public override void Revert () {
		Contexts.sharedInstance.gameState.CreateRemoveSpellCommand(spellData, level);
	}

	public override string ToString()
	{
		// Reads spellData.spellName, so this throws if the change was built with a null spell.
		return $"GameStateAddSpellChange Spell {this.spellData.spellName} Level {level}";
	}
}

[Serializable]
public class GameStateEquipSpellChange : GameStateChange {
	SpellData spellData;
	Owner owner;
	int slotIndex;

	public GameStateEquipSpellChange (SpellData spellData, Owner owner, int slotIndex) {
		this.spellData = spellData;
		this.owner = owner;
		this.slotIndex = slotIndex;
	}

	public override void Apply () {
		Contexts.sharedInstance.gameState.CreateEquipSpellCommand(spellData, owner, slotIndex);
	}

	public override void Revert () {
		// Revert needs only owner and slot: it clears that slot and does not use spellData or
		// restore anything that was in the slot before Apply.
		Contexts.sharedInstance.gameState.CreateUnequipSpellCommand(owner, slotIndex);
	}

	public override string ToString()
	{
		return $"GameStateEquipSpellChange Spell {this.spellData.spellName} Owner {this.owner} Slot {this.slotIndex}";
	}
}

[Serializable]
public class GameStateAddEquipmentChange : GameStateChange {
	EquipmentItemData equipmentItemData;
	int level;

	public GameStateAddEquipmentChange (EquipmentItemData equipmentItemData, int level) {
		this.equipmentItemData = equipmentItemData;
		this.level = level;
	}

	public override void Apply () {
		Contexts.sharedInstance.gameState.CreateAddEquipmentCommand(equipmentItemData, level);
	}

	public override void Revert () {
		// Mirrors the spell change: removal uses the same item data and level that Apply added.
		Contexts.sharedInstance.gameState.CreateRemoveEquipmentCommand(equipmentItemData, level);
	}

	public override string ToString()
	{
		return $"GameStateAddEquipmentChange EquipmentItemData {this.equipmentItemData.name} Level {level}";
	}
}

[Serializable]
public class GameStateAddKeyChange : GameStateChange {
	KeyID keyID;

	public GameStateAddKeyChange (KeyID keyID) {
		this.keyID = keyID;
	}

	public override void Apply () {
		Contexts.sharedInstance.gameState.CreateAddKeyCommand(keyID);
	}

	public override void Revert () {
		// Revert removes the key by the same KeyID that Apply added.
		Contexts.sharedInstance.gameState.CreateRemoveKeyCommand(keyID);
	}

	public override string ToString()
	{
		return $"GameStateAddKeyChange KeyID {this.keyID.name}";
	}
}

[Serializable]
public class GameStateRemoveKeyChange : GameStateChange {
	KeyID keyID;

	public GameStateRemoveKeyChange (KeyID keyID) {
		this.keyID = keyID;
	}

	public override void Apply () {
		Contexts.sharedInstance.gameState.CreateRemoveKeyCommand(keyID);
	}

	public override void Revert () {
		Contexts.sharedInstance.gameState.CreateAddKeyCommand(keyID);
	}

	public override string ToString()
	{
		return $"GameStateRemoveKeyChange KeyID {this.keyID.name}";
	}
}

[Serializable]
public class GameStateAddRoyalArtChange : GameStateChange {
	RoyalArtsFlags royalArts;

	public GameStateAddRoyalArtChange (RoyalArtsFlags royalArts) {
		this.royalArts = royalArts;
	}

	public override void Apply () {
		var ctx = Contexts.sharedInstance.gameState;
		// Passes the current flags to the helper so it can combine them with royalArts; the result
		// replaces the component instead of mutating it, so Entitas groups and reactive systems
		// see the change. Requires the unique RoyalArtsFlags component to already exist.
		var newVal = Utils.SetRoyalArtsFlag(ctx.royalArtsFlags.value, royalArts);
		ctx.ReplaceRoyalArtsFlags(newVal);
	}

	public override void Revert () {
		var ctx = Contexts.sharedInstance.gameState;
		// Same read-then-replace pattern as Apply, with the flags cleared instead of set.
		var newVal = Utils.UnsetRoyalArtsFlag(ctx.royalArtsFlags.value, royalArts);
		ctx.ReplaceRoyalArtsFlags(newVal);
	}

	public override string ToString()
	{
		return $"GameStateAddRoyalArtChange RoyalArts {this.royalArts}";
	}
}

[Serializable]
public class GameStateRemoveRoyalArtChange : GameStateChange {
	RoyalArtsFlags royalArts;

	public GameStateRemoveRoyalArtChange (RoyalArtsFlags royalArts) {
		this.royalArts = royalArts;
	}

	public override void Apply () {
		var ctx = Contexts.sharedInstance.gameState;
		var newVal = Utils.UnsetRoyalArtsFlag(ctx.royalArtsFlags.value, royalArts);
		ctx.ReplaceRoyalArtsFlags(newVal);
	}

	public override void Revert () {
		var ctx = Contexts.sharedInstance.gameState;
		var newVal = Utils.SetRoyalArtsFlag(ctx.royalArtsFlags.value, royalArts);
		ctx.ReplaceRoyalArtsFlags(newVal);
	}

	public override string ToString()
	{
		return $"GameStateRemoveRoyalArtChange RoyalArts {this.royalArts}";
	}
}
