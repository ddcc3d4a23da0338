/*
 * Polls a Kinect sensor each game tick, keeps up to two nearby tracked players, draws the colour
 * camera image with a yellow skeleton overlay, and saves colour snapshots as JPEG files. Tick sets
 * the order: UpdateSensor finds, starts or drops the sensor, waiting RetryDelay after a failed
 * start. Colour, depth and skeleton frames are then copied into reusable buffers, skeletons are
 * collected and the players chosen, and bone lines, the texture and pending snapshots are
 * refreshed only while both colour and depth streams are on. Two switches share those streams,
 * captureEnabled for the live overlay and colorOnly for snapshot mode, and each path turns a
 * stream off only when the other does not need it. MoveBetween draws the latest texture and bones
 * inside a SpriteBatch the caller has already begun. Once Dispose sets isDisposed, Tick switches
 * the component off, and SetStarted, SetLocked and the sensor search do nothing.
 */
namespace App.Cursors
{
    using Audio;
    using Core;
    using Core2;
    using App.Hands;
    using Exercises;
    using Game;
    using Microsoft.Kinect;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;
    using NumberWords;
    using Resources;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Threading.Tasks;
    using Color = Microsoft.Xna.Framework.Color;
    using Rectangle = System.Drawing.Rectangle;
    using Vector2 = Microsoft.Xna.Framework.Vector2;

    /// <summary>
    /// Serves as the level controller the host queries: most interface methods below just return
    /// fields that Tick refreshes, such as the status text, the skeleton arrays and their counts.
    /// </summary>
    internal class SkeletonTracker : Exercises.GameComponent, ILevelController, global::Game.IGameComponent, IScreen, IDisposable
    {
        /// <summary>
        /// Players nearer than MinDepth or farther than MaxDepth (skeleton Z, in the sensor's
        /// metres) are skipped both when choosing players and when drawing bones.
        /// </summary>
        private const float MinDepth = 1.2f;
        private const float MaxDepth = 4f;
        private const int MaxTrackedSkeletons = 2;
        private const ColorImageFormat ColorFormat = ColorImageFormat.RgbResolution640x480Fps30;
        private const DepthImageFormat DepthFormat = DepthImageFormat.Resolution80x60Fps30;
        private const float DefaultFactor = 0.5f;
        private string statusMessage;
        private KinectSensor sensor;
        private DominantJointSelector jointSelector;
        private HandStateTracker handStateTracker;
        private CoordinateMapper coordinateMapper;
        private Texture2D colorTexture;
        private Texture2D pixelTexture;
        /// <summary>
        /// Five joint chains in which each neighbouring pair is one bone, so chains of 6, 5, 3, 5
        /// and 5 joints give 5+4+2+4+4 = 19 bones.
        /// </summary>
        private readonly JointType[][] boneChains;
        private List<Vector2[]> boneLines;
        /// <summary>
        /// Every non-null skeleton from the last skeleton frame, filled from index 0 up to
        /// skeletonCount.
        /// </summary>
        private IPositioned[] skeletons;
        /// <summary>
        /// The chosen players, with slot 0 holding the smaller spine X; a slot with no player is
        /// null.
        /// </summary>
        private IPositioned[] trackedSkeletons;
        /// <summary>
        /// True only while a connected sensor is running during the current tick; UpdateSensor
        /// clears it before checking.
        /// </summary>
        private bool isStarted;
        /// <summary>
        /// Live overlay switch read by IsStarted; while on, Tick rebuilds the colour texture and
        /// bone lines.
        /// </summary>
        private bool captureEnabled;
        /// <summary>
        /// Snapshot mode switch read by IsLocked, on by default; while on, Tick runs
        /// ProcessCaptures and AddLabel accepts captures.
        /// </summary>
        private bool colorOnly;
        private int skeletonCount;
        private int trackedCount;
        /// <summary>
        /// Together with retryElapsed, holds back the next sensor search for RetryDelay after Start
        /// throws.
        /// </summary>
        private bool isRetryPending;
        private TimeSpan retryElapsed;
        /// <summary>
        /// Raw colour bytes, four per pixel, reused across frames and reallocated only when the
        /// frame size changes; convertedPixels holds the same pixels reordered for the XNA texture.
        /// </summary>
        private byte[] colorPixels;
        private byte[] convertedPixels;
        private short[] depthPixels;
        private Skeleton[] rawSkeletons;
        private bool hasSkeletonFrame;
        private bool hasColorFrame;
        private SpriteBatch spriteBatch;
        /// <summary>
        /// Stays true until OnAttach finds snapshots enabled in settings and the capture folder
        /// usable.
        /// </summary>
        private bool capturesDisabled;
        private string captureFolder;
        /// <summary>
        /// Snapshots queued by AddLabel; ProcessCaptures removes each one once its write has
        /// finished or failed.
        /// </summary>
        private List<FrameSaver> pendingSaves;
        /// <summary>
        /// Set in Tick when the stream was enabled and read this tick; bones, texture and captures
        /// wait until both flags are true.
        /// </summary>
        private bool colorStreamActive;
        private bool depthStreamActive;
        protected TrackedSkeleton rootSkeleton;
        private readonly SkeletonDepthComparer depthComparer;
        private volatile bool isDisposed;
        private DateTime saveRequestedAt;
        private Session session;
        /// <summary>
        /// While Stopped, SetStarted and SetLocked ignore every call; SetLabel switches it to
        /// SaveRequested.
        /// </summary>
        private CaptureMode captureMode;

