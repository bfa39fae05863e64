/*
 * Unique audio-context flag; at most one entity in the context can carry it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Audio, Unique]
public sealed class SuppressBGMComponent : IComponent {}
