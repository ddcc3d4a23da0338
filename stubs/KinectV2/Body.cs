// Stand-in for the Kinect SDK v2 body types (Microsoft.Kinect 2.0: Body, Joint, JointType,
// TrackingState, CameraSpacePoint, ColorSpacePoint), filled from a recorded body file.
using System.Collections.Generic;

namespace Microsoft.Kinect
{
    public enum JointType
    {
        SpineBase, SpineMid, Neck, Head, ShoulderLeft, ElbowLeft, WristLeft, HandLeft, ShoulderRight, ElbowRight,
        WristRight, HandRight, HipLeft, KneeLeft, AnkleLeft, FootLeft, HipRight, KneeRight, AnkleRight, FootRight,
        SpineShoulder, HandTipLeft, ThumbLeft, HandTipRight, ThumbRight
    }

    public enum TrackingState
    {
        NotTracked, Inferred, Tracked
    }

    /// <summary>A point in camera space, metres from the sensor: X right, Y up, Z away.</summary>
    public struct CameraSpacePoint
    {
        public float X;
        public float Y;
        public float Z;
    }

    /// <summary>A pixel position in the colour image.</summary>
    public struct ColorSpacePoint
    {
        public float X;
        public float Y;
    }

    public struct Joint
    {
        public JointType JointType;
        public CameraSpacePoint Position;
        public TrackingState TrackingState;
    }

    /// <summary>One body slot of a body frame; the frame refreshes it in place.</summary>
    public sealed class Body
    {
        private const int JointCount = 25;
        private readonly Dictionary<JointType, Joint> joints = new Dictionary<JointType, Joint>();

        internal Body()
        {
            Refresh(null);
        }

        public bool IsTracked { get; private set; }

        public ulong TrackingId { get; private set; }

        public IReadOnlyDictionary<JointType, Joint> Joints => joints;

        /// <summary>Takes the recorded body, or clears the slot to an untracked body when null.</summary>
        internal void Refresh(RecordedPlayer recorded)
        {
            IsTracked = recorded != null;
            TrackingId = recorded == null ? 0UL : recorded.Id;
            for (int i = 0; i < JointCount; i++)
            {
                joints[(JointType)i] = recorded == null
                    ? new Joint { JointType = (JointType)i, TrackingState = TrackingState.NotTracked }
                    : new Joint
                    {
                        JointType = (JointType)i,
                        Position = new CameraSpacePoint { X = recorded.Joints[i][0], Y = recorded.Joints[i][1], Z = recorded.Joints[i][2] },
                        TrackingState = (TrackingState)recorded.States[i]
                    };
            }
        }
    }
}
