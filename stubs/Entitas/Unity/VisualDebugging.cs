// Stand-in for the namespace Entitas.Unity.VisualDebugging (Entitas's editor debugging add-on).
// src/Collectible.cs imports it and uses nothing from it; a namespace exists only through a type,
// so it holds this one empty marker.
namespace Entitas.Unity.VisualDebugging
{
    internal static class VisualDebuggingNamespace
    {
    }
}
