/*
 * Wraps a Kinect Skeleton as an IPositioned: it copies the position into an XNA Vector3 and keeps
 * the tracking id and the raw skeleton for callers that need joints.
 */
namespace App.Cursors
{
    using Core;
    using Microsoft.Kinect;
    using Microsoft.Xna.Framework;

    internal class TrackedSkeleton : IPositioned
    {
        public readonly Skeleton RawSkeleton;
        private readonly Vector3 position;
        private readonly int trackingId;

        public Vector3 Location()
        {
            return this.position;
        }

        public int Index()
        {
            return this.trackingId;
        }

        /// <summary>
        /// This form has no raw skeleton and id -1; passing null to the other constructor leaves id
        /// 0.
        /// </summary>
        public TrackedSkeleton()
        {
            this.position = Vector3.Zero;
            this.trackingId = -1;
        }

        public TrackedSkeleton(Skeleton b)
        {
            this.RawSkeleton = b;
            if (b != null)
            {
                SkeletonPoint position = b.Position;
                this.position = new Vector3(position.X, position.Y, position.Z);
                this.trackingId = b.TrackingId;
            }
        }

        /// <summary>
        /// Returns null for any IPositioned that is not a TrackedSkeleton.
        /// </summary>
        public static Skeleton ToRawSkeleton(IPositioned b)
        {
            if (b is TrackedSkeleton)
            {
                return ((TrackedSkeleton) b).RawSkeleton;
            }
            return null;
        }
    }
}
