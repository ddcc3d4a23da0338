using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using Audio;
using Core;
using Core2;
using Exercises;
using Game;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Xunit;
using Assert = Xunit.Assert;

// The sensor's recording is a process-wide setting.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace KinectV1.Tests
{
    /// <summary>
    /// The Kinect v1 plug-in as the game creates it (BehaviorLoader.CreatePrimary loads the file beside
    /// the game), its stand-in sensor playing a recorded file: one frame per tick of 50 ms.
    /// </summary>
    public class PlugInTests
    {
        private const string RecordingSetting = "KINECT_V1_RECORDING";
        /// <summary>
        /// 50 ms per tick, so tick counts convert to time: 20 ticks are one second.
        /// </summary>
        private static readonly GameTime Frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(50));

        [Fact]
        public void Swipe_RightHandToTheLeftMatchesLeft_LeftHandToTheRightIsAnotherDirection()
        {
            var game = Load("swipe.txt");
            IContentSlot swipe = game.Effects();
            Play(game, 5, () => swipe.SetState(Layout.Wide));
            Assert.True(swipe.IsLoaded());
            Assert.True(swipe.IsReady());
            Assert.Equal(Layout.Wide, swipe.Content());

            // After Release the next four frames hold the left hand moving to the right: it is
            // detected but does not match the Wide asked for, and reports Stacked.
            swipe.Release();
            Play(game, 4, () => swipe.SetState(Layout.Wide));
            Assert.True(swipe.IsLoaded());
            Assert.False(swipe.IsReady());
            Assert.Equal(Layout.Stacked, swipe.Content());
        }

        [Fact]
        public void Posture_JumpThenSquatAfterStandingStill()
        {
            var game = Load("posture.txt");
            IGameScreen posture = game.Output();
            var rises = new List<int>();
            var drops = new List<int>();
            for (int tick = 1; tick <= 52; tick++)
            {
                Play(game, 1, () => posture.Run(game.Hint(), Frame));
                if (posture.IsPaused()) rises.Add(tick);
                if (posture.IsActive()) drops.Add(tick);
            }
            // Each posture fires on one tick only: the jump at tick 31, after standing still, and
            // the squat at the last tick, 52.
            Assert.Equal(new[] { 31 }, rises);
            Assert.Equal(new[] { 52 }, drops);
        }

        [Fact]
        public void ArmAngles_FromTheShoulders()
        {
            var game = Load("arms.txt");
            Play(game, 1);
            float left = 0, right = 0;
            // Adjust writes both angles through its ref arguments, in radians; they are compared
            // to 3 decimals.
            game.Bounds().Adjust(ref left, ref right);
            Assert.Equal(Math.PI, left, 3);
            Assert.Equal(Math.PI / 2, right, 3);
        }

        [Fact]
        public void PoseHold_ArmOutFor3_5sCompletes_ProgressFromTheFirstSecond()
        {
            var game = Load("hold.txt");
            var hold = game.Result();
            var progress = new List<float>();
            hold.AddClicked((s, e) => progress.Add(e.Percent));
            bool done = false;
            // 69 frames are 3.45 s, just short of the 3.5 s hold. The asserted progress fits a
            // share of the 2.5 s after the first second: 0.05 / 2.5 = 0.02 first, 2.45 / 2.5 =
            // 0.98 here. The |= keeps a completion seen on any earlier frame.
            Play(game, 69, () => done |= hold.Update(game.Hint(), Frame));
            Assert.False(done);
            Assert.Equal(0.02f, progress[0], 3);
            Assert.InRange(progress[^1], 0.97f, 0.99f);
            // The 70th frame reaches 3.5 s, and 2.5 / 2.5 = 1.
            Play(game, 1, () => done = hold.Update(game.Hint(), Frame));
            Assert.True(done);
            Assert.Equal(1f, progress[^1], 3);
        }

        [Fact]
        public void Clap_OncePerHandsTogether()
        {
            // Two over 50 frames: one detection each time the hands meet, not one per frame they
            // stay together.
            Assert.Equal(2, CountTrue(Load("clap.txt"), g => g.Timer(), 50));
        }

        [Fact]
        public void ArmRaise_OncePerHandAboveTheHead()
        {
            Assert.Equal(2, CountTrue(Load("raise.txt"), g => g.Sounds(), 16));
        }

        [Fact]
        public void ArmRaise_NobodyInViewAtFirst_NoGestureUntilThePlayerRaisesAHand()
        {
            // Only one: the frames with nobody in view give no gesture.
            Assert.Equal(1, CountTrue(Load("enter.txt"), g => g.Sounds(), 11));
        }

        [Fact]
        public void TPose_OnlyWithBothArmsOut()
        {
            var game = Load("tpose.txt");
            IUpdatable pose = game.Animations();
            Play(game, 1);
            Assert.False(pose.Update(game.Hint(), Frame));
            Play(game, 1);
            Assert.True(pose.Update(game.Hint(), Frame));
        }

        [Fact]
        public void Hands_EachPlayersForwardHandLeadsThatPlayersCursor_LeftPlayerFirst()
        {
            var game = Load("players.txt");
            var hands = new Vector2[2];
            var alphas = new float[2];
            Play(game, 30, () =>
            {
                for (int i = 0; i < 2; i++)
                {
                    game.Scoring().ComputeScale(i, game.Tiles()[i], ref hands[i], ref alphas[i]);
                }
            });
            Assert.Equal(2, game.Level());
            Assert.Equal(-0.5f, game.Tiles()[0].Location().X, 3);
            // Left hand of the left player: 0.2 m right of its box's left edge, 0.215 m below its top.
            Assert.InRange(Vector2.Distance(new Vector2(640, 673), hands[0]), 0, 2);
            // Right hand of the right player: the box 0.35 m further right, so the same point.
            Assert.InRange(Vector2.Distance(new Vector2(640, 673), hands[1]), 0, 2);
            Assert.Equal(1f, alphas[0]);
        }

        [Fact]
        public void Cursor_HandMovesTheCursorOntoATile_HoldingOnItSelectsIt()
        {
            var game = Load("cursor.txt");
            // Spans x 1060 to 1180 and y 140 to 260; the cursor is expected to end near (1120,
            // 203), inside it.
            var tile = new Tile(new Rectangle(1060, 140, 120, 120));
            IGameBoard board = game.Board();
            board.Initialize2(new Host());
            board.AddTiles(tile);
            int selectedAt = 0;
            // Stops at the first selection; 95 ticks cap the wait at 4.75 s.
            for (int tick = 1; tick <= 95 && selectedAt == 0; tick++)
            {
                Play(game, 1, () => board.Tick(Frame));
                if (tile.Selected) selectedAt = tick;
            }
            Assert.InRange(Vector2.Distance(new Vector2(1120, 203), board.Origin()), 0, 2);
            // 55 to 80 ticks, 2.75 to 4 s: selection takes a hold, not just reaching the tile.
            Assert.InRange(selectedAt, 55, 80);
        }

        [Fact]
        public void Status_FollowsTheSensor()
        {
            // A temporary copy, so moving it away does not touch the shared recording.
            string recording = Path.Combine(Path.GetTempPath(), "kinect-v1-" + Guid.NewGuid() + ".txt");
            File.Copy(Recording("arms.txt"), recording);
            try
            {
                var game = Load(null);
                Play(game, 1);
                string none = game.Title();
                Assert.False(game.IsComplete());

                // Set after the plug-in exists: the status follows the setting from the next tick.
                Environment.SetEnvironmentVariable(RecordingSetting, recording);
                Play(game, 1);
                Assert.True(game.IsComplete());
                Assert.NotEqual(none, game.Title());

                // Moving the file away stands for a sensor that disappears; moving it back, for
                // one that returns.
                File.Move(recording, recording + ".away");
                Play(game, 1);
                Assert.False(game.IsComplete());
                Assert.Equal(none, game.Title());
                File.Move(recording + ".away", recording);
                Play(game, 1);
                Assert.True(game.IsComplete());
            }
            finally
            {
                File.Delete(recording);
            }
        }

        [Fact]
        public void Snapshot_RoundEndWritesAJpeg()
        {
            // One second back, so a snapshot stamped at a coarse write-time resolution still
            // counts as new.
            DateTime start = DateTime.Now.AddSeconds(-1);
            var game = Load("arms.txt");
            game.Initialize2(new Host());
            Play(game, 1);
            game.AddLabel("round");
            Play(game, 1);
            // The file's name comes from hidden strings: the snapshot is the new file in the folder.
            string[] files = new string[0];
            byte[] jpeg = new byte[0];
            // Up to 100 waits of 50 ms, 5 s in all, for the plug-in to finish writing.
            for (int wait = 0; wait < 100 && jpeg.Length == 0; wait++)
            {
                Thread.Sleep(50);
                files = Array.FindAll(Directory.GetFiles(CoreHelpers.GetPersonalDirectory(), "*", SearchOption.AllDirectories), f => File.GetLastWriteTime(f) >= start);
                try
                {
                    jpeg = files.Length == 1 ? File.ReadAllBytes(files[0]) : jpeg;
                }
                catch (IOException)
                {
                    // Still being written by the plug-in.
                }
            }
            // Deleted so later runs do not find it; fails when anything else in the folder was
            // written since start.
            File.Delete(Assert.Single(files));
            // A JPEG file starts with the marker FF D8, followed by FF.
            Assert.Equal(new byte[] { 0xFF, 0xD8, 0xFF }, jpeg[..3]);
        }

        private static ILevelController Load(string recording)
        {
            Environment.SetEnvironmentVariable(RecordingSetting, recording == null ? null : Recording(recording));
            MethodInfo create = typeof(ILevelController).Assembly.GetType("Core.BehaviorLoader").GetMethod("CreatePrimary", BindingFlags.NonPublic | BindingFlags.Static);
            var game = (ILevelController)create.Invoke(null, null);
            Assert.NotNull(game);
            return game;
        }

        private static string Recording(string name)
        {
            return Path.Combine(AppContext.BaseDirectory, "Recordings", name);
        }

        /// <summary>
        /// Ticks the plug-in once per frame, calling the detector after each tick.
        /// </summary>
        private static void Play(ILevelController game, int frames, Action detector = null)
        {
            for (int i = 0; i < frames; i++)
            {
                game.Tick(Frame);
                // The detector runs after the tick, so it sees that frame's data.
                detector?.Invoke();
            }
        }

        private static int CountTrue(ILevelController game, Func<ILevelController, IUpdatable> create, int frames)
        {
            IUpdatable detector = create(game);
            int count = 0;
            Play(game, frames, () => count += detector.Update(game.Hint(), Frame) ? 1 : 0);
            return count;
        }

        private class Tile : IHitbox
        {
            private readonly Rectangle area;

            public Tile(Rectangle area)
            {
                this.area = area;
            }

            public bool Selected { get; private set; }

            public bool IsHit() => true;

            public bool IsMissed() => false;

            public bool Contains(float x, float y) => area.Contains(x, y);

            public void Reset() { }

            public void Activate() { }

            /// <summary>
            /// Deactivate is the only call that sets Selected, so it marks when the board selected
            /// the tile.
            /// </summary>
            public void Deactivate() => Selected = true;
        }

        /// <summary>
        /// The services the cursor and the tracker look up from the game.
        /// </summary>
        private class Host : IScreenHost
        {
            /// <summary>
            /// Looked up by exact type; any other service comes back null.
            /// </summary>
            private readonly Dictionary<Type, object> services = new Dictionary<Type, object>
            {
                // Its constructor reads colours from hidden strings; the cursor only asks whether it shows.
                { typeof(RandomBannerScreen), RuntimeHelpers.GetUninitializedObject(typeof(RandomBannerScreen)) },
                { typeof(MusicManager), new MusicManager() },
                { typeof(ScaledMouse), new ScaledMouse() },
            };

            public ContentManager Content() => null;

            public void AddScreen(IScreen screen) { }

            public void RemoveScreen(IScreen screen) { }

            public T GetService<T>() => (T)GetService(typeof(T));

            public object GetService(Type serviceType) => services.TryGetValue(serviceType, out object service) ? service : null;

            public void Dispose() { }
        }
    }
}
