/*
 * Flag component on game entities; it carries no data, only presence matters.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class ActiveForQuestComponent : IComponent
{
    
}
