/// <summary>
/// An empty Feature: its constructor adds no systems, so it runs nothing.
/// </summary>
public class DebugGameStateSystems : Feature
{
    public DebugGameStateSystems(Contexts contexts) : base()
    {
    }
}
