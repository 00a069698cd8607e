// The start: does Unity's part. Loads the first scene, runs frames and reads typed commands from standard input, one a line:
// screen | tap NAME | hold NAME SECONDS | drag NAME DX DY | set NAME VALUE | wait SECONDS | quit. Settings come from environment variables (README.md).
using System;
using System.Globalization;
using StandIn;
using UnityEngine.SceneManagement;

namespace DiceBreaker.Host
{
    public static class Program
    {
        public static void Main()
        {
            // Registers the scene and prefab recipes first, so that "splash" and every later scene
            // name or Resources path has a recipe by the time it is loaded.
            Recipes.RegisterAll();
            SceneManager.LoadScene("splash");
            // One frame runs before the first command is read, so the splash scene is in place
            // when input starts.
            Engine.Frame();

            string line;
            // The loop ends when input runs out (ReadLine returns null), when the game sets
            // Engine.QuitRequested, or when Execute returns false for "quit".
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                // RemoveEmptyEntries lets repeated spaces pass; a blank or all-space line gives no
                // words and is skipped.
                string[] words = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                {
                    continue;
                }
                // A bad number or a missing argument prints a message, and the loop goes on with
                // the next line instead of ending the program.
                try
                {
                    if (!Execute(words))
                    {
                        break;
                    }
                }
                catch (FormatException)
                {
                    Console.WriteLine("not a number: " + line);
                }
                catch (IndexOutOfRangeException)
                {
                    Console.WriteLine("missing argument: " + line);
                }
            }
        }

        // False when the program ends.
        private static bool Execute(string[] words)
        {
            bool found;
            // screen, wait, quit and unknown words return at once; the four pointer commands fall
            // through to the shared not-found report and the short run below.
            switch (words[0])
            {
                case "screen":
                    Console.Write(Pointer.PrintScreen());
                    return true;
                case "wait":
                    // "wait 2.5" advances the engine by 2.5 seconds of frames.
                    Engine.Run(Number(words[1]));
                    return true;
                case "quit":
                    return false;
                case "tap":
                    found = Pointer.Tap(words[1]);
                    break;
                case "hold":
                    found = Pointer.Hold(words[1], Number(words[2]));
                    break;
                case "drag":
                    found = Pointer.Drag(words[1], Number(words[2]), Number(words[3]));
                    break;
                case "set":
                    found = Pointer.Set(words[1], words[2]);
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0] + " (screen, tap, hold, drag, set, wait, quit)");
                    return true;
            }
            if (!found)
            {
                // words[1] is there, since each pointer command has already read it above.
                Console.WriteLine("nothing to " + words[0] + " named " + words[1]);
            }
            // Every pointer command, found or not, is followed by a tenth of a second of frames,
            // so its effect shows before the next command.
            Engine.Run(0.1f);
            return true;
        }

        private static float Number(string text)
        {
            // Invariant culture keeps the dot as the decimal separator whatever the machine's
            // locale, so "0.5" reads as one half.
            return float.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}
