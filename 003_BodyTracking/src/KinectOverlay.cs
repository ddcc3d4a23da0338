/*
 * Reads color and body frames from the default Kinect sensor on each tick. It keeps wrappers for
 * the bodies it reads and picks the two nearest in-range players, ordered left to right. It can
 * draw the color image with yellow skeleton lines for those players. Tick runs the flow: status,
 * frame reads, player selection, bone and texture refresh, then queued snapshot saves. AddLabel
 * queues snapshots, which are written as JPEG files by background tasks from a copy of the color
 * buffer.
 */
namespace BodyTracking {
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading.Tasks;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using Core;
using Exercises;
using Microsoft.Kinect;
using Game;
using Resources;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;

internal class KinectOverlay : Exercises.GameComponent, ILevelController, global::Game.IGameComponent, global::Core2.IScreen, IDisposable {
  private class BodyDepthComparer : IComparer<Body> {

    /// <summary>
    /// Orders bodies by SpineMid depth so that nearer bodies come first. Math.Sign reduces the
    /// float difference to -1, 0 or 1.
    /// </summary>
    public int Compare(Body a, Body b) {
      return Math.Sign(a.Joints[JointType.SpineMid].Position.Z - b.Joints[JointType.SpineMid].Position.Z);
    }
  }

  /// <summary>
  /// One queued snapshot. AddLabel creates it, ProcessPendingSaves calls Run on each tick, and it
  /// is dropped once IsSaved is true. The flags are volatile because SaveImage sets isSaved on a
  /// pool thread while Tick reads it.
  /// </summary>
  private class PendingSave {
    private readonly string filePath;
    private volatile bool isSaved;
    private volatile bool isStarted;

    public bool IsSaved() {
      return isSaved;
    }

    public PendingSave(string target) {
      filePath = target;
      isSaved = false;
      isStarted = false;
    }

    public void Run(KinectOverlay owner) {
      // Starts at most once. It keeps waiting on later ticks while no color frame has been read.
      if (!isSaved && !isStarted) {
        if (owner.colorData != null) {
          isStarted = true;
          // The buffer is cloned because later ReadColorFrame calls overwrite colorData in place,
          // which would change the pixels being encoded.
          global::Core2.TaskRunner.QueueWithState(SaveImage, new object[] {
            owner.colorData.Clone(),
            owner.colorFrameDescription
          });
        }
      }
    }

    /// <summary>
    /// Background task saving the color frame as an image.
    /// </summary>
    private void SaveImage(object context) {
      object[] cxts = (object[])context;

      // The buffer must be first and the description second, matching the array that Run queues.
      byte[] pixels = (byte[])cxts[0];
      FrameDescription desc = (FrameDescription)cxts[1];

      try {
        System.Drawing.Bitmap temp = new System.Drawing.Bitmap(desc.Width, desc.Height);
        BitmapData bitmapData = temp.LockBits(
            new System.Drawing.Rectangle(0, 0, temp.Width, temp.Height),
            ImageLockMode.WriteOnly,
            PixelFormat.Format32bppArgb
          );

        // Copies the R, G, B bytes of each pixel into the bitmap's B, G, R order, forcing the
        // fourth byte of each pixel to 0xFF.
        Parallel.For(0, pixels.Length / 4, i => {
          int colorImagePixel = i * 4;
          Marshal.WriteByte(bitmapData.Scan0, colorImagePixel + 0, pixels[colorImagePixel + 2]);
          Marshal.WriteByte(bitmapData.Scan0, colorImagePixel + 1, pixels[colorImagePixel + 1]);
          Marshal.WriteByte(bitmapData.Scan0, colorImagePixel + 2, pixels[colorImagePixel + 0]);
          Marshal.WriteByte(bitmapData.Scan0, colorImagePixel + 3, 0xFF);
        });

        temp.UnlockBits(bitmapData);

        using (FileStream target = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None)) {
          temp.Save(target, ImageFormat.Jpeg);
        }
      } catch(Exception e) {
        // The error is logged and swallowed. isSaved is still set below, so the entry is removed
        // rather than retried.
        global::Audio.Log.LogError(StringTable.GetString6(), e);
      }

      isSaved = true;
    }
  }

  /// <summary>
  /// Endpoints of one bone in color-image pixel coordinates, as produced by MapBones.
  /// </summary>
  private struct BoneLine {
    public Vector2 Start;
    public Vector2 End;
  }

