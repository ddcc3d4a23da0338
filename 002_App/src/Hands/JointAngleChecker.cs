/*
 * Detects both arms held out level to the sides by requiring four JointAngleRange checks to pass
 * at once: shoulder-to-hand and shoulder-to-elbow on each side. It keeps no state between updates,
 * so Initialize has nothing to reset.
 */
using App.Cursors;
using Core;
using Microsoft.Kinect;
using Microsoft.Xna.Framework;

namespace App.Hands
{
    /// <summary>
    /// 双臂水平伸展检测
    /// </summary>
    internal class JointAngleChecker : IUpdatable
    {
        public const int FirstRow = 0;
        public const int SecondRow = 1;
        public const int FirstColumn = 0;
        public const int SecondColumn = 1;

        private JointAngleRange[,] ranges;

        public JointAngleChecker()
        {
            ranges = new JointAngleRange[2, 2];
            // Left-side lines must point near 180 degrees (170..190). Right-side lines must point
            // near 0, which wraps to 350..10.
            ranges[FirstRow, FirstColumn] = new JointAngleRange(JointType.ShoulderLeft, JointType.HandLeft, 180d, 10d);
            ranges[FirstRow, SecondColumn] = new JointAngleRange(JointType.ShoulderLeft, JointType.ElbowLeft, 180d, 10d);
            ranges[SecondRow, FirstColumn] = new JointAngleRange(JointType.ShoulderRight, JointType.HandRight, 0d, 10d);
            ranges[SecondRow, SecondColumn] = new JointAngleRange(JointType.ShoulderRight, JointType.ElbowRight, 0d, 10d);
        }

        public void Initialize()
        {
        }

        public bool Update(IPositioned input, GameTime gameTime)
        {
            Skeleton skeleton = TrackedSkeleton.ToRawSkeleton(input);

            // foreach visits all four cells of the 2D array. The first failure, including one
            // caused by a null skeleton, ends the check.
            foreach (JointAngleRange range in ranges)
            {
                if (!range.IsInRange(skeleton))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
