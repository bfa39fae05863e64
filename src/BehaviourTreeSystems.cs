/// <summary>
/// Feature with no systems added; constructing it registers nothing.
/// </summary>
public sealed class BehaviourTreeSystems : Feature
{
	public BehaviourTreeSystems(Contexts contexts) 
	{
	}
}
