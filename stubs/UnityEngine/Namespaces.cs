// Stand-in for small parts of Unity that the game names: UnityEngine.SocialPlatforms.Range,
// UnityEngine.Assertions and UnityEngine.EventSystems (imported, not called), and GUI.Label (draws nothing).
namespace UnityEngine
{
    public static class GUI
    {
        public static void Label(Rect position, string text)
        {
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public struct Range
    {
        public int from;
        public int count;

        public Range(int fromValue, int valueCount)
        {
            from = fromValue;
            count = valueCount;
        }
    }
}

namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }
}