        /// <summary>
        /// Status text chosen by GetStatusMessage during the last Tick.
        /// </summary>
        public string Title()
        {
            return this.statusMessage;
        }

        /// <summary>
        /// Reports isStarted, so it is true only while a connected sensor is running.
        /// </summary>
        public bool IsComplete()
        {
            return this.isStarted;
        }

        public bool IsStarted()
        {
            return this.captureEnabled;
        }

        /// <summary>
        /// Turning the overlay on enables the colour and depth streams when a sensor exists;
        /// turning it off leaves them to snapshot mode if that is on. The flag is stored even
        /// without a sensor, and UpdateSensor enables both streams once it finds one.
        /// </summary>
        public void SetStarted(bool ad)
        {
            if (this.isDisposed)
            {
                return;
            }
            if (this.captureMode == CaptureMode.Stopped)
            {
                return;
            }
            if (!this.captureEnabled & ad)
            {
                if (this.sensor != null)
                {
                    if (!this.sensor.ColorStream.IsEnabled)
                    {
                        this.sensor.ColorStream.Enable(ColorImageFormat.RgbResolution640x480Fps30);
                    }
                    if (!this.sensor.DepthStream.IsEnabled)
                    {
                        this.sensor.DepthStream.Enable(DepthImageFormat.Resolution80x60Fps30);
                    }
                }
            }
            if ((this.captureEnabled && !ad) && (this.sensor != null))
            {
                // When the overlay is switched off, colour and depth stay on while snapshot mode
                // still needs them.
                if (!this.colorOnly && this.sensor.ColorStream.IsEnabled)
                {
                    this.sensor.ColorStream.Disable();
                }
                if (!this.colorOnly && this.sensor.DepthStream.IsEnabled)
                {
                    this.sensor.DepthStream.Disable();
                }
            }
            this.captureEnabled = ad;
        }

        public bool IsLocked()
        {
            return this.colorOnly;
        }

        /// <summary>
        /// Turning snapshot mode on enables only the colour stream, leaving depth to AddLabel when
        /// a capture is queued. Turning it off disables colour only while the overlay is also off.
        /// </summary>
        public void SetLocked(bool ad)
        {
            if (!this.isDisposed)
            {
                if (this.captureMode != CaptureMode.Stopped)
                {
                    if ((!this.colorOnly & ad) && ((this.sensor != null) && !this.sensor.ColorStream.IsEnabled))
                    {
                        this.sensor.ColorStream.Enable(ColorImageFormat.RgbResolution640x480Fps30);
                    }
                    if ((this.colorOnly && !ad) && ((this.sensor != null) && (!this.captureEnabled && this.sensor.ColorStream.IsEnabled)))
                    {
                        this.sensor.ColorStream.Disable();
                    }
                    this.colorOnly = ad;
                }
            }
        }

        /// <summary>
        /// Number of skeletons collected from the last frame; Level returns how many players were
        /// chosen, 0 to 2.
        /// </summary>
        public int Lives()
        {
            return this.skeletonCount;
        }

        public int Level()
        {
            return this.trackedCount;
        }

        public IPositioned[] Hints()
        {
            return this.skeletons;
        }

        public IPositioned[] Tiles()
        {
            return this.trackedSkeletons;
        }

        /// <summary>
        /// Slot 0 of the chosen pair, null when no player is chosen; Target returns slot 1, null
        /// with fewer than two.
        /// </summary>
        public IPositioned Hint()
        {
            return this.trackedSkeletons[0];
        }

        public IPositioned Target()
        {
            return this.trackedSkeletons[1];
        }

        public IGameBoard Board()
        {
            return this.jointSelector;
        }

        public IScaler Scoring()
        {
            return this.handStateTracker;
        }

        /// <summary>
        /// The colour frame size, 640x480.
        /// </summary>
        public Vector2 Position()
        {
            return FrameSize;
        }

