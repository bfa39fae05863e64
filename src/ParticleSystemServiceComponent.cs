/*
 * Stores the particle system service, unique within the framework context.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Framework]
[Unique]
public class ParticleSystemServiceComponent : IComponent
{
    public IParticleSystemService value;
}
