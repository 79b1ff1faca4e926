// The start: dotnet run --project host -- [--scene NAME] [--prefs FILE] [--mobile]
// then typed commands, one a line (see README.md).
using System;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The default scene is the first build-list entry.
            string scene = Scenes.BuildList[0], prefs = null;
            bool mobile = false;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--scene": scene = args[++i]; break;
                    case "--prefs": prefs = args[++i]; break;
                    case "--mobile": mobile = true; break;
                    // Any unrecognised argument prints the usage line and exits with code 2.
                    default: Console.Error.WriteLine("usage: [--scene NAME] [--prefs FILE] [--mobile]"); return 2;
                }
            }
            var session = new Session(Console.Out);
            session.Start(scene, prefs, mobile);
            string line;
            // Commands are read until the session reports it has ended or standard input closes.
            while (!session.Ended && (line = Console.ReadLine()) != null)
            {
                // Argument, format and index errors from a command print as "? message" and the
                // loop goes on; any other exception ends the program.
                try { session.Run(line); }
                catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
                {
                    Console.WriteLine("? " + e.Message);
                }
            }
            // Stop runs on both exits from the loop, before the process returns 0.
            session.Stop();
            return 0;
        }
    }
}
