/*
 * Flag shared by game, combat and GUI contexts, exposed as markedForCleanup by FlagPrefix.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Combat, GUI, FlagPrefix("markedFor")]
public sealed class CleanupComponent : IComponent {}
