namespace BodyTracking {
using A;
using Microsoft.Kinect;
using Microsoft.Xna.Framework;

/// <summary>
/// Wraps a sensor Body behind IBodyFrame; a null body is a placeholder with tracking id -1.
/// </summary>
internal class TrackedBody : IBodyFrame {
  /// <summary>
  /// Underlying Kinect v2 body instance.
  /// </summary>
  public readonly Body sensorBody;
  private readonly int trackingId;

  public int TrackingId() {
    return trackingId;
  }

  public Vector3 SpineMidPosition() {
    if (sensorBody != null) {
      CameraSpacePoint p = sensorBody.Joints[JointType.SpineMid].Position;
      return new Vector3(p.X, p.Y, p.Z);
    }
    return new Vector3(0f, 0f, 0f);
  }

  public TrackedBody() {
    sensorBody = null;
    trackingId = -1;
  }

  public TrackedBody(Body body) {
    sensorBody = body;
    if (body != null) {
      // The 64-bit sensor id is narrowed to int by this cast.
      trackingId = (int)body.TrackingId;
    } else {
      trackingId = -1;
    }
  }

  public static Body ToSensorBody(IBodyFrame gPlayer) {
    // Any other IBodyFrame implementation yields null, which callers treat as no player.
    if (gPlayer is TrackedBody) {
      return ((TrackedBody)gPlayer).sensorBody;
    }
    return null;
  }
}
}
