// A stand-in for Unity's 2D physics: a body moves by its velocity, a collider is its object's box.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
        public Bounds bounds => new Bounds(transform.position, transform.localScale);
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }
    }

    public class Collision2D
    {
        public readonly Collider2D collider;

        internal Collision2D(Collider2D collider)
        {
            this.collider = collider;
        }

        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }
}
