// Stand-in part of the Kinect SDK v2 sensor: reads a recorded body file (the plain text format of the
// v1 stand-in's skeleton file, with the 25 v2 joint names; see the README) into the frames the sensor
// plays back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Microsoft.Kinect
{
    /// <summary>One tracked body of a recorded frame: its id and its 25 joints.</summary>
    internal sealed class RecordedBody
    {
        public const int JointCount = 25;

        public RecordedBody(ulong trackingId, Joint[] joints)
        {
            TrackingId = trackingId;
            Joints = joints;
        }

        public ulong TrackingId { get; }

        public Joint[] Joints { get; }
    }

    internal static class BodyRecording
    {
        // Joints of a player standing with the arms hanging, relative to the player's position (SpineMid).
        private static readonly float[,] RestPose =
        {
            { 0f, -0.30f, 0f },         // SpineBase
            { 0f, 0f, 0f },             // SpineMid
            { 0f, 0.32f, 0f },          // Neck
            { 0f, 0.45f, 0f },          // Head
            { -0.18f, 0.20f, 0f },      // ShoulderLeft
            { -0.22f, -0.05f, 0f },     // ElbowLeft
            { -0.24f, -0.28f, 0f },     // WristLeft
            { -0.25f, -0.35f, 0f },     // HandLeft
            { 0.18f, 0.20f, 0f },       // ShoulderRight
            { 0.22f, -0.05f, 0f },      // ElbowRight
            { 0.24f, -0.28f, 0f },      // WristRight
            { 0.25f, -0.35f, 0f },      // HandRight
            { -0.08f, -0.32f, 0f },     // HipLeft
            { -0.10f, -0.72f, 0f },     // KneeLeft
            { -0.10f, -1.12f, 0f },     // AnkleLeft
            { -0.10f, -1.17f, -0.08f }, // FootLeft
            { 0.08f, -0.32f, 0f },      // HipRight
            { 0.10f, -0.72f, 0f },      // KneeRight
            { 0.10f, -1.12f, 0f },      // AnkleRight
            { 0.10f, -1.17f, -0.08f },  // FootRight
            { 0f, 0.25f, 0f },          // SpineShoulder
            { -0.25f, -0.43f, 0f },     // HandTipLeft
            { -0.22f, -0.37f, 0f },     // ThumbLeft
            { 0.25f, -0.43f, 0f },      // HandTipRight
            { 0.22f, -0.37f, 0f }       // ThumbRight
        };

        /// <summary>
        /// One entry per played frame, each with the six body slots (null: no body). Throws IOException
        /// (InvalidDataException for a malformed line).
        /// </summary>
        public static List<RecordedBody[]> Read(string path)
        {
            var frames = new List<RecordedBody[]>();
            var slots = new Player[KinectSensor.BodyCount];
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
                        player = Array.Find(slots, p => p != null && p.Id == id);
                        if (player == null)
                        {
                            player = new Player(id);
                            slots[Array.IndexOf(slots, null)] = player;
                        }
                        player.Position = Point(word, 2);
                    }
                    else if (word[0] == "leave")
                    {
                        ulong id = ulong.Parse(word[1], CultureInfo.InvariantCulture);
                        slots[Array.FindIndex(slots, p => p != null && p.Id == id)] = null;
                    }
                    else
                    {
                        int joint = (int)Enum.Parse<JointType>(word[0]);
                        player.Offsets[joint] = Point(word, 1);
                        player.States[joint] = word.Length > 4 ? Enum.Parse<TrackingState>(word[4], true) : TrackingState.Tracked;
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

        private static CameraSpacePoint Point(string[] word, int first)
        {
            return new CameraSpacePoint
            {
                X = float.Parse(word[first], CultureInfo.InvariantCulture),
                Y = float.Parse(word[first + 1], CultureInfo.InvariantCulture),
                Z = float.Parse(word[first + 2], CultureInfo.InvariantCulture)
            };
        }

        private static void AddFrames(List<RecordedBody[]> frames, Player[] slots, int repeat)
        {
            if (repeat == 0)
            {
                return;
            }
            var frame = new RecordedBody[KinectSensor.BodyCount];
            for (int i = 0; i < KinectSensor.BodyCount; i++)
            {
                frame[i] = slots[i] == null ? null : slots[i].ToBody();
            }
            for (int i = 0; i < repeat; i++)
            {
                frames.Add(frame);
            }
        }

        private class Player
        {
            public readonly ulong Id;
            public readonly CameraSpacePoint[] Offsets = new CameraSpacePoint[RecordedBody.JointCount];
            public readonly TrackingState[] States = new TrackingState[RecordedBody.JointCount];
            public CameraSpacePoint Position;

            public Player(ulong id)
            {
                Id = id;
                for (int i = 0; i < RecordedBody.JointCount; i++)
                {
                    Offsets[i] = new CameraSpacePoint { X = RestPose[i, 0], Y = RestPose[i, 1], Z = RestPose[i, 2] };
                    States[i] = TrackingState.Tracked;
                }
            }

            public RecordedBody ToBody()
            {
                var joints = new Joint[RecordedBody.JointCount];
                for (int i = 0; i < RecordedBody.JointCount; i++)
                {
                    CameraSpacePoint offset = Offsets[i];
                    joints[i] = new Joint
                    {
                        JointType = (JointType)i,
                        Position = new CameraSpacePoint { X = Position.X + offset.X, Y = Position.Y + offset.Y, Z = Position.Z + offset.Z },
                        TrackingState = States[i]
                    };
                }
                return new RecordedBody(Id, joints);
            }
        }
    }
}