  /// <summary>
  /// The primary-player query keeps SpineMid depths from 1.2 up to 4 meters inclusive.
  /// </summary>
  private const float MinTrackingDistance = 1.2f;
  private const float MaxTrackingDistance = 4f;
  private const int MaxPrimaryBodies = 2;
  private const float DefaultScale = 1f;

  /// <summary>
  /// Current sensor status text.
  /// </summary>
  private string statusText;
  
  private KinectSensor sensor;

  private HandSideDetector handSideDetector;
  private HandStateTracker handStateTracker;

  private CoordinateMapper coordinateMapper;
  private Texture2D colorTexture;
  private Texture2D pixelTexture;
  /// <summary>
  /// Twenty-four joint pairs, one per drawn bone. MapBones turns each row into one BoneLine, so
  /// adding a row adds one line per primary player.
  /// </summary>
  private readonly JointType[,] bones = new JointType[,] {
  // 0 - 1
  { JointType.Head, JointType.Neck },
  // 1 - 2
  { JointType.Neck, JointType.SpineShoulder },
  // 2 - 3
  { JointType.SpineShoulder, JointType.SpineMid },
  // 3 - 4
  { JointType.SpineMid, JointType.SpineBase },
  // 2 - 5
  { JointType.SpineShoulder, JointType.ShoulderRight },
  // 2 - 6
  { JointType.SpineShoulder, JointType.ShoulderLeft },
  // 4 - 7
  { JointType.SpineBase, JointType.HipRight },
  // 4 - 8
  { JointType.SpineBase, JointType.HipLeft },
  // 5 - 9
  { JointType.ShoulderRight, JointType.ElbowRight },
  // 9 - 10
  { JointType.ElbowRight, JointType.WristRight },
  // 10 - 11
  { JointType.WristRight, JointType.HandRight },
  // 11 - 12
  { JointType.HandRight, JointType.HandTipRight },
  // 10 - 13
  { JointType.WristRight, JointType.ThumbRight },
  // 6 - 14
  { JointType.ShoulderLeft, JointType.ElbowLeft },
  // 14 - 15
  { JointType.ElbowLeft, JointType.WristLeft },
  // 15 - 16
  { JointType.WristLeft, JointType.HandLeft },
  // 16 - 17
  { JointType.HandLeft, JointType.HandTipLeft },
  // 15 - 18
  { JointType.WristLeft, JointType.ThumbLeft },
  // 7 - 19
  { JointType.HipRight, JointType.KneeRight },
  // 19 - 20
  { JointType.KneeRight, JointType.AnkleRight },
  // 20 - 21
  { JointType.AnkleRight, JointType.FootRight },
  // 8 - 22
  { JointType.HipLeft, JointType.KneeLeft },
  // 22 - 23
  { JointType.KneeLeft, JointType.AnkleLeft },
  // 23 - 24
  { JointType.AnkleLeft, JointType.FootLeft }
  };
  private List<BoneLine> boneLines;

  /// <summary>
  /// All bodies found in the last body frame.
  /// </summary>
  private IPositioned[] trackedBodies;
  private int trackedBodyCount = 0;

  /// <summary>
  /// The two closest players, ordered from left to right.
  /// </summary>
  private IPositioned[] primaryBodies;

  /// <summary>
  /// Flag whether the kinect sensor is currently available.
  /// </summary>
  private bool isSensorAvailable;

  /// <summary>
  /// Flag whether to draw the color image and skeletons.
  /// </summary>
  private bool isActive;

  /// <summary>
  /// Flag whether recording of color snapshots is turned on.
  /// </summary>
  private bool isRecording;
  private int primaryBodyCount = 0;
  private ushort[] depthData;
  private byte[] colorData;
  private Body[] bodies;
  private SpriteBatch spriteBatch;

  /// <summary>
  /// Starts disabled. OnAttach clears it only when snapshots are enabled and the folder exists or
  /// could be created.
  /// </summary>
  private bool saveDisabled = true;

  /// <summary>
  /// Path to the folder where snapshots are saved.
  /// </summary>
  private string saveFolder;

