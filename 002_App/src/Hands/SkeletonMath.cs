using Microsoft.Kinect;

namespace App.Hands
{
    /// <summary>
    /// Geometry helpers for Kinect skeleton points, measured in the sensor's camera space.
    /// </summary>
    internal static class SkeletonMath
    {
        /// <summary>
        /// Straight-line 3D distance. For example, (0,0,0) to (0.3,0.4,0) gives 0.5.
        /// </summary>
        public static float Distance(SkeletonPoint a, SkeletonPoint b)
        {
            return (float)System.Math.Sqrt(
                (float)((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y) + (a.Z - b.Z) * (a.Z - b.Z)));
        }

        /// <summary>
        /// Extension shortcut that takes the two joints from the same skeleton. It does not check
        /// their tracking state.
        /// </summary>
        public static float JointDistance(this Skeleton skeleton, JointType typeA, JointType typeB)
        {
            return Distance(skeleton.Joints[typeA].Position, skeleton.Joints[typeB].Position);
        }
    }
}
