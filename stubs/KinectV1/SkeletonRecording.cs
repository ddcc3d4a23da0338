// Stand-in part of the Kinect SDK v1 sensor: reads a recorded skeleton file (format in the README) into
// the frames the sensor plays back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Microsoft.Kinect
{
    internal static class SkeletonRecording
    {
        private const int SkeletonSlots = 6;

        // Joints of a player standing with the arms hanging, relative to the player's position (spine).
        private static readonly float[,] RestPose =
        {
            { 0f, -0.10f, 0f },      // HipCenter
            { 0f, 0f, 0f },          // Spine
            { 0f, 0.35f, 0f },       // ShoulderCenter
            { 0f, 0.55f, 0f },       // Head
            { -0.18f, 0.30f, 0f },   // ShoulderLeft
            { -0.22f, 0.05f, 0f },   // ElbowLeft
            { -0.24f, -0.18f, 0f },  // WristLeft
            { -0.25f, -0.25f, 0f },  // HandLeft
            { 0.18f, 0.30f, 0f },    // ShoulderRight
            { 0.22f, 0.05f, 0f },    // ElbowRight
            { 0.24f, -0.18f, 0f },   // WristRight
            { 0.25f, -0.25f, 0f },   // HandRight
            { -0.09f, -0.15f, 0f },  // HipLeft
            { -0.10f, -0.55f, 0f },  // KneeLeft
            { -0.10f, -0.95f, 0f },  // AnkleLeft
            { -0.10f, -1.00f, -0.08f }, // FootLeft
            { 0.09f, -0.15f, 0f },   // HipRight
            { 0.10f, -0.55f, 0f },   // KneeRight
            { 0.10f, -0.95f, 0f },   // AnkleRight
            { 0.10f, -1.00f, -0.08f } // FootRight
        };

        /// <summary>
        /// One entry per played frame, each with all six skeleton slots filled. Throws IOException
        /// (InvalidDataException for a malformed line).
        /// </summary>
        public static List<Skeleton[]> Read(string path)
        {
            var frames = new List<Skeleton[]>();
            var slots = new Player[SkeletonSlots];
            Player player = null;
            int repeat = 0;
            int number = 0;
            foreach (string raw in File.ReadAllLines(path))
            {
                number++;
                string[] word = raw.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (word.Length == 0 || word[0].StartsWith("#"))
                {
                    continue;
                }
                try
                {
                    if (word[0] == "frame")
                    {
                        AddFrames(frames, slots, repeat);
                        repeat = word.Length > 1 ? int.Parse(word[1], CultureInfo.InvariantCulture) : 1;
                    }
                    else if (word[0] == "player")
                    {
                        int id = int.Parse(word[1], CultureInfo.InvariantCulture);
                        player = Find(slots, id);
                        if (player == null)
                        {
                            player = new Player(id);
                            slots[Array.IndexOf(slots, null)] = player;
                        }
                        player.Position = Point(word, 2);
                    }
                    else if (word[0] == "leave")
                    {
                        int id = int.Parse(word[1], CultureInfo.InvariantCulture);
                        slots[Array.IndexOf(slots, Find(slots, id))] = null;
                    }
                    else
                    {
                        int joint = (int)Enum.Parse<JointType>(word[0]);
                        player.Offsets[joint] = Point(word, 1);
                        player.States[joint] = word.Length > 4 ? Enum.Parse<JointTrackingState>(word[4], true) : JointTrackingState.Tracked;
                    }
                }
                catch (Exception e) when (!(e is IOException))
                {
                    throw new InvalidDataException(path + ":" + number + ": " + raw.Trim(), e);
                }
            }
            AddFrames(frames, slots, repeat);
            return frames;
        }

        public static Skeleton Copy(Skeleton source)
        {
            var copy = new Skeleton { Position = source.Position, TrackingId = source.TrackingId, TrackingState = source.TrackingState };
            for (int i = 0; i < 20; i++)
            {
                copy.Joints[(JointType)i] = source.Joints[(JointType)i];
            }
            return copy;
        }

        private static Player Find(Player[] slots, int id)
        {
            return Array.Find(slots, p => p != null && p.Id == id);
        }

        private static SkeletonPoint Point(string[] word, int first)
        {
            return new SkeletonPoint
            {
                X = float.Parse(word[first], CultureInfo.InvariantCulture),
                Y = float.Parse(word[first + 1], CultureInfo.InvariantCulture),
                Z = float.Parse(word[first + 2], CultureInfo.InvariantCulture)
            };
        }

        private static void AddFrames(List<Skeleton[]> frames, Player[] slots, int repeat)
        {
            if (repeat == 0)
            {
                return;
            }
            var frame = new Skeleton[SkeletonSlots];
            for (int i = 0; i < SkeletonSlots; i++)
            {
                frame[i] = slots[i] == null ? new Skeleton() : slots[i].ToSkeleton();
            }
            for (int i = 0; i < repeat; i++)
            {
                frames.Add(frame);
            }
        }

        private class Player
        {
            public readonly int Id;
            public readonly SkeletonPoint[] Offsets = new SkeletonPoint[20];
            public readonly JointTrackingState[] States = new JointTrackingState[20];
            public SkeletonPoint Position;

            public Player(int id)
            {
                Id = id;
                for (int i = 0; i < 20; i++)
                {
                    Offsets[i] = new SkeletonPoint { X = RestPose[i, 0], Y = RestPose[i, 1], Z = RestPose[i, 2] };
                    States[i] = JointTrackingState.Tracked;
                }
            }

            public Skeleton ToSkeleton()
            {
                var skeleton = new Skeleton { Position = Position, TrackingId = Id, TrackingState = SkeletonTrackingState.Tracked };
                for (int i = 0; i < 20; i++)
                {
                    SkeletonPoint offset = Offsets[i];
                    skeleton.Joints[(JointType)i] = new Joint
                    {
                        JointType = (JointType)i,
                        Position = new SkeletonPoint { X = Position.X + offset.X, Y = Position.Y + offset.Y, Z = Position.Z + offset.Z },
                        TrackingState = States[i]
                    };
                }
                return skeleton;
            }
        }
    }
}
