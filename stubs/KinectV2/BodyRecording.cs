// Stand-in part of the Kinect SDK v2 sensor: reads a recorded body file (the v1 stand-in's format, with
// the 25 v2 joint names, through the shared stubs/KinectRecording reader; see the README) into the
// frames the sensor plays back.
using System.Collections.Generic;

namespace Microsoft.Kinect
{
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
        public static List<RecordedPlayer[]> Read(string path)
        {
            return BodyFileReader.Read<JointType, TrackingState>(path, RestPose);
        }
    }
}