  /// <summary>
  /// Tasks running saving image background process (from colorData).
  /// </summary>
  private List<PendingSave> pendingSaves;
  /// <summary>
  /// A wrapper without a sensor body, returned by Options. TrackedBody.ToSensorBody turns it into
  /// null.
  /// </summary>
  protected TrackedBody placeholderBody = new TrackedBody();
  private FrameDescription colorFrameDescription;
  private ColorFrameReader colorReader;
  private BodyFrameReader bodyReader;
  private DepthFrameReader depthReader;

  /// <summary>
  /// Size of color frame.
  /// </summary>
  private Vector2 colorSize = Vector2.Zero;

  private readonly BodyDepthComparer depthComparer = new BodyDepthComparer();

  /// <summary>
  /// Set only on ticks that got a new frame, so bodies and textures are refreshed from fresh data
  /// only.
  /// </summary>
  private bool hasColorFrame;
  private bool hasBodyFrame;
  private static int instanceCount;

  /// <summary>
  /// The accessors below map onto this class's state. Title is the status text, IsComplete is
  /// sensor availability, IsStarted is the drawing flag and IsLocked is the recording flag. Lives
  /// and Level are the tracked and primary counts.
  /// </summary>
  public string Title() {
    return statusText;
  }

  public bool IsComplete() {
    return isSensorAvailable;
  }

  public bool IsStarted() {
    return isActive;
  }

  public void SetStarted(bool value) {
    isActive = value;
  }

  public bool IsLocked() {
    return isRecording;
  }

  public void SetLocked(bool value) {
    isRecording = value;
  }

  public int Lives() {
    return trackedBodyCount;
  }

  public int Level() {
    return primaryBodyCount;
  }

  public IPositioned[] Hints() {
    return trackedBodies;
  }

  public IPositioned[] Tiles() {
    return primaryBodies;
  }

  /// <summary>
  /// Left primary player, or null when no body is in range. Target is the right player and is null
  /// unless two players were found.
  /// </summary>
  public IPositioned Hint() {
    return primaryBodies[0];
  }

  public IPositioned Target() {
    return primaryBodies[1];
  }

  public IGameBoard Board() {
    return handSideDetector;
  }

  public IScaler Scoring() {
    return handStateTracker;
  }

  public Vector2 Position() {
    return colorSize;
  }

  /// <summary>
  /// The HandStateTracker gets two slots, one per primary player. Recording starts on, so color
  /// frames are read before drawing is enabled.
  /// </summary>
  public KinectOverlay() : base() {
    System.Threading.Interlocked.Increment(ref instanceCount);

    trackedBodies = new IPositioned[6];
    trackedBodyCount = 0;
    primaryBodies = new IPositioned[2];

    boneLines = new List<BoneLine>();

    colorTexture = null;
    handSideDetector = new HandSideDetector(this);
    handStateTracker = new HandStateTracker(2);

    statusText = StringTable.GetString0();

    isRecording = true;

    pendingSaves = new List<PendingSave>();
  }

  /// <summary>
  /// The body frame is read before players are selected, and UpdateBoneLines uses the freshly
  /// selected players. Color frames are read only when drawing or recording needs them. Without a
  /// sensor, only the status text is refreshed.
  /// </summary>
  public override void Tick(GameTime gameTime) {
    base.Tick(gameTime);

    statusText = UpdateStatus();

    if (sensor == null) return;

    if (isActive || isRecording) ReadColorFrame();
    ReadBodyFrame();

    if (hasBodyFrame) {
      ReadTrackedBodies();
      SelectPrimaryBodies();

      if (isActive) {
        UpdateBoneLines();
      }
    }

    if (hasColorFrame) {
      if (isActive) {
        UpdateColorTexture();
      }
    }

    if (isRecording) {
      ProcessPendingSaves();
    }
  }

  /// <summary>
  /// Also sets isSensorAvailable, so IsComplete reflects the latest Tick.
  /// </summary>
  private string UpdateStatus() {
    if (sensor != null) {
      if (sensor.IsAvailable) {
        isSensorAvailable = true;
        return StringTable.GetString1();
      }
    }
    isSensorAvailable = false;
    return StringTable.GetString0();
  }

  /// <summary>
  /// Read all players.
  /// </summary>
  private void ReadTrackedBodies() {
    // Every non-null slot is wrapped, tracked or not, so the count can reach the full body array
    // length. trackedBodies has six entries.
    if (bodies == null) return;

    trackedBodyCount = 0;
    for (int i = 0; i < bodies.Length; i++) {
      if (bodies[i] == null) continue;
      trackedBodies[trackedBodyCount++] = new TrackedBody(bodies[i]);
    }
  }

