// Stand-in for UnityEngine.AI.NavMeshAgent (Unity engine): a navigation agent; src only names the type.
namespace UnityEngine.AI
{
    public sealed class NavMeshAgent : Behaviour { }
}
