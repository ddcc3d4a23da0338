/*
 * Euclidean distance helpers for camera-space points and for the joints of a body.
 */
using Microsoft.Kinect;
using System;

namespace BodyTracking
{
    static class GeometryHelpers
    {
        public static float Distance3D(CameraSpacePoint a, CameraSpacePoint b)
        {
            float num = a.X - b.X;
            float yDelta = a.Y - b.Y;
            float zDelta = a.Z - b.Z;
            return (float)Math.Sqrt((double)(num * num + yDelta * yDelta + zDelta * zDelta));
        }

        /// <summary>
        /// Extension form, so callers can write body.JointDistance(a, b) for the distance between
        /// two joints of the same body.
        /// </summary>
        public static float JointDistance(this Body body, JointType first, JointType second)
        {
            return GeometryHelpers.Distance3D(body.Joints[first].Position, body.Joints[second].Position);
        }
    }
}
