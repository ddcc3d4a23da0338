using System;
using System.Diagnostics;
using System.Linq;
using Core;
using Exercises;
using NumberWords;
using Xunit;
using Assert = Xunit.Assert;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// The game's own start (Program, MainGame) under Xvfb, licensed as the tests license it and
    /// started at the id of the first game of a screen family, as the launcher starts it: within a
    /// few seconds of frames that family's screen is on the screen stack. Each start runs in a
    /// process of its own (StartHost), since the graphics driver can't open a second game in one.
    /// </summary>
    public class GameStartTests
    {
        [Theory]
        [InlineData(typeof(CoreBalloonSelector), typeof(RaceScreen))]
        [InlineData(typeof(CoreGridSelector), typeof(LevelScreen))]
        [InlineData(typeof(ExerciseBase), typeof(Core.GameScreen2))]
        [InlineData(typeof(CoreBasketSelector), typeof(GameScene))]
        [InlineData(typeof(TimedExerciseBase), typeof(GameScreen3))]
        [InlineData(typeof(CoreNestedSelector), typeof(GameScreen))]
        public void Start_AtAGameId_PutsItsFamilysScreenOnTheStack(Type family, Type screen)
        {
            string id;
            try
            {
                ExerciseTests.SetLicense(ExerciseTests.GradeKeys);
                id = ((Core2.INode)ExerciseTests.Games(new Curriculum().GetCategories()).First(family.IsInstanceOfType)).Name();
            }
            finally
            {
                ExerciseTests.SetLicense(null);
            }

            var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
            {
                ArgumentList = { typeof(StartHost).Assembly.Location, id, screen.FullName },
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            using (var host = Process.Start(start))
            {
                var output = host.StandardOutput.ReadToEndAsync();
                var error = host.StandardError.ReadToEndAsync();
                if (!host.WaitForExit(60000))
                {
                    host.Kill();
                    Assert.Fail("the game did not end");
                }
                Assert.True(host.ExitCode == 0, "no " + screen.Name + " for " + id + ": " + output.Result + error.Result);
            }
        }
    }

    /// <summary>
    /// Started by GameStartTests: licenses the catalogue, starts the game at the id given and
    /// ends it at the first frame where a screen of the type given is on the stack (exit code 0),
    /// or after 20 s (exit code 1, with the screens on the stack written out).
    /// </summary>
    internal static class StartHost
    {
        public static int Main(string[] args)
        {
            // The game finds its content, sounds, fonts and log beside itself, as from an installed folder.
            Environment.CurrentDirectory = AppContext.BaseDirectory;
            ExerciseTests.SetLicense(ExerciseTests.GradeKeys);
            Program.InitializeContent();
            using (var game = new MainGame(args[0]))
            {
                string[] shown = null;
                var deadline = DateTime.Now.AddSeconds(20);
                game.Components.Add(new FrameWatch(game, () =>
                {
                    shown = game.GetService<ScreenManager>().GetActiveScreens().Select(s => s.GetType().FullName).ToArray();
                    return shown.Contains(args[1]) || DateTime.Now > deadline;
                }));
                game.Run();
                Console.WriteLine(string.Join(", ", shown));
                return shown.Contains(args[1]) ? 0 : 1;
            }
        }
    }

    /// <summary>Ends the game's run loop at the first frame where the condition holds.</summary>
    internal class FrameWatch : Microsoft.Xna.Framework.GameComponent
    {
        private readonly Func<bool> stop;

        public FrameWatch(Microsoft.Xna.Framework.Game game, Func<bool> stop) : base(game)
        {
            this.stop = stop;
        }

        public override void Update(Microsoft.Xna.Framework.GameTime gameTime)
        {
            if (stop()) Game.Exit();
        }
    }

    /// <summary>
    /// The game's start picks its input controller through BehaviorLoader. No plug-in's device
    /// SDK can be probed here, so every mode falls back to the mouse and keyboard controller.
    /// </summary>
    public class StartTests
    {
        [Theory]
        [InlineData(Alignment2.Top)]
        [InlineData(Alignment2.Bottom)]
        [InlineData(Alignment2.Start)]
        [InlineData(Alignment2.End)]
        public void Behavior_WithNoPlugInToProbe_FallsBackToTheMouseController(Alignment2 mode)
        {
            Assert.IsType<DefaultComponent>(BehaviorLoader.CreateBehavior(mode));
        }
    }
}
