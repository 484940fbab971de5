// Stand-in for Unity's textures and sprites: sizes only, no pixels are drawn.
namespace UnityEngine
{
    /// <summary>
    /// Sprite.Create ignores the pivot, so a sprite's bounds stay centred on the origin, unlike
    /// Unity.
    /// </summary>
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public float pixelsPerUnit = 100f;

        public Bounds bounds
        {
            get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f)); }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect };
        }
    }
}