  /// <summary>
  /// Try to acquire two players. If it's not possible, do not modify
  /// the array.
  /// </summary>
  private void SelectPrimaryBodies() {
    // Both slots are cleared first, so with fewer than two bodies in range the unused slots read
    // null. Example: SpineMid depths of 1.0, 2.0, 3.0 and 5.0 keep 2.0 and 3.0.
    if (bodies == null) return;

    for (int i = 0; i < 2; i++) {
      primaryBodies[i] = null;
    }

    var myClosestBodies = from body in bodies
                          where body.IsTracked && body.Joints[JointType.SpineMid].Position.Z >= MinTrackingDistance
                          where body.Joints[JointType.SpineMid].Position.Z <= 4f
                          orderby body.Joints[JointType.SpineMid].Position.Z
                          select body;

    var closest = myClosestBodies.Take(2).Select(e => new TrackedBody(e));


    primaryBodyCount = 0;

    foreach (TrackedBody body in closest) {
      primaryBodies[primaryBodyCount] = body;
      primaryBodyCount++;
    }

    // The pair is ordered by X. With X values 0.5 and -0.3 they swap, so the -0.3 body becomes
    // slot 0. Equal X values also swap.
    if (primaryBodyCount == 2) {
      if (((TrackedBody)primaryBodies[0]).sensorBody.Joints[JointType.SpineMid].Position.X >= ((TrackedBody)primaryBodies[1]).sensorBody.Joints[JointType.SpineMid].Position.X) {
        IPositioned temp = primaryBodies[0];
        primaryBodies[0] = primaryBodies[1];
        primaryBodies[1] = temp;
      }
    }
  }

  /// <summary>
  /// Only queues a save. The image is whatever color frame is current when ProcessPendingSaves
  /// starts the entry. Nothing is queued while saving is disabled or recording is off.
  /// </summary>
  public void AddLabel(string message) {
    if (saveDisabled || !isRecording) return;

    string name = Path.Combine(saveFolder, BuildFileName(message));
    pendingSaves.Add(new PendingSave(name));
  }

  /// <summary>
  /// Builds the name from the message (null becomes empty) and the current local time, using format
  /// strings from the string table.
  /// </summary>
  private static string BuildFileName(string message) {
    string date = DateTime.Now.ToString(StringTable.GetString2());
    return string.Format(StringTable.GetString3(), message ?? string.Empty, date);
  }

  /// <summary>
  /// Finished entries are dropped first. Every remaining entry then gets Run, which ignores entries
  /// that have already started.
  /// </summary>
  private void ProcessPendingSaves() {
    if (saveDisabled || !isRecording) return;
    pendingSaves.RemoveAll(e => e.IsSaved());
    if (pendingSaves.Count > 0) {
      foreach (PendingSave task in pendingSaves) {
        task.Run(this);
      }
    }
  }

