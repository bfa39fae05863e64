// Stand-in for the Unity engine's small and only-imported namespaces (Unity engine): NavMeshAgent (AI),
// the tilemap renderer and collider (Tilemaps), and the namespaces that src only imports (U2D, Playables,
// Assertions, Animations, Windows, SocialPlatforms.GameCenter), each holding one internal type.
namespace UnityEngine.AI
{
    public sealed class NavMeshAgent : Behaviour { }
}

namespace UnityEngine.Tilemaps
{
    public sealed class TilemapRenderer : Renderer { }
    public sealed class TilemapCollider2D : Collider2D { }
}

namespace UnityEngine.U2D { internal class _ { } }
namespace UnityEngine.Playables { internal class _ { } }
namespace UnityEngine.Assertions { internal class _ { } }
namespace UnityEngine.Animations { internal class _ { } }
namespace UnityEngine.Windows { internal class _ { } }
namespace UnityEngine.SocialPlatforms.GameCenter { internal class _ { } }
