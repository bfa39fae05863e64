/*
 * Unique game-state component holding two positions and a save-stone flag.
 */
using CatQuest.Data;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[GameState, Unique]
public class CheckpointComponent : IComponent {
	public Vector3 p1position, p2position;
	public bool isSaveStone;
}
