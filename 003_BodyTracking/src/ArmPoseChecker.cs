/*
 * Checks whether a tracked body holds one fixed arm pose by testing four joint-to-joint angles,
 * each against its own center and tolerance, and reports a match only when every one of them
 * passes.
 */
using Microsoft.Kinect;

namespace BodyTracking
{
    class ArmPoseChecker : Core.IUpdatable
    {
        public const int LeftRow = 0;

        public const int RightRow = 1;

        public const int FirstColumn = 0;

        public const int SecondColumn = 1;

        /// <summary>
        /// Rows are arms (left, then right) and columns pair the shoulder with the hand, then with
        /// the elbow; the constants above name these indices.
        /// </summary>
        private JointAngleRange[,] angleRanges;

        public ArmPoseChecker()
        {
            // Left-arm segments must sit near 180 degrees and right-arm segments near 0 degrees,
            // each within 10 degrees either way.
            this.angleRanges = new JointAngleRange[2, 2];
            this.angleRanges[0, 0] = new JointAngleRange(JointType.ShoulderLeft, JointType.HandLeft, 180.0, 10.0);
            this.angleRanges[0, 1] = new JointAngleRange(JointType.ShoulderLeft, JointType.ElbowLeft, 180.0, 10.0);
            this.angleRanges[1, 0] = new JointAngleRange(JointType.ShoulderRight, JointType.HandRight, 0.0, 10.0);
            this.angleRanges[1, 1] = new JointAngleRange(JointType.ShoulderRight, JointType.ElbowRight, 0.0, 10.0);
        }

        public void Initialize()
        {
        }

        public bool Update(Core.IPositioned frame, Microsoft.Xna.Framework.GameTime gameTime)
        {
            // A null body is not checked here, but IsWithinRange returns false for it, so Update
            // fails on the first cell.
            Body body = TrackedBody.ToSensorBody(frame);
            JointAngleRange[,] array = this.angleRanges;
            int upperBound = array.GetUpperBound(0);
            int upperBound2 = array.GetUpperBound(1);
            for (int i = array.GetLowerBound(0); i <= upperBound; i++)
            {
                for (int j = array.GetLowerBound(1); j <= upperBound2; j++)
                {
                    if (!array[i, j].IsWithinRange(body))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
