// Stand-in for the Unity engine: 2D colliders and bodies; Host moves bodies and finds overlaps.
namespace UnityEngine
{
    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }
        internal Collision2D(GameObject gameObject) => this.gameObject = gameObject;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }
}
