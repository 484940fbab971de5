// Starts the game as Unity would and reads the player's commands, one a line, from standard input:
// dotnet run --project host [-- --seed N --prefs FILE --player NAME --friends ID,ID]
using System;
using System.IO;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The seed defaults to the tick count, so two runs differ unless --seed fixes it.
            int seed = Environment.TickCount;
            string prefs = Path.Combine(Path.GetTempPath(), "slot-game-prefs.json");
            string player = "Player";
            // Options are read in pairs of name and value; a final option with no value after it
            // is skipped, so "--seed" on its own leaves the default seed.
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--seed":
                        // int.Parse throws on a value that is not a whole number, and the program
                        // stops before the host starts.
                        seed = int.Parse(args[i + 1]);
                        break;
                    case "--prefs":
                        prefs = args[i + 1];
                        break;
                    case "--player":
                        player = args[i + 1];
                        break;
                    case "--friends":
                        Facebook.Unity.FB.FriendsToInvite.AddRange(args[i + 1].Split(','));
                        break;
                    default:
                        Console.Error.WriteLine("unknown option " + args[i]);
                        // An unknown option ends the program with exit code 2 before the host is
                        // created.
                        return 2;
                }
            }
            GameHost host = new GameHost(Console.Out);
            host.Start(prefs, seed, player);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // A false result from Execute ends the loop with code 0, and Quit is not called on
                // this path.
                if (!host.Execute(line))
                {
                    return 0;
                }
                // A quit requested by the game's code during a command is checked after each line.
                if (UnityEngine.Application.quitRequested)
                {
                    host.Quit();
                    return 0;
                }
            }
            // The end of standard input quits the host as a normal exit.
            host.Quit();
            return 0;
        }
    }
}
