/*
 * Flag component raising self-targeted events both when added and when removed.
 */
using CatQuest.Data;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GameState, Event(EventTarget.Self), Event(EventTarget.Self, EventType.Removed)]
public class ObtainedComponent : IComponent { }
