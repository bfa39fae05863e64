/*
 * Links a game entity to its PlayerCharacter, with a unique index on that value.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class PlayerCharacterComponent : IComponent
{
    [PrimaryEntityIndex]
    public PlayerCharacter value;
}
