// Stand-in part of the Kinect SDK v1 sensor: turns a recorded skeleton file (read by the shared
// stubs/KinectRecording reader, format in the README) into the frames the sensor plays back.
using System;
using System.Collections.Generic;

namespace Microsoft.Kinect
{
    internal static class SkeletonRecording
    {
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
            return BodyFileReader.Read<JointType, JointTrackingState>(path, RestPose).ConvertAll(frame => Array.ConvertAll(frame, ToSkeleton));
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

        private static Skeleton ToSkeleton(RecordedPlayer player)
        {
            var skeleton = new Skeleton();
            if (player != null)
            {
                skeleton.Position = Point(player.Position);
                skeleton.TrackingId = (int)player.Id;
                skeleton.TrackingState = SkeletonTrackingState.Tracked;
                for (int i = 0; i < 20; i++)
                {
                    skeleton.Joints[(JointType)i] = new Joint
                    {
                        JointType = (JointType)i,
                        Position = Point(player.Joints[i]),
                        TrackingState = (JointTrackingState)player.States[i]
                    };
                }
            }
            return skeleton;
        }

        private static SkeletonPoint Point(float[] xyz)
        {
            return new SkeletonPoint { X = xyz[0], Y = xyz[1], Z = xyz[2] };
        }
    }
}
