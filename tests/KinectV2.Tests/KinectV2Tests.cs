using System;
using System.IO;
using System.Reflection;
using Audio;
using Core;
using Core2;
using Exercises;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Xunit;
using Assert = Xunit.Assert;

namespace Game.Tests
{
    /// <summary>
    /// The Kinect v2 plug-in as the game creates it (BehaviorLoader.CreateSecondary loads the file
    /// beside Game.dll), fed by the stand-in sensor from a recorded body file: only where it works
    /// otherwise than the v1 plug-in.
    /// </summary>
    public class KinectV2Tests : IDisposable
    {
        private const string V2Setting = "KINECT_V2_RECORDING";
        private const string V1Setting = "KINECT_V1_RECORDING";
        /// <summary>
        /// One tick is a 60 Hz frame; 60 ticks make one second.
        /// </summary>
        private static readonly GameTime Frame = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1 / 60.0));
        /// <summary>
        /// xUnit makes a new instance per test, so each test has its own file; Dispose deletes it
        /// and clears both variables, so no setting outlasts the test.
        /// </summary>
        private readonly string recording = Path.GetTempFileName();

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(V2Setting, null);
            Environment.SetEnvironmentVariable(V1Setting, null);
            File.Delete(recording);
        }

        [Fact]
        public void Secondary_KeepsTheTwoNearestBodiesInRange_LeftToRight()
        {
            // Ids are 64-bit in v2; the plug-in narrows them to int.
            var kinect = StartSecondary(
                "frame",
                "player 4294967303 0.4 0 2.0",  // nearest, on the right
                "player 8 -0.5 0.1 2.5",
                "player 9 0 0 4.5");            // beyond 4 m
            kinect.Tick(Frame);

            Assert.True(kinect.IsComplete());
            Assert.Equal(2, kinect.Level());
            // Body 9 is beyond 4 m; of the other two, the left one (x -0.5) comes first.
            Assert.Equal(8, kinect.Hint().Index());
            Assert.Equal(new Vector3(-0.5f, 0.1f, 2.5f), kinect.Hint().Location());
            // 4294967303 is 2^32 + 7; the asserted 7 is its low 32 bits.
            Assert.Equal(7, kinect.Target().Index());
        }

        [Fact]
        public void Secondary_StatusFollowsTheSensor()
        {
            // No setting, so no sensor: not complete and no bodies.
            var none = Start(Create("CreateSecondary"));
            none.Tick(Frame);
            Assert.False(none.IsComplete());
            Assert.Equal(0, none.Level());
            none.Dispose();

            var kinect = StartSecondary("frame", "player 1 0 0 2");
            kinect.Tick(Frame);
            Assert.True(kinect.IsComplete());
            Assert.NotEqual(none.Title(), kinect.Title());
            File.Delete(recording);
            kinect.Tick(Frame);
            Assert.False(kinect.IsComplete());
            Assert.Equal(none.Title(), kinect.Title());
        }

        [Fact]
        public void Secondary_ArmAnglesTurnAroundTheSpineShoulder()
        {
            // Left hand straight out to the left at shoulder height, right hand straight up.
            var kinect = StartSecondary("frame", "player 1 0 0 2", "HandLeft -0.6 0.25 0", "HandRight 0 0.8 0");
            kinect.Tick(Frame);
            float anchor = 0, follower = 0;
            kinect.Bounds().Adjust(ref anchor, ref follower);
            // π for the arm out to the left and π/2 for the arm straight up, in radians.
            Assert.Equal(Math.PI, anchor, 3);
            Assert.Equal(Math.PI / 2, follower, 3);
        }

        [Theory]
        [InlineData(V2Setting, 1)]
        [InlineData(V1Setting, 0)]
        public void Combined_KeepsThePlugInWhoseSensorStarts(string setting, int winner)
        {
            File.WriteAllLines(recording, new[] { "frame", "player 7 0 0 2" });
            // Only the setting's plug-in gets a sensor; the combined controller is ticked for up
            // to 60 frames, one second, until it reports complete.
            Environment.SetEnvironmentVariable(setting, recording);
            var plugIns = new[] { Create("CreatePrimary"), Create("CreateSecondary") };
            var combined = Start(new TransitionComponent(plugIns[0], plugIns[1]));
            for (int tick = 0; tick < 60 && !combined.IsComplete(); tick++)
            {
                combined.Tick(Frame);
            }

            Assert.True(combined.IsComplete());
            // The combined controller takes the Title of the plug-in whose sensor started.
            Assert.Equal(plugIns[winner].Title(), combined.Title());
            Assert.Equal(7, combined.Hint().Index());
        }

        private ILevelController StartSecondary(params string[] lines)
        {
            File.WriteAllLines(recording, lines);
            Environment.SetEnvironmentVariable(V2Setting, recording);
            return Start(Create("CreateSecondary"));
        }

        private static ILevelController Create(string name)
        {
            var create = typeof(BehaviorLoader).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static);
            return (ILevelController)create.Invoke(null, null);
        }

        private static ILevelController Start(ILevelController controller)
        {
            Assert.NotNull(controller);
            controller.Initialize2(new Host());
            return controller;
        }

        /// <summary>A host with no services: the plug-ins only look up the sprite batch when attached.</summary>
        private class Host : IScreenHost
        {
            public ContentManager Content() => null;
            public void AddScreen(IScreen screen) { }
            public void RemoveScreen(IScreen screen) { }
            public T GetService<T>() => default(T);
            public object GetService(Type serviceType) => null;
            public void Dispose() { }
        }
    }
}
