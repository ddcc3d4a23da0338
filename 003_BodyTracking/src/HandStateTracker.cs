namespace BodyTracking {
using Core;
using Microsoft.Xna.Framework;
using Microsoft.Kinect;

/// <summary>
/// Picks which hand steers each player, using depth with a 0.1 m hysteresis so the choice does not
/// flicker.
/// </summary>
internal class HandStateTracker : ScreenMapperBase, IScaler {
  private enum HandState {
    Near = 0,
    Unknown = 1,
    Far = 2
  }

  /// <summary>
  /// States the current hand buffer status.
  /// </summary>
  private HandState[] handStates;

  public HandStateTracker(int maxTrackedPlayerCount) : base(maxTrackedPlayerCount) {
    // One state per player slot; ComputeScale indices must stay below the count given here.
    handStates = new HandState[maxTrackedPlayerCount];
    for (int i = 0; i < maxTrackedPlayerCount; i++) {
      handStates[i] = HandState.Unknown;
    }
  }

  /// <summary>
  /// Updates the desired position of the (i + 1) th player.
  /// </summary>
  public void ComputeScale(int i, IPositioned player, ref Vector2 out_position, ref float out_clampScale) {
    Body body = TrackedBody.ToSensorBody(player);
    // Non-TrackedBody or empty frames leave position, scale and state untouched.
    if (body == null) return;

    CameraSpacePoint hand_left = body.Joints[JointType.HandLeft].Position;
    CameraSpacePoint hand_right = body.Joints[JointType.HandRight].Position;

    HandState pressed = GetHandState(i, hand_left, hand_right);

    // Stored before mapping so the next frame's hysteresis starts from this result.
    handStates[i] = pressed;
    if (pressed == HandState.Near) {
      // The left hand is in front: follow it.
      MapJointToScreen(body, JointType.HandLeft, ref out_position, ref out_clampScale);
    } else if (pressed == HandState.Far) {
      // Otherwise, follow the right one.
      MapJointToScreen(body, JointType.HandRight, ref out_position, ref out_clampScale);
    }
  }

  /// <summary>
  /// Returns the hand state for the i-th player.
  /// </summary>
  private HandState GetHandState(int i, CameraSpacePoint hand_left, CameraSpacePoint hand_right) {
    if (handStates[i] == HandState.Unknown) {

      // With no prior state, the hand with the smaller Z (nearer the sensor) wins outright.
      if (hand_left.Z < hand_right.Z) {
        return HandState.Near;
      } else {
        return HandState.Far;
      }
    } else {
      // A switch needs the other hand at least 0.1 m nearer; an exact tie at the threshold falls
      // through to Unknown.
      if (handStates[i] == HandState.Near && hand_left.Z - 0.1f > hand_right.Z) {
        return HandState.Far;
      } else if (handStates[i] == HandState.Near && hand_left.Z - 0.1f < hand_right.Z) {
        return HandState.Near;
      } else if (handStates[i] == HandState.Far && hand_left.Z < hand_right.Z - 0.1f) {
        return HandState.Near;
      } else if (handStates[i] == HandState.Far && hand_left.Z > hand_right.Z - 0.1f) {
        return HandState.Far;
      } else {
        return HandState.Unknown;
      }
    }
  }
}
}