        public SkeletonTracker()
        {
            // The shared instance counter is raised with Interlocked, so constructors running at
            // once do not lose a count.
            Interlocked.Increment(ref instanceCount);
            this.boneChains = new JointType[][]
            {
                new JointType[] { JointType.Head, JointType.ShoulderCenter, JointType.ShoulderLeft, JointType.ElbowLeft, JointType.WristLeft, JointType.HandLeft },
                new JointType[] { JointType.ShoulderCenter, JointType.ShoulderRight, JointType.ElbowRight, JointType.WristRight, JointType.HandRight },
                new JointType[] { JointType.ShoulderCenter, JointType.Spine, JointType.HipCenter },
                new JointType[] { JointType.HipCenter, JointType.HipLeft, JointType.KneeLeft, JointType.AnkleLeft, JointType.FootLeft },
                new JointType[] { JointType.HipCenter, JointType.HipRight, JointType.KneeRight, JointType.AnkleRight, JointType.FootRight }
            };

            this.skeletonCount = 0;
            this.skeletons = new IPositioned[6];
            this.trackedCount = 0;
            this.trackedSkeletons = new IPositioned[2];
            this.isRetryPending = false;
            this.retryElapsed = TimeSpan.Zero;
            this.boneLines = new List<Vector2[]>();
            this.colorTexture = null;
            this.jointSelector = new DominantJointSelector(this);
            this.handStateTracker = new HandStateTracker(2);
            this.statusMessage = StringTable.TextEntry0();
            // Starts in snapshot mode but with captures off; OnAttach decides whether captures may
            // be written.
            this.colorOnly = true;
            this.pendingSaves = new List<FrameSaver>();
            this.capturesDisabled = true;
            this.captureFolder = null;
            this.rootSkeleton = new TrackedSkeleton(new Skeleton());
            this.depthComparer = new SkeletonDepthComparer();
            this.isDisposed = false;
            this.session = new Session();
        }

        /// <summary>
        /// Hands the sensor to CoreHelpers.DisposeAndClear, stores the result back and marks the
        /// tracker not started, so the next UpdateSensor searches again.
        /// </summary>
        private void ReleaseSensor()
        {
            this.sensor = (KinectSensor) CoreHelpers.DisposeAndClear(this.sensor);
            this.isStarted = false;
        }

