/*
 * Empty unique game-state component, which Entitas generates as one context-wide flag.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using CatQuest.Data;
using DG.Tweening;

[GameState]
[Unique]
public class PendingSaveComponent : IComponent
{

}
