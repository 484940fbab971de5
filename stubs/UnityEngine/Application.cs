// Stand-in for Unity's Application: the platform (a phone, Android, by default), the network state,
// opened URLs (printed) and Quit (noted for the host).
using System;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate = -1;

        /// <summary>Stand-in only: set once the game asks to quit.</summary>
        public static bool quitRequested;

        public static void OpenURL(string url)
        {
            Console.WriteLine("[url] opened " + url);
        }

        public static void Quit()
        {
            quitRequested = true;
            Console.WriteLine("[app] quit requested");
        }
    }
}