  /// <summary>
  /// Must be called inside an active SpriteBatch Begin. It ends that batch, draws the color image
  /// and bones with its own transform, then begins a new batch with only the letterbox transform.
  /// </summary>
  public void MoveBetween(Vector2 screenCenter, Vector2 screenSize) {
    if (sensor == null) return;
    if (!isActive || colorTexture == null) return;
    if (Vector2.Zero == screenSize) return;

    // Offsetting.
    Matrix scaleMatrix = Matrix.CreateScale(screenSize.X / colorFrameDescription.Width, screenSize.Y / colorFrameDescription.Height, 1f);
    // Alignment to stage.
    Matrix translationMatrix = Matrix.CreateTranslation(screenCenter.X, screenCenter.Y, 0f);
    // Letterboxing scaling matrix.
    Matrix letterboxMatrix = global::Audio.ScreenScale.Transform();
    spriteBatch.End();
    // Color pixels are scaled to screenSize, moved to screenCenter, then letterboxed. For example,
    // a 1920-wide frame drawn at 960 gets an X scale of 0.5. Bone lines share this transform
    // because they are also in color pixels.
    spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, scaleMatrix * translationMatrix * letterboxMatrix);
    spriteBatch.Draw(colorTexture, Vector2.Zero, Color.White);
    foreach (BoneLine i in boneLines) {
      DrawLine(pixelTexture, 12f, Color.Yellow, i.Start, i.End);
    }
    spriteBatch.End();
    spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, global::Audio.ScreenScale.Transform());
  }

  /// <summary>
  /// Stretches the 1x1 texture: origin (0, 0.5) centers it on the line, the X scale is the length
  /// and the Y scale is half the thickness. Example: p1 (0,0) and p2 (30,40) give about 0.93
  /// radians and length 50, so thickness 12 draws a 50 by 6 bar.
  /// </summary>
  private void DrawLine(Texture2D target, float thickness, Color color, Vector2 p1, Vector2 p2) {
    float angle = (float)Math.Atan2(p2.Y - p1.Y, p2.X - p1.X);
    float distance = Vector2.Distance(p1, p2);
    spriteBatch.Draw(target, p1, null, color, angle, new Vector2(0, 0.5f), new Vector2(distance, thickness / 2f), SpriteEffects.None, 0f);
  }

  /// <summary>
  /// Rebuilt on each tick that has a body frame while drawing is on, from the current primary
  /// players.
  /// </summary>
  private void UpdateBoneLines() {
    boneLines.Clear();
    for (int i = 0; i < primaryBodyCount; i++) {
      var player = primaryBodies[i];
      Body body = ((TrackedBody)player).sensorBody;

      boneLines.AddRange(MapBones(body));
    }
  }

  /// <summary>
  /// Replaces the previous texture with a new one holding colorData. The RGBA bytes read from the
  /// sensor match SurfaceFormat.Color.
  /// </summary>
  private void UpdateColorTexture() {
    colorTexture = (Texture2D)global::Audio.CoreHelpers.DisposeAndClear(colorTexture);
    if (colorData == null) return;
    Texture2D textureData = new Texture2D(
          global::Game.MainGame.Instance().GraphicsDevice,
          colorFrameDescription.Width,
          colorFrameDescription.Height,
          false,
          SurfaceFormat.Color
        );
    textureData.SetData(colorData);
    colorTexture = textureData;
  }

  /// <summary>
  /// bones.Length counts all 48 cells of the 24 by 2 table, while GetLength(0) is the 24 bones. The
  /// ends of bone i are stored at 2i and 2i+1, so one mapper call converts every point.
  /// </summary>
  private BoneLine[] MapBones(Body body) {
    int jointPointCount = bones.Length;
    int jointPointSize = bones.GetLength(0);
    CameraSpacePoint[] jointPoints = new CameraSpacePoint[jointPointCount];
    ColorSpacePoint[] lineEnds = new ColorSpacePoint[jointPointCount];
    BoneLine[] results = new BoneLine[jointPointSize];
    for (int i = 0; i < jointPointSize; i++) {
      JointType joint1 = bones[i, 0];
      JointType joint2 = bones[i, 1];

      jointPoints[i * 2] = body.Joints[joint1].Position;
      jointPoints[i * 2 + 1] = body.Joints[joint2].Position;
    }
    coordinateMapper.MapCameraPointsToColorSpace(jointPoints, lineEnds);
    for (int i = 0; i < jointPointSize; i++) {
      ColorSpacePoint t1 = lineEnds[i * 2];
      ColorSpacePoint t2 = lineEnds[i * 2 + 1];
      results[i] = new BoneLine() {
        Start = new Vector2(t1.X, t1.Y),
        End = new Vector2(t2.X, t2.Y)
      };
    }

    return results;
  }

  /// <summary>
  /// The buffer is sized once at 4 bytes per pixel and refilled in place as RGBA. PendingSave
  /// clones it before encoding.
  /// </summary>
  private void ReadColorFrame() {
    hasColorFrame = false;
    using (ColorFrame frame = colorReader.AcquireLatestFrame()) {
      if (frame == null) {
        return;
      }

      if (colorData == null) {
        colorData = new byte[colorFrameDescription.Width * colorFrameDescription.Height * 4];
      }

      frame.CopyConvertedFrameDataToArray(colorData, ColorImageFormat.Rgba);
      hasColorFrame = true;
    }
  }

  private void ReadDepthFrame() {
    using (DepthFrame frame = depthReader.AcquireLatestFrame()) {
      if (frame == null) {
        return;
      }

      if (depthData == null) {
        FrameDescription broadDesc = frame.FrameDescription;
        depthData = new ushort[broadDesc.Width * broadDesc.Height];
      }

      frame.CopyFrameDataToArray(depthData);
    }
  }

  private void ReadBodyFrame() {
    hasBodyFrame = false;
    using (BodyFrame frame = bodyReader.AcquireLatestFrame()) {
      if (frame == null) {
        return;
      }

      // Allocated once with the frame's body count, and refilled by each later frame.
      if (bodies == null) {
        bodies = new Body[frame.BodyCount];
      }

      frame.GetAndRefreshBodyData(bodies);
      hasBodyFrame = true;
    }
  }

  /// <summary>
  /// Opens the color, body and depth readers, caches the mapper and color size, then opens the
  /// sensor. Saving stays disabled unless the setting allows it and the folder exists or can be
  /// created. A creation failure is logged as a warning.
  /// </summary>
  protected override void OnAttach() {
    base.OnAttach();

    sensor = KinectSensor.GetDefault();
    colorReader = sensor.ColorFrameSource.OpenReader();
    coordinateMapper = sensor.CoordinateMapper;
    colorFrameDescription = sensor.ColorFrameSource.FrameDescription;
    colorSize.X = colorFrameDescription.Width;
    colorSize.Y = colorFrameDescription.Height;
    bodyReader = sensor.BodyFrameSource.OpenReader();
    depthReader = sensor.DepthFrameSource.OpenReader();

    sensor.Open();

    spriteBatch = host.GetService<SpriteBatch>();

    saveFolder = global::Audio.CoreHelpers.GetPersonalFilePath(StringTable.GetString4());
    if (!global::Audio.Settings2.SnapshotsEnabled()) {
      saveDisabled = true;
      return;
    }
    saveDisabled = false;
    if (!System.IO.Directory.Exists(saveFolder)) {
      try {
        System.IO.Directory.CreateDirectory(saveFolder);
      } catch (Exception e) {
        saveDisabled = true;
        global::Audio.Log.LogWarning(StringTable.GetString5(), e);
      }
    }
  }

  public override void LoadContent2(ContentManager content) {
    base.LoadContent2(content);

    // A single white pixel that DrawLine stretches and tints into each bone.
    pixelTexture = new Texture2D(global::Game.MainGame.Instance().GraphicsDevice, 1, 1, false, SurfaceFormat.Color);
    pixelTexture.SetData(new Color[] { Color.White });
  }

  public override void UnloadContent() {
    colorTexture = (Texture2D)global::Audio.CoreHelpers.DisposeAndClear(colorTexture);
    pixelTexture = (Texture2D)global::Audio.CoreHelpers.DisposeAndClear(pixelTexture);

    base.UnloadContent();
  }

  /// <summary>
  /// Textures and readers are released before the sensor closes. Each field takes the return value
  /// of DisposeAndClear.
  /// </summary>
  public override void Dispose() {
    isSensorAvailable = false;
    colorTexture = (Texture2D)global::Audio.CoreHelpers.DisposeAndClear(colorTexture);
    pixelTexture = (Texture2D)global::Audio.CoreHelpers.DisposeAndClear(pixelTexture);
    bodyReader = (BodyFrameReader)global::Audio.CoreHelpers.DisposeAndClear(bodyReader);
    colorReader = (ColorFrameReader)global::Audio.CoreHelpers.DisposeAndClear(colorReader);
    depthReader = (DepthFrameReader)global::Audio.CoreHelpers.DisposeAndClear(depthReader);
    if (sensor != null) {
      sensor.Close();
    }

    base.Dispose();
  }

  public IPositioned Options() {
    return placeholderBody;
  }

  /// <summary>
  /// Each factory call creates a new detector. AngleCalculator and SwipeDetector receive this
  /// overlay so that they can read the current players.
  /// </summary>
  public IUpdatable Timer() {
    return new ClapDetector();
  }

  public IUpdatable Sounds() {
    return new ArmRaiseDetector();
  }

  public IUpdatable Animations() {
    return new ArmPoseChecker();
  }

  public IInteractive Input() {
    return new DepthMotionDetector();
  }

  public IGameScreen Output() {
    return new ArmRaiseDetector2();
  }

  public global::NumberWords.IClickable Result() {
    return new PoseHoldDetector();
  }

  public IOffsetAdjustable Bounds() {
    return new AngleCalculator(this);
  }

  public IContentSlot Effects() {
    return new SwipeDetector(this);
  }

  public void SetLabel(string text) {
  }

  public void ShowLabel(string text) {
  }
}
}
