// Stand-in for UnityEngine.Rigidbody2D (Unity engine): no simulation; it keeps its settings and velocity,
// its position is its transform's, and MovePosition moves it there.
namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic = 0,
        Kinematic = 1,
        Static = 2
    }

    [System.Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezePosition = 3,
        FreezeRotation = 4,
        FreezeAll = 7
    }

    public sealed class Rigidbody2D : Component
    {
        public bool simulated { get; set; } = true;
        public RigidbodyType2D bodyType { get; set; }
        public RigidbodyConstraints2D constraints { get; set; }
        public float mass { get; set; } = 1f;
        public Vector2 velocity { get; set; }

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        public void MovePosition(Vector2 position) { this.position = position; }
    }
}
