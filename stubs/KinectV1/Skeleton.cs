// Stand-in for the Kinect SDK v1 skeleton types (Microsoft.Kinect): a body of 20 joints in camera
// space (metres; +X to the player's right, +Y up, +Z away from the sensor).
namespace Microsoft.Kinect
{
    public enum JointType
    {
        HipCenter,
        Spine,
        ShoulderCenter,
        Head,
        ShoulderLeft,
        ElbowLeft,
        WristLeft,
        HandLeft,
        ShoulderRight,
        ElbowRight,
        WristRight,
        HandRight,
        HipLeft,
        KneeLeft,
        AnkleLeft,
        FootLeft,
        HipRight,
        KneeRight,
        AnkleRight,
        FootRight
    }

    public enum JointTrackingState
    {
        NotTracked,
        Inferred,
        Tracked
    }

    public enum SkeletonTrackingState
    {
        NotTracked,
        PositionOnly,
        Tracked
    }

    public struct SkeletonPoint
    {
        public float X { get; set; }

        public float Y { get; set; }

        public float Z { get; set; }
    }

    public struct Joint
    {
        public JointType JointType { get; internal set; }

        public SkeletonPoint Position { get; internal set; }

        public JointTrackingState TrackingState { get; internal set; }
    }

    public class JointCollection
    {
        private readonly Joint[] joints = new Joint[20];

        internal JointCollection()
        {
            for (int i = 0; i < joints.Length; i++)
            {
                joints[i].JointType = (JointType)i;
            }
        }

        public Joint this[JointType type]
        {
            get { return joints[(int)type]; }
            internal set { joints[(int)type] = value; }
        }
    }

    public class Skeleton
    {
        public Skeleton()
        {
            Joints = new JointCollection();
        }

        public JointCollection Joints { get; }

        public SkeletonPoint Position { get; set; }

        public int TrackingId { get; set; }

        public SkeletonTrackingState TrackingState { get; set; }
    }

    /// <summary>
    /// The SDK's smoothing filter settings; a recording is played back as recorded.
    /// </summary>
    public struct TransformSmoothParameters
    {
        public float Correction { get; set; }

        public float JitterRadius { get; set; }

        public float MaxDeviationRadius { get; set; }

        public float Prediction { get; set; }

        public float Smoothing { get; set; }
    }
}
