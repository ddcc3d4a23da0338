/*
 * Turns the two primary players' arm directions into angles: the left player's left hand and the
 * right player's right hand, each measured from that body's spine-shoulder joint with Atan2 in the
 * camera X-Y plane. With only one player, that body supplies both angles. With neither, both refs
 * keep their incoming values.
 */
namespace BodyTracking {
using System;
using Core;
using Microsoft.Kinect;

internal class AngleCalculator : IOffsetAdjustable {
  private KinectOverlay overlay;

  public AngleCalculator(KinectOverlay kinect) {
    overlay = kinect;
  }

  public void Adjust(ref float out_anchorAngle, ref float out_followerAngle) {
    Body me = TrackedBody.ToSensorBody(overlay.Hint());
    Body foe = TrackedBody.ToSensorBody(overlay.Target());

    if (me != null) {
      CameraSpacePoint handLeft = me.Joints[JointType.HandLeft].Position;
      CameraSpacePoint spineShoulder = me.Joints[JointType.SpineShoulder].Position;

      // Radians from +X. A hand 0.3 to the right of and 0.3 above the spine shoulder gives π/4,
      // about 0.785.
      out_anchorAngle = (float)Math.Atan2(handLeft.Y - spineShoulder.Y, handLeft.X - spineShoulder.X);

      if (foe == null) {
        CameraSpacePoint handRight = me.Joints[JointType.HandRight].Position;
        out_followerAngle = (float)Math.Atan2(handRight.Y - spineShoulder.Y, handRight.X - spineShoulder.X);
      }
    }

    if (foe != null) {
      CameraSpacePoint handRight = foe.Joints[JointType.HandRight].Position;
      CameraSpacePoint spineShoulder = foe.Joints[JointType.SpineShoulder].Position;

      out_followerAngle = (float)Math.Atan2(handRight.Y - spineShoulder.Y, handRight.X - spineShoulder.X);

      if (me == null) {
        CameraSpacePoint handLeft = foe.Joints[JointType.HandLeft].Position;
        out_anchorAngle = (float)Math.Atan2(handLeft.Y - spineShoulder.Y, handLeft.X - spineShoulder.X);
      }
    }
  }
}
}
