// Stand-in for Unity's Camera and Screen: an orthographic camera looking down the z axis, with the
// screen, viewport and world point conversions. Nothing is drawn.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
        public static float dpi = 326f;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (Object o in Engine.FindActive(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (c.enabled && c.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Read-only here and always the screen ratio, 1920/1080 ≈ 1.78; Unity's Camera.aspect can
        /// also be set.
        /// </summary>
        public float aspect
        {
            get { return Screen.width / (float)Screen.height; }
        }

        /// <summary>
        /// The mapping is always orthographic, even when orthographic is false, where Unity would
        /// project in perspective.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - 0.5f) * 2f * orthographicSize * aspect, c.y + (p.y - 0.5f) * 2f * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3((w.x - c.x) / (2f * orthographicSize * aspect) + 0.5f, (w.y - c.y) / (2f * orthographicSize) + 0.5f, w.z - c.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 p)
        {
            return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 p)
        {
            return new Vector3(p.x * Screen.width, p.y * Screen.height, p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(p));
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            return ViewportToScreenPoint(WorldToViewportPoint(w));
        }
    }
}
