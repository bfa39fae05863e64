/*
 * Unique config-context component holding the GameConfigData read by camera and companion systems.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Config, Unique]
public sealed class GameConfigComponent : IComponent {
    public GameConfigData value;
}
