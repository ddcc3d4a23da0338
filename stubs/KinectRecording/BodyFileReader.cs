// Shared part of the Kinect SDK stand-ins (compiled into stubs/KinectV1 and stubs/KinectV2): reads a
// recorded body file (plain text, format in the README) into the frames a stand-in sensor plays back,
// naming joints and tracking states by the SDK's own enums.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Microsoft.Kinect
{
    /// <summary>One tracked player of a recorded frame: id, position, and each joint's point and state.</summary>
    internal sealed class RecordedPlayer
    {
        public ulong Id;
        public float[] Position;
        public float[][] Joints;
        public int[] States;
    }

    internal static class BodyFileReader
    {
        public const int Slots = 6;

        /// <summary>
        /// One entry per played frame, each with the six player slots (null: nobody), joints in camera
        /// space. A new player starts in restPose (joint offsets from its position). Throws IOException
        /// (InvalidDataException for a malformed line).
        /// </summary>
        public static List<RecordedPlayer[]> Read<TJoint, TState>(string path, float[,] restPose)
            where TJoint : struct, Enum where TState : struct, Enum
        {
            var frames = new List<RecordedPlayer[]>();
            var slots = new Player[Slots];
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
                        ulong id = ulong.Parse(word[1], CultureInfo.InvariantCulture);
                        player = Find(slots, id);
                        if (player == null)
                        {
                            player = new Player(id, restPose, Convert.ToInt32(Enum.Parse<TState>("Tracked")));
                            slots[Array.IndexOf(slots, null)] = player;
                        }
                        player.Position = Point(word, 2);
                    }
                    else if (word[0] == "leave")
                    {
                        ulong id = ulong.Parse(word[1], CultureInfo.InvariantCulture);
                        slots[Array.IndexOf(slots, Find(slots, id))] = null;
                    }
                    else
                    {
                        int joint = Convert.ToInt32(Enum.Parse<TJoint>(word[0]));
                        player.Offsets[joint] = Point(word, 1);
                        player.States[joint] = word.Length > 4 ? Convert.ToInt32(Enum.Parse<TState>(word[4], true)) : player.Tracked;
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

        private static Player Find(Player[] slots, ulong id)
        {
            return Array.Find(slots, p => p != null && p.Id == id);
        }

        private static float[] Point(string[] word, int first)
        {
            return new[]
            {
                float.Parse(word[first], CultureInfo.InvariantCulture),
                float.Parse(word[first + 1], CultureInfo.InvariantCulture),
                float.Parse(word[first + 2], CultureInfo.InvariantCulture)
            };
        }

        private static void AddFrames(List<RecordedPlayer[]> frames, Player[] slots, int repeat)
        {
            if (repeat == 0)
            {
                return;
            }
            RecordedPlayer[] frame = Array.ConvertAll(slots, p => p == null ? null : p.Record());
            for (int i = 0; i < repeat; i++)
            {
                frames.Add(frame);
            }
        }

        private class Player
        {
            public readonly ulong Id;
            public readonly int Tracked;
            public readonly float[][] Offsets;
            public readonly int[] States;
            public float[] Position;

            public Player(ulong id, float[,] restPose, int tracked)
            {
                Id = id;
                Tracked = tracked;
                Offsets = new float[restPose.GetLength(0)][];
                States = new int[Offsets.Length];
                for (int i = 0; i < Offsets.Length; i++)
                {
                    Offsets[i] = new[] { restPose[i, 0], restPose[i, 1], restPose[i, 2] };
                    States[i] = tracked;
                }
            }

            public RecordedPlayer Record()
            {
                var joints = new float[Offsets.Length][];
                for (int i = 0; i < joints.Length; i++)
                {
                    joints[i] = new[] { Position[0] + Offsets[i][0], Position[1] + Offsets[i][1], Position[2] + Offsets[i][2] };
                }
                return new RecordedPlayer { Id = Id, Position = Position, Joints = joints, States = (int[])States.Clone() };
            }
        }
    }
}
