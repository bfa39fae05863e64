/*
 * Data-less audio-context flag component with no fields.
 */
using Entitas;

[Audio]
public sealed class BGMComponent : IComponent {}
