namespace BodyTracking {
using System;
using Microsoft.Kinect;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

internal class ScreenMapperBase : Exercises.GameComponent {
  /// <summary>
  /// Top-left corner of our fixed camera space.
  /// </summary>
  private Vector2 cameraOrigin = new Vector2(640f, 360f);

  /// <summary>
  /// Maximum number of players tracked by this input device.
  /// </summary>
  private int maxTrackedPlayerCount;

  /// <summary>
  /// Creates a new movement mapper.
  /// </summary>
  /// <param name="max_tracked_player_count">Maximum number of players tracked by this input device.</param>
  public ScreenMapperBase(int max_tracked_player_count) {
    maxTrackedPlayerCount = max_tracked_player_count;
  }

  /// <summary>
  /// Calculates how much can you move even if your position is out of the fixed space.
  /// </summary>
  /// <remarks>
  /// We allow our user to go outside of the fixed space by half-its-size.
  /// The result is a merged pixel coordinate (x and y) within the game field, once we recalibrate the coordinate.
  /// </remarks>
  /// <param name="position">position value on either x or y (both are calculated in this same routine separately)</param>
  /// <param name="max">value representing 1280 for the x, and 720 for the y</param>
  /// <returns>0f (cannot move) to 1f (can move) indicating how viable it is to move to that direction</returns>
  public float Scale(float position, float max) {
    // Multiplier that stays 1 while the position lies within 0..max.
    float value = 1f;

    if (position < 0f) {
      // Below zero the value falls linearly to 0 at -1.5*max; with max 1280, -640 gives 1280/1920
      // ≈ 0.67.
      float d = max * 1.5f + position;
      if (d < 0f) {
        value = 0f;
      } else {
        value = d / (max * 1.5f);
      }
    }

    if (position > max) {
      // Above max the value falls to 0 at 2.5*max; with max 1280, 1920 gives 1280/1920 ≈ 0.67.
      float d = max * 2.5f - position;
      if (d < 0f) {
        value = 0f;
      } else {
        value = d / (1.5f * max);
      }
    }

    return value;
  }

  /// <summary>
  /// Maps the given joint position into the camera fixed space and updates out_clampScale.
  /// </summary>
  public void MapJointToScreen(Body body, JointType joint_type, ref Vector2 out_position, ref float out_clampScale) {
    CameraSpacePoint joint_position = body.Joints[joint_type].Position;
    CameraSpacePoint spine_position = body.Joints[JointType.SpineMid].Position;
    float std_x = out_position.X;
    float std_y = out_position.Y;

    if (joint_type == JointType.HandLeft) {
      // The box is 0.4 m wide and centred 0.35 m left of the spine for the left hand, so the hand
      // reaches it without crossing the body.
      cameraOrigin.X = spine_position.X - (0.4f / 2.0f) - 0.35f;
      // The top edge sits 0.315 m above the spine; the box is 0.23 m tall, so y grows downward as
      // on screen.
      cameraOrigin.Y = spine_position.Y + 0.115f + 0.2f;
      // Metres become pixels: a hand 0.2 m right of the box edge gives 0.2 / 0.4 * 1280 = 640.
      std_x = (joint_position.X - cameraOrigin.X) / 0.4f * 1280f;
      std_y = (cameraOrigin.Y - joint_position.Y) / 0.23f * 720f;
    } else {
      // Same box mirrored 0.35 m to the right of the spine for the right hand.
      cameraOrigin.X = spine_position.X - (0.4f / 2.0f) + 0.35f;
      cameraOrigin.Y = spine_position.Y + 0.115f + 0.2f;
      std_x = (joint_position.X - cameraOrigin.X) / 0.4f * 1280f;
      std_y = (cameraOrigin.Y - joint_position.Y) / 0.23f * 720f;
    }

    // Fade uses the unclamped values, so it still reflects how far outside the box the hand is.
    out_clampScale = Math.Min(
        Scale(std_x, 1280f),
        Scale(std_y, 720f)
      );
    std_x = MathHelper.Clamp(std_x, 0f, 1280f);
    std_y = MathHelper.Clamp(std_y, 0f, 720f);

    // Exponential smoothing: each call moves 20% of the way toward the target, which damps sensor
    // jitter.
    out_position.X = out_position.X + 0.2f * (std_x - out_position.X);
    out_position.Y = out_position.Y + 0.2f * (std_y - out_position.Y);
  }
}
}
