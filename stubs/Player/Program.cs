// Plays the Unity player's part: starts the game and reads commands, one per line, from standard input.
using System;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Options options;
            try
            {
                options = Options.Parse(args);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                Console.Error.WriteLine("options: --screen WxH, --device desktop|" + string.Join("|", Enum.GetNames(typeof(iPhoneGeneration))) + ", --lite, --prefs FILE");
                return 2;
            }
            Session session = new Session(options);
            foreach (string line in session.Run("wait 0"))
                Console.WriteLine(line);
            string command;
            // The game here runs only on commands read from standard input, unlike a Unity
            // player's own frame loop.
            while (!session.Quit && (command = Console.ReadLine()) != null)
            {
                foreach (string line in session.Run(command))
                    Console.WriteLine(line);
            }
            Host.Shutdown();
            return 0;
        }
    }
}
