/*
 * Unique input-context component holding the TouchKitBridge instance.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Input, Unique]
public class TouchKitBridgeComponent : IComponent {
    public TouchKitBridge value;    
}
