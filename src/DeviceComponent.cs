/*
 * Unique config component holding a Device value.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Config, Unique]
public class DeviceComponent : IComponent {

    public Device value;
}
