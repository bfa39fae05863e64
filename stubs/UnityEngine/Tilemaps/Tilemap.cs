// Stand-in for UnityEngine.Tilemaps' renderer and collider (Unity engine): nothing is drawn, and the
// collider gives Physics2D no shape.
namespace UnityEngine.Tilemaps
{
    public sealed class TilemapRenderer : Renderer { }
    public sealed class TilemapCollider2D : Collider2D { }
}
