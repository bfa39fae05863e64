/*
 * Flag marking an entity as an NPC, checked by the activation and deactivation systems.
 */
using Entitas;

[Game]
public class NPCComponent : IComponent
{
}