        public override void Tick(GameTime ad)
        {
            base.Tick(ad);
            // After Dispose the component only switches itself off.
            if (this.isDisposed)
            {
                base.SetEnabled(false);
            }
            else
            {
                // The active flags are reset first so a stream disabled since the last tick is not
                // counted; UpdateSensor may replace the sensor before any frame is read.
                this.colorStreamActive = this.depthStreamActive = false;
                this.UpdateSensor(ad.ElapsedGameTime);
                this.statusMessage = this.GetStatusMessage();
                if (this.sensor != null)
                {
                    if ((this.sensor.ColorStream != null) && this.sensor.ColorStream.IsEnabled)
                    {
                        this.ReadColorFrame();
                        this.colorStreamActive = true;
                    }
                    if ((this.sensor.DepthStream != null) && this.sensor.DepthStream.IsEnabled)
                    {
                        this.ReadDepthFrame();
                        this.depthStreamActive = true;
                    }
                    this.ReadSkeletonFrame();
                    // Players are collected and chosen only from a skeleton frame actually
                    // received this tick; otherwise the previous results stay.
                    if (this.hasSkeletonFrame)
                    {
                        this.CollectSkeletons();
                        this.SelectTrackedSkeletons();
                    }
                    // Bones, texture and captures all need both streams on this tick; with either
                    // off, the last texture and bone lines are kept.
                    if (this.colorStreamActive && this.depthStreamActive)
                    {
                        if (this.captureEnabled)
                        {
                            if (this.hasSkeletonFrame)
                            {
                                this.UpdateBones();
                            }
                            if (this.hasColorFrame)
                            {
                                this.UpdateColorTexture();
                            }
                        }
                        if (this.colorOnly)
                        {
                            this.ProcessCaptures();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// No sensor and Disconnected share one text, as do Error, NotReady and Undefined; a status
        /// not listed gives an empty string.
        /// </summary>
        private string GetStatusMessage()
        {
            if (this.sensor == null)
            {
                return StringTable.TextEntry0();
            }
            switch (this.sensor.Status)
            {
                case KinectStatus.Connected:
                    return StringTable.TextEntry1();

                case KinectStatus.DeviceNotGenuine:
                    return StringTable.TextEntry2();

                case KinectStatus.DeviceNotSupported:
                    return StringTable.TextEntry3();

                case KinectStatus.Disconnected:
                    return StringTable.TextEntry0();

                case KinectStatus.Error:
                    return StringTable.TextEntry4();

                case KinectStatus.Initializing:
                    return StringTable.TextEntry5();

                case KinectStatus.InsufficientBandwidth:
                    return StringTable.TextEntry6();

                case KinectStatus.NotPowered:
                    return StringTable.TextEntry7();

                case KinectStatus.NotReady:
                    return StringTable.TextEntry4();

                case KinectStatus.Undefined:
                    return StringTable.TextEntry4();
            }
            return string.Empty;
        }

        /// <summary>
        /// Keeps every non-null entry in order, untracked ones included, and sets skeletonCount to
        /// how many were stored.
        /// </summary>
        private void CollectSkeletons()
        {
            if (this.rawSkeletons != null)
            {
                this.skeletonCount = 0;
                for (int i = 0; i < this.rawSkeletons.Length; i++)
                {
                    if (this.rawSkeletons[i] != null)
                    {
                        this.skeletons[this.skeletonCount++] = new TrackedSkeleton(this.rawSkeletons[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Clears both slots, then keeps skeletons that are fully tracked and 1.2 to 4 m away,
        /// nearest first, at most two. With two, they are put in spine X order: spine X 0.3 in slot
        /// 0 and -0.2 in slot 1 are swapped so -0.2 comes first, and equal values also swap.
        /// </summary>
        private void SelectTrackedSkeletons()
        {
            if (this.rawSkeletons != null)
            {
                for (int i = 0; i < 2; i++)
                {
                    this.trackedSkeletons[i] = null;
                }
                var query = (from s in this.rawSkeletons
                             where s.TrackingState == SkeletonTrackingState.Tracked && s.Position.Z >= MinDepth && s.Position.Z <= MaxDepth
                             orderby s.Position.Z
                             select s).Take(2).Select(s => new TrackedSkeleton(s));
                int index = 0;
                foreach (TrackedSkeleton current in query)
                {
                    this.trackedSkeletons[index] = current;
                    index++;
                }
                this.trackedCount = index;
                if (this.trackedCount == 2)
                {
                    if (((TrackedSkeleton) this.trackedSkeletons[0]).RawSkeleton.Joints[JointType.Spine].Position.X >= ((TrackedSkeleton) this.trackedSkeletons[1]).RawSkeleton.Joints[JointType.Spine].Position.X)
                    {
                        IPositioned first = this.trackedSkeletons[0];
                        this.trackedSkeletons[0] = this.trackedSkeletons[1];
                        this.trackedSkeletons[1] = first;
                    }
                }
            }
        }

        /// <summary>
        /// Queues a snapshot only when captures are allowed and snapshot mode is on; the label
        /// becomes part of the file name inside captureFolder. ProcessCaptures writes it on a later
        /// tick, but only once both streams are active.
        /// </summary>
        public void AddLabel(string ad)
        {
            if (!this.capturesDisabled & this.colorOnly)
            {
                string path = System.IO.Path.Combine(this.captureFolder, BuildCaptureFileName(ad));
                this.pendingSaves.Add(new FrameSaver(path));
                // ProcessCaptures shuts both streams off while nothing is pending, so they are
                // switched on again here for this capture.
                if (this.sensor != null)
                {
                    if (!this.sensor.ColorStream.IsEnabled)
                    {
                        this.sensor.ColorStream.Enable(ColorImageFormat.RgbResolution640x480Fps30);
                    }
                    if (!this.sensor.DepthStream.IsEnabled)
                    {
                        this.sensor.DepthStream.Enable(DepthImageFormat.Resolution80x60Fps30);
                    }
                }
            }
        }

        /// <summary>
        /// Formats the current local time with a format string from StringTable, then fills a
        /// second template with the label (null becomes empty) and that time text.
        /// </summary>
        private static string BuildCaptureFileName(string ad)
        {
            string str = DateTime.Now.ToString(StringTable.TextEntry8());
            return string.Format(StringTable.TextEntry9(), ad ?? string.Empty, str);
        }

        /// <summary>
        /// Tick calls this only when a sensor exists and both streams are on. Finished savers are
        /// pruned first, then each remaining one gets Save every tick; Save starts its write only
        /// once, so later calls just wait. With nothing pending and the overlay off, both streams
        /// go off until AddLabel or SetStarted turns them back on.
        /// </summary>
        private void ProcessCaptures()
        {
            if (!this.capturesDisabled && this.colorOnly)
            {
                this.pendingSaves.RemoveAll(saver => saver.IsDone());
                if (this.pendingSaves.Count > 0)
                {
                    foreach (FrameSaver saver in this.pendingSaves)
                    {
                        saver.Save(this);
                    }
                }
                else if (!this.captureEnabled)
                {
                    if (this.sensor.ColorStream.IsEnabled)
                    {
                        this.sensor.ColorStream.Disable();
                    }
                    if (this.sensor.DepthStream.IsEnabled)
                    {
                        this.sensor.DepthStream.Disable();
                    }
                }
            }
        }

        /// <summary>
        /// Draws the colour image and bones scaled from 640x480 into a box with top-left ad and
        /// size ag; an ag of 320x240 scales both axes by 0.5 before the translation and ScreenScale
        /// transform. The caller's SpriteBatch must already be begun: it is ended, restarted with
        /// this matrix, then restarted with ScreenScale.Transform() alone so the caller can go on
        /// drawing. Nothing is drawn until a sensor exists, the overlay is on and a texture has
        /// been built.
        /// </summary>
        public void MoveBetween(Vector2 ad, Vector2 ag)
        {
            if (((this.sensor != null) && this.captureEnabled) && (this.colorTexture != null))
            {
                Matrix matrix = Matrix.CreateScale(ag.X / FrameSize.X, ag.Y / FrameSize.Y, 1f) * Matrix.CreateTranslation(ad.X, ad.Y, 0f) * ScreenScale.Transform();
                this.spriteBatch.End();
                this.spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, new Matrix?(matrix));
                this.spriteBatch.Draw(this.colorTexture, Vector2.Zero, Color.White);
                foreach (Vector2[] vectorArray in this.boneLines)
                {
                    // 38 is the length of every array MapBones returns, so i walks its 19 start
                    // and end pairs.
                    for (int i = 0; i < 38; i += 2)
                    {
                        this.DrawLine(this.pixelTexture, 6f, Color.Yellow, vectorArray[i], vectorArray[i + 1]);
                    }
                }
                this.spriteBatch.End();
                this.spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, new Matrix?(ScreenScale.Transform()));
            }
        }

        /// <summary>
        /// Stretches the 1x1 texture into a rotated bar: the angle is Atan2 of end minus start, X
        /// scale is the distance, Y scale is half of ag, and origin (0, 0.5) keeps the bar centred
        /// on the line. From (0,0) to (3,4) with ag 6 gives length 5 and Y scale 3.
        /// </summary>
        private void DrawLine(Texture2D ad, float ag, Color ah, Vector2 ai, Vector2 aj)
        {
            float rotation = (float) Math.Atan2((double) (aj.Y - ai.Y), (double) (aj.X - ai.X));
            float num2 = Vector2.Distance(ai, aj);
            this.spriteBatch.Draw(ad, ai, null, ah, rotation, new Vector2(0f, 0.5f), new Vector2(num2, ag / 2f), SpriteEffects.None, 0f);
        }

        /// <summary>
        /// Rebuilds the texture each frame: the old one is disposed, convertedPixels is resized to
        /// match colorPixels, ConvertPixel runs in parallel once per pixel, and a new 640x480
        /// texture receives the bytes. For 640*480*4 = 1,228,800 bytes that is 307,200 calls, each
        /// writing only its own four bytes, so the parallel calls never overlap.
        /// </summary>
        private void UpdateColorTexture()
        {
            this.colorTexture = (Texture2D) CoreHelpers.DisposeAndClear(this.colorTexture);
            if ((this.convertedPixels == null) || (this.convertedPixels.Length != this.colorPixels.Length))
            {
                this.convertedPixels = new byte[this.colorPixels.Length];
            }
            Parallel.For(0, this.convertedPixels.Length / 4, new Action<int>(this.ConvertPixel));
            Texture2D texture = new Texture2D(MainGame.Instance().GraphicsDevice, (int) FrameSize.X, (int) FrameSize.Y, false, SurfaceFormat.Color);
            texture.SetData<byte>(this.convertedPixels);
            this.colorTexture = texture;
        }

        /// <summary>
        /// Rebuilds the bone list from every fully tracked skeleton 1.2 to 4 m away, not only the
        /// two chosen in SelectTrackedSkeletons.
        /// </summary>
        private void UpdateBones()
        {
            if (this.rawSkeletons != null)
            {
                this.boneLines.Clear();
                for (int i = 0; i < this.rawSkeletons.Length; i++)
                {
                    Skeleton skeleton = this.rawSkeletons[i];
                    if ((skeleton.TrackingState == SkeletonTrackingState.Tracked) && ((skeleton.Position.Z >= MinDepth) && (skeleton.Position.Z <= MaxDepth)))
                    {
                        this.boneLines.Add(this.MapBones(skeleton));
                    }
                }
            }
        }

        /// <summary>
        /// Maps each bone's two joints to colour-image pixels and returns them as consecutive
        /// pairs, 38 points for 19 bones. The dictionary caches each joint's point, so joints
        /// shared between chains, such as ShoulderCenter and HipCenter in three chains each, are
        /// mapped once per skeleton. Needs the coordinateMapper that UpdateSensor creates with the
        /// sensor.
        /// </summary>
        private Vector2[] MapBones(Skeleton ad)
        {
            int capacity = this.boneChains.Sum(chain => (chain.Length - 1) * 2);
            Dictionary<JointType, ColorImagePoint> dictionary = new Dictionary<JointType, ColorImagePoint>(capacity);
            Vector2[] vectorArray = new Vector2[capacity];
            int num2 = 0;
            for (int i = 0; i < this.boneChains.Length; i++)
            {
                JointType[] typeArray = this.boneChains[i];
                for (int j = 0; j < (typeArray.Length - 1); j++)
                {
                    ColorImagePoint point;
                    if (!dictionary.TryGetValue(typeArray[j], out point))
                    {
                        point = this.coordinateMapper.MapSkeletonPointToColorPoint(ad.Joints[typeArray[j]].Position, ColorImageFormat.RgbResolution640x480Fps30);
                        dictionary.Add(typeArray[j], point);
                    }
                    ColorImagePoint point2;
                    if (!dictionary.TryGetValue(typeArray[j + 1], out point2))
                    {
                        point2 = this.coordinateMapper.MapSkeletonPointToColorPoint(ad.Joints[typeArray[j + 1]].Position, ColorImageFormat.RgbResolution640x480Fps30);
                        dictionary.Add(typeArray[j + 1], point2);
                    }
                    vectorArray[num2++] = new Vector2((float) point.X, (float) point.Y);
                    vectorArray[num2++] = new Vector2((float) point2.X, (float) point2.Y);
                }
            }
            return vectorArray;
        }

        private void UpdateSensor(TimeSpan ad)
        {
            this.isStarted = false;
            // While a retry is pending, ticks only add elapsed time until RetryDelay has passed;
            // at 16 ms per tick, reaching 500 ms takes 32 ticks.
            if (this.isRetryPending)
            {
                this.retryElapsed += ad;
                if (this.retryElapsed < RetryDelay)
                {
                    return;
                }
                this.retryElapsed = TimeSpan.Zero;
                this.isRetryPending = false;
            }
            if (!this.isDisposed)
            {
                // A sensor that is no longer Connected or has stopped running is released, and a
                // new search follows in the same tick.
                if ((this.sensor != null) && ((this.sensor.Status != KinectStatus.Connected) || !this.sensor.IsRunning))
                {
                    this.ReleaseSensor();
                }
                if (this.sensor != null)
                {
                    this.isStarted = true;
                    return;
                }
                this.sensor = this.FindSensor();
                if (this.sensor != null)
                {
                    // A new sensor gets its mapper, then colour and depth streams if either mode
                    // is on, and the skeleton stream with the smoothing parameters, all before
                    // Start.
                    this.coordinateMapper = new CoordinateMapper(this.sensor);
                    // The colour stream is needed both for snapshots (colorOnly) and for the live
                    // overlay (captureEnabled), and so is depth.
                    if (this.colorOnly || this.captureEnabled)
                    {
                        this.sensor.ColorStream.Enable(ColorImageFormat.RgbResolution640x480Fps30);
                    }
                    if (this.colorOnly || this.captureEnabled)
                    {
                        this.sensor.DepthStream.Enable(DepthImageFormat.Resolution80x60Fps30);
                    }
                    TransformSmoothParameters parameters = new TransformSmoothParameters {
                        Correction = 0f,
                        JitterRadius = 0.001f,
                        MaxDeviationRadius = 0.04f,
                        Prediction = 0f,
                        Smoothing = 0f
                    };
                    this.sensor.SkeletonStream.Enable(parameters);
                    // If Start throws IOException or InvalidOperationException, the sensor is
                    // released and the retry wait begins from zero.
                    try
                    {
                        this.sensor.Start();
                        this.isStarted = true;
                    }
                    catch (IOException)
                    {
                        this.ReleaseSensor();
                        this.isRetryPending = true;
                        this.retryElapsed = TimeSpan.Zero;
                    }
                    catch (InvalidOperationException)
                    {
                        this.ReleaseSensor();
                        this.isRetryPending = true;
                        this.retryElapsed = TimeSpan.Zero;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first sensor in KinectSensor.KinectSensors whose Status is Connected, or
        /// null; a sensor whose Status read throws ObjectDisposedException is skipped.
        /// </summary>
        private KinectSensor FindSensor()
        {
            if (this.isDisposed)
            {
                return null;
            }
            foreach (KinectSensor sensor in KinectSensor.KinectSensors)
            {
                try
                {
                    if (sensor.Status == KinectStatus.Connected)
                    {
                        return sensor;
                    }
                }
                catch (ObjectDisposedException)
                {
                }
            }
            return null;
        }

        /// <summary>
        /// OpenNextFrame(0) polls without waiting; a null frame or an InvalidOperationException
        /// leaves hasColorFrame false, so Tick keeps the old texture. The frame is disposed in
        /// finally on every path.
        /// </summary>
        private void ReadColorFrame()
        {
            ColorImageFrame frame = null;
            this.hasColorFrame = false;
            try
            {
                frame = this.sensor.ColorStream.OpenNextFrame(0);
                if (frame == null)
                {
                    return;
                }
                if ((this.colorPixels == null) || (this.colorPixels.Length != frame.PixelDataLength))
                {
                    this.colorPixels = new byte[frame.PixelDataLength];
                }
                frame.CopyPixelDataTo(this.colorPixels);
                this.hasColorFrame = true;
            }
            catch (InvalidOperationException)
            {
            }
            finally
            {
                if (frame != null)
                {
                    frame.Dispose();
                }
            }
        }

        /// <summary>
        /// Same polling pattern with no flag; depthPixels keeps the last frame that was copied.
        /// </summary>
        private void ReadDepthFrame()
        {
            DepthImageFrame frame = null;
            try
            {
                frame = this.sensor.DepthStream.OpenNextFrame(0);
                if (frame != null)
                {
                    if ((this.depthPixels == null) || (this.depthPixels.Length != frame.PixelDataLength))
                    {
                        this.depthPixels = new short[frame.PixelDataLength];
                    }
                    frame.CopyPixelDataTo(this.depthPixels);
                }
            }
            catch (InvalidOperationException)
            {
            }
            finally
            {
                if (frame != null)
                {
                    frame.Dispose();
                }
            }
        }

        /// <summary>
        /// rawSkeletons is reallocated only when the frame's array length changes; hasSkeletonFrame
        /// tells Tick whether it was refreshed this tick.
        /// </summary>
        private void ReadSkeletonFrame()
        {
            SkeletonFrame frame = null;
            this.hasSkeletonFrame = false;
            try
            {
                frame = this.sensor.SkeletonStream.OpenNextFrame(0);
                if (frame != null)
                {
                    if ((this.rawSkeletons == null) || (this.rawSkeletons.Length != frame.SkeletonArrayLength))
                    {
                        this.rawSkeletons = new Skeleton[frame.SkeletonArrayLength];
                    }
                    frame.CopySkeletonDataTo(this.rawSkeletons);
                    this.hasSkeletonFrame = true;
                }
            }
            catch (InvalidOperationException)
            {
            }
            finally
            {
                if (frame != null)
                {
                    frame.Dispose();
                }
            }
        }

        /// <summary>
        /// Fetches the SpriteBatch that MoveBetween draws into. Captures stay off unless Settings2
        /// enables snapshots and the folder exists or can be created; a failed creation is logged
        /// as a warning.
        /// </summary>
        protected override void OnAttach()
        {
            base.OnAttach();
            this.spriteBatch = host.GetService<SpriteBatch>();
            this.captureFolder = CoreHelpers.GetPersonalFilePath(StringTable.TextEntry10());
            if (!Settings2.SnapshotsEnabled())
            {
                this.capturesDisabled = true;
            }
            else
            {
                this.capturesDisabled = false;
                if (!Directory.Exists(this.captureFolder))
                {
                    try
                    {
                        Directory.CreateDirectory(this.captureFolder);
                    }
                    catch (Exception exception)
                    {
                        this.capturesDisabled = true;
                        Log.LogWarning(StringTable.TextEntry11(), exception);
                    }
                }
            }
        }

        public override void LoadContent2(ContentManager ad)
        {
            base.LoadContent2(ad);
            // A 1x1 white pixel that DrawLine stretches and tints.
            this.pixelTexture = new Texture2D(MainGame.Instance().GraphicsDevice, 1, 1, false, SurfaceFormat.Color);
            this.pixelTexture.SetData<Color>(new Color[] { Color.White });
        }

        /// <summary>
        /// The colour texture is rebuilt on the next colour frame, but the pixel texture only by
        /// LoadContent2.
        /// </summary>
        public override void UnloadContent()
        {
            this.colorTexture = (Texture2D) CoreHelpers.DisposeAndClear(this.colorTexture);
            this.pixelTexture = (Texture2D) CoreHelpers.DisposeAndClear(this.pixelTexture);
            base.UnloadContent();
        }

        public override void Dispose()
        {
            // isDisposed is set first so Tick, SetStarted, SetLocked and FindSensor stop touching
            // the sensor; the sensor is stopped before it is disposed.
            this.isDisposed = true;
            this.isStarted = false;
            this.pixelTexture = (Texture2D) CoreHelpers.DisposeAndClear(this.pixelTexture);
            this.colorTexture = (Texture2D) CoreHelpers.DisposeAndClear(this.colorTexture);
            if (this.sensor != null)
            {
                this.sensor.Stop();
                this.sensor.Dispose();
                this.sensor = null;
            }
            base.Dispose();
        }

        /// <summary>
        /// The blank root skeleton made in the constructor.
        /// </summary>
        public IPositioned Options()
        {
            return this.rootSkeleton;
        }

        /// <summary>
        /// Each of these factory methods returns a new detector on every call, so callers never
        /// share detector state; only ArmAngleTracker and SwipeDetector receive this tracker.
        /// </summary>
        public IUpdatable Timer()
        {
            return new HandsTogetherDetector();
        }

        public IUpdatable Sounds()
        {
            return new ArmRaiseDetector();
        }

        public IUpdatable Animations()
        {
            return new JointAngleChecker();
        }

        public IInteractive Input()
        {
            return new MotionStabilityDetector();
        }

        public IGameScreen Output()
        {
            return new PostureMonitor();
        }

        public IClickable Result()
        {
            return new PoseHoldDetector();
        }

        public IOffsetAdjustable Bounds()
        {
            return new ArmAngleTracker(this);
        }

        public IContentSlot Effects()
        {
            return new SwipeDetector(this);
        }

        /// <summary>
        /// Sets captureMode to SaveRequested and stamps saveRequestedAt with the UTC time.
        /// </summary>
        public void SetLabel(string ad)
        {
            this.captureMode = CaptureMode.SaveRequested;
            this.saveRequestedAt = DateTime.UtcNow;
        }

        public void ShowLabel(string ad)
        {
        }

        /// <summary>
        /// For pixel ad, swaps the first and third bytes of its 4-byte group and sets the fourth to
        /// 255, turning the sensor's blue-green-red order into the red-green-blue-alpha order of
        /// the Color texture; pixel 2 covers bytes 8 to 11.
        /// </summary>
        private void ConvertPixel(int ad)
        {
            int index = ad * 4;
            this.convertedPixels[index] = this.colorPixels[index + 2];
            this.convertedPixels[index + 1] = this.colorPixels[index + 1];
            this.convertedPixels[index + 2] = this.colorPixels[index];
            this.convertedPixels[index + 3] = 0xff;
        }

        /// <summary>
        /// Wait after a failed Start before searching again.
        /// </summary>
        private static readonly TimeSpan RetryDelay = TimeSpan.FromMilliseconds(500D);
        /// <summary>
        /// Matches the 640x480 colour format; used for the texture size, the MoveBetween scale and
        /// Position.
        /// </summary>
        private static readonly Vector2 FrameSize = new Vector2(640f, 480f);
        private static readonly Vector2 DepthFrameSize = new Vector2(80f, 60f);
        private static int instanceCount;

        /// <summary>
        /// Orders skeletons by Position.Z, nearest first: Z 1.5 against 2.0 gives -1.
        /// </summary>
        private class SkeletonDepthComparer : IComparer<Skeleton>
        {
            public int Compare(Skeleton ad, Skeleton ag)
            {
                return Math.Sign((float) (ad.Position.Z - ag.Position.Z));
            }
        }

        /// <summary>
        /// One pending JPEG snapshot: Save starts the write once and isDone lets ProcessCaptures
        /// drop it. The flags are volatile because WriteBitmap is handed to TaskRunner and sets
        /// isDone outside Save.
        /// </summary>
        private class FrameSaver
        {
            private readonly string path;
            private volatile bool isDone;
            private volatile bool isStarted;

            public bool IsDone()
            {
                return this.isDone;
            }

            public FrameSaver(string ad)
            {
                this.path = ad;
                this.isDone = false;
                this.isStarted = false;
            }

            /// <summary>
            /// Starts nothing once started or done; if no colour frame has arrived yet, the saver
            /// stays pending and is tried again on the next tick.
            /// </summary>
            public void Save(SkeletonTracker ad)
            {
                if (!this.isDone && !this.isStarted)
                {
                    if (ad.colorPixels != null)
                    {
                        this.isStarted = true;
                        // A copy of the colour buffer is passed, so the next colour frame can't
                        // write into it while the writer reads it.
                        TaskRunner.QueueWithState(new Action<object>(this.WriteBitmap), new object[] { ad.colorPixels.Clone(), ColorImageFormat.RgbResolution640x480Fps30 });
                    }
                }
            }

            /// <summary>
            /// Unpacks the cloned bytes and the format and picks the bitmap size for that format.
            /// It copies the bytes unchanged into Format32bppArgb memory, which is stored blue,
            /// green, red, alpha like the sensor's data, forces alpha to 255 and saves a JPEG,
            /// replacing any file at the path. An exception is logged, and the saver is still
            /// marked done.
            /// </summary>
            private void WriteBitmap(object ad)
            {
                byte[] pixels = (byte[]) ((object[]) ad)[0];
                ColorImageFormat format = (ColorImageFormat) ((object[]) ad)[1];
                try
                {
                    Bitmap bitmap;
                    switch (format)
                    {
                        case ColorImageFormat.RgbResolution640x480Fps30:
                            bitmap = new Bitmap(640, 480);
                            break;

                        case ColorImageFormat.RgbResolution1280x960Fps12:
                            bitmap = new Bitmap(0x500, 960);
                            break;

                        default:
                            return;
                    }
                    BitmapData bitmapdata = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                    Parallel.For(0, pixels.Length / 4, pixelIndex =>
                    {
                        int num2 = pixelIndex * 4;
                        Marshal.WriteByte(bitmapdata.Scan0, num2, pixels[num2]);
                        Marshal.WriteByte(bitmapdata.Scan0, num2 + 1, pixels[num2 + 1]);
                        Marshal.WriteByte(bitmapdata.Scan0, num2 + 2, pixels[num2 + 2]);
                        Marshal.WriteByte(bitmapdata.Scan0, num2 + 3, 0xff);
                    });
                    bitmap.UnlockBits(bitmapdata);
                    using (FileStream stream = new FileStream(this.path, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        bitmap.Save(stream, ImageFormat.Jpeg);
                    }
                }
                catch (Exception exception)
                {
                    Log.LogError(StringTable.TextEntry12(), exception);
                }
                this.isDone = true;
            }
        }

        /// <summary>
        /// Only SetLabel sets a value here; Stopped blocks SetStarted and SetLocked.
        /// </summary>
        private enum CaptureMode
        {
            Idle,
            SaveRequested,
            Stopped
        }
    }
}
