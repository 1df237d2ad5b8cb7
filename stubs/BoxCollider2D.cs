/*
 * Stand-in for UnityEngine.BoxCollider2D: a box scaled with its object; rotation is ignored.
 */
namespace UnityEngine
{
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        public Vector2 offset;

        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Bounds(transform.position + Vector3.Scale(offset, scale), new Vector3(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y)));
            }
        }
    }
}
