using System;
using System.IO;
using Newtonsoft.Json;
using RallaLia.DiceBreaker;
using RallaLia.DiceBreaker.Core;
using RallaLia.DiceBreaker.Core.Presistance;
using RallaLia.DiceBreaker.Screens;
using StandIn;
using UnityEngine.SceneManagement;
using Xunit;

namespace DiceBreaker.Tests
{
    // The game as the host starts it: its recipes, the splash scene, then three seconds of frames.
    internal static class TestGame
    {
        public static string Start(string account, bool newFolders = true)
        {
            Engine.Reset();
            if (newFolders)
            {
                // A fresh folder per start, named by a GUID, keeps each test's saves apart;
                // newFolders false keeps the last ones to test a restart.
                Settings.PersistentDataPath = Path.Combine(Path.GetTempPath(), "dicebreaker-" + Guid.NewGuid().ToString("N"));
                Settings.SavedGamesFolder = Path.Combine(Settings.PersistentDataPath, "play-games");
            }
            Settings.SignedInAccount = account;
            // The recipes are registered before the splash scene loads.
            DiceBreaker.Host.Recipes.RegisterAll();
            SceneManager.LoadScene("splash");
            Engine.Run(3f);
            return Pointer.PrintScreen();
        }

        // No account: the player accepts the local save and comes to the main menu.
        public static Player StartLocal(bool newFolders = true)
        {
            Start(null, newFolders);
            Tap("YesButton");
            return GameManager.Instance.GetPlayer();
        }

        // A battle of the first level against that opponent, the first tutorial already offered.
        public static void StartBattle(string opponentId)
        {
            StartLocal();
            GameManager.Instance.Variables.SetBool("tutorial_1", true);
            // Every battle and the ones it continues with are searched; every match is navigated
            // to, so with two matches the last one wins.
            foreach (Episode episode in ProgressManager.Instance.Progress.Configuration.Episodes[0])
            {
                foreach (Battle first in episode.Battles)
                {
                    for (Battle battle = first; battle != null; battle = battle.ContinueWidth)
                    {
                        if (battle.OpponentId == opponentId)
                        {
                            ScreensManager.Instance.NavigateTo(typeof(BattleScreen), new BattleContext { Battle = battle });
                        }
                    }
                }
            }
            // Five seconds for the battle screen to come up.
            Engine.Run(5f);
        }

        // The game runs until the condition holds, the player tapping the button (if any) whenever it is there.
        public static void PlayUntil(string button, Func<bool> condition)
        {
            // At most 3000 steps of 0.1 s, 300 s of game time; the condition is then called once
            // more in the assert, so one that taps taps again.
            for (int i = 0; i < 3000 && !condition(); i++)
            {
                if (button != null)
                {
                    Pointer.Tap(button);
                }
                Engine.Run(0.1f);
            }
            Assert.True(condition());
        }

        // What the stand-ins print (the ads) while the action runs.
        public static string Printed(Action action)
        {
            // Console.Out comes back in finally, even if the action throws.
            TextWriter screen = Console.Out;
            StringWriter printed = new StringWriter();
            Console.SetOut(printed);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(screen);
            }
            return printed.ToString();
        }

        public static PresistantData Save()
        {
            // The save file holds encrypted JSON; it is decrypted before it is read.
            return JsonConvert.DeserializeObject<PresistantData>(DataCrypto.Decrypt(File.ReadAllText(GameVariables.SAVE_PATH)));
        }

        public static Battle FirstBattle()
        {
            return ProgressManager.Instance.Progress.Configuration.Episodes[0][0].Battles[0];
        }

        public static void Tap(string name)
        {
            // The name is the assert message, so a failure tells which control was missing.
            Assert.True(Pointer.Tap(name), name);
            Engine.Run(3f);
        }

        public static string Label(string name)
        {
            // Screen lines read "Text Name: value"; the first match is returned, null if there is
            // none.
            string prefix = "Text " + name + ": ";
            foreach (string line in Pointer.PrintScreen().Split('\n'))
            {
                if (line.StartsWith(prefix))
                {
                    return line.Substring(prefix.Length);
                }
            }
            return null;
        }
    }
}
