using System;
using System.Collections.Generic;
using System.Globalization;

namespace RallaLia.DiceBreaker.Comics
{
    // A comic script is plain text, one command a line; blank lines and lines starting with '#' are skipped.
    //   frame                      shows the next frame
    //   say NAME|BALLOON|MESSAGE   NAME says MESSAGE in balloon number BALLOON, then waits for a tap
    //   hide                       hides the balloon
    //   wait                       waits for a tap
    //   shake VALUE, shake_start VALUE, shake_stop   shakes the frame once, starts, stops shaking
    //   music_primary, music_secondary               fades to the primary or secondary music
    //   credits, end                                 shows the credits, ends the comic
    public static class CommandsParser
    {
        private class Command : ICommand
        {
            private Action<IComicPlayer> _action;

            public Command(Action<IComicPlayer> action)
            {
                _action = action;
            }

            public void Execute(IComicPlayer player)
            {
                _action(player);
            }
        }

        public static ICommand[] Parse(string script)
        {
            List<ICommand> commands = new List<ICommand>();
            string[] lines = script.Split('\n');

            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].Trim();

                if (line.Length == 0 || line[0] == '#')
                {
                    continue;
                }

                int space = line.IndexOf(' ');
                string keyword = space < 0 ? line : line.Substring(0, space);
                string argument = space < 0 ? string.Empty : line.Substring(space + 1).Trim();

                commands.Add(ParseCommand(keyword, argument, i + 1));
            }

            return commands.ToArray();
        }

        private static ICommand ParseCommand(string keyword, string argument, int lineNumber)
        {
            switch (keyword)
            {
                case "frame":
                    return new Command(player => player.ShowNextFrame());
                case "say":
                    string[] parts = argument.Split(new char[] { '|' }, 3);
                    if (parts.Length < 3)
                    {
                        break;
                    }
                    int balloon = int.Parse(parts[1], CultureInfo.InvariantCulture);
                    return new Command(player => player.Say(parts[0], parts[2], balloon));
                case "hide":
                    return new Command(player => player.HideFrame());
                case "wait":
                    return new Command(player => player.Wait());
                case "shake":
                    float shake = float.Parse(argument, CultureInfo.InvariantCulture);
                    return new Command(player => player.ShakeAndProcessNextCommand(shake));
                case "shake_start":
                    float startShake = float.Parse(argument, CultureInfo.InvariantCulture);
                    return new Command(player => player.StartShakeAndProcessNextCommand(startShake));
                case "shake_stop":
                    return new Command(player => player.StopShakeAndProcessNextCommand());
                case "music_primary":
                    return new Command(player => player.FadeToPrimaryMusic());
                case "music_secondary":
                    return new Command(player => player.FadeToSecondaryMusic());
                case "credits":
                    return new Command(player => player.ShowCredits());
                case "end":
                    return new Command(player => player.End());
            }

            throw new FormatException(string.Format("Comic script line {0}: cannot read \"{1} {2}\"", lineNumber, keyword, argument));
        }
    }
}
