/*
 * Holds the saved settings, unique within the framework context.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Framework]
[Unique]
public class SavedSettingsComponent : IComponent
{
    public SavedSettings value;
}
