using Entitas;
using Entitas.CodeGeneration.Attributes;

[Config, Unique]
public class PlatformComponent : IComponent {

    public Platform value;
}
