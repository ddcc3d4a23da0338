/*
 * Describes an allowed angle band for the segment between two joints and tests a body against it.
 * IsWithinRange derives the band from the center and tolerance, and wraps bands that cross the
 * 0/360 boundary.
 */
using Microsoft.Kinect;
using System;
using System.Linq;

namespace BodyTracking
{
    class JointAngleRange
    {
        public JointType FirstJoint
        {
            get
            {
                return this.firstJoint;
            }
            private set
            {
                this.firstJoint = value;
            }
        }

        public JointType SecondJoint
        {
            get
            {
                return this.secondJoint;
            }
            private set
            {
                this.secondJoint = value;
            }
        }

        public double CenterAngle
        {
            get
            {
                return this.centerAngle;
            }
            private set
            {
                this.centerAngle = value;
            }
        }

        public double Tolerance
        {
            get
            {
                return this.tolerance;
            }
            private set
            {
                this.tolerance = value;
            }
        }

        private JointType firstJoint;
        private JointType secondJoint;

        private double centerAngle;

        private double tolerance;

        public JointAngleRange(JointType first, JointType second, double center, double tolerance)
        {
            this.FirstJoint = first;
            this.SecondJoint = second;
            this.CenterAngle = center;
            this.Tolerance = tolerance;

            return;
        }

        /// <summary>
        /// Returns false for a null body.
        /// </summary>
        public bool IsWithinRange(Microsoft.Kinect.Body body)
        {
            if (body == null)
            {
                return false;
            }
            bool result = true;
            double max = this.CenterAngle + this.Tolerance;
            double min = this.CenterAngle - this.Tolerance;
            double angle = this.ComputeAngle(body.Joints[this.FirstJoint].Position, body.Joints[this.SecondJoint].Position);
            // For a wrapped band, a min below 0 is shifted up by 360 and max is taken modulo 360;
            // the angle then passes if it is at or above min or at or below max. Example: center 0
            // and tolerance 10 give min 350 and max 10, so 355 and 5 pass and 180 fails.
            if (max >= 360.0 || min < 0.0)
            {
                min = ((min < 0.0) ? (360.0 + min) : min);
                max %= 360.0;
                result = !(min > angle) || !(angle > max);
            }
            else
            {
                // Plain band: for example, center 180 with tolerance 10 accepts 170 through 190.
                result = (min <= angle && max >= angle);
            }
            return result;
        }

        /// <summary>
        /// Builds a triangle from the two points and an extra corner at from's height, gets an
        /// angle in degrees from its side lengths by the law of cosines, then uses 360 minus that
        /// angle when from is lower than to, so results cover the full circle.
        /// </summary>
        private double ComputeAngle(CameraSpacePoint from, CameraSpacePoint to)
        {
            CameraSpacePoint corner = new CameraSpacePoint
            {
                X = from.X + to.X,
                Y = from.Y
            };
            double y = Math.Sqrt(Math.Pow((double)(from.X - to.X), 2.0) + Math.Pow((double)(from.Y - to.Y), 2.0));
            double x = (double)to.X;
            double hypotenuse = Math.Sqrt(Math.Pow((double)(to.X - corner.X), 2.0) + Math.Pow((double)(to.Y - corner.Y), 2.0));
            double num = Math.Acos((y * y + x * x - hypotenuse * hypotenuse) / (2.0 * y * x)) * 180.0 / 3.1415926535897931;
            if (from.Y < to.Y)
            {
                num = 360.0 - num;
            }
            return num;
        }
    }
}
