/*
 * Wraps a sensor Body as an IPositioned, exposing its tracking id and SpineMid position. A
 * body-less form serves as a placeholder.
 */
namespace BodyTracking {
using Core;
using Microsoft.Kinect;
using Microsoft.Xna.Framework;

internal class TrackedBody : IPositioned {
  /// <summary>
  /// Underlying Kinect v2 body instance.
  /// </summary>
  public readonly Body sensorBody;
  /// <summary>
  /// -1 when no body is wrapped.
  /// </summary>
  private readonly int trackingId;

  public int Index() {
    return trackingId;
  }

  /// <summary>
  /// SpineMid in camera-space meters, or the origin for a placeholder.
  /// </summary>
  public Vector3 Location() {
    if (sensorBody != null) {
      CameraSpacePoint p = sensorBody.Joints[JointType.SpineMid].Position;
      return new Vector3(p.X, p.Y, p.Z);
    }
    return new Vector3(0f, 0f, 0f);
  }

  /// <summary>
  /// Placeholder with no body, as returned by KinectOverlay.Options.
  /// </summary>
  public TrackedBody() {
    sensorBody = null;
    trackingId = -1;
  }

  public TrackedBody(Body body) {
    sensorBody = body;
    if (body != null) {
      trackingId = (int)body.TrackingId;
    } else {
      trackingId = -1;
    }
  }

  public static Body ToSensorBody(IPositioned gPlayer) {
    // Any other IPositioned implementation yields null, which callers treat as no player.
    if (gPlayer is TrackedBody) {
      return ((TrackedBody)gPlayer).sensorBody;
    }
    return null;
  }
}
}
