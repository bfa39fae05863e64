/*
 * Tags types with the "Config" context name through the Entitas context attribute base.
 */
using Entitas.CodeGeneration.Attributes;

public sealed class ConfigAttribute : ContextAttribute
{
    public ConfigAttribute() : base("Config")
    {
    }
}
