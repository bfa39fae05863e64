/*
 * Data-less audio-context command flag with no fields.
 */
using Entitas;

[Audio]
public class StopCommandComponent : IComponent { }
