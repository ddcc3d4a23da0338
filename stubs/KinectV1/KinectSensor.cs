// Stand-in for the Kinect SDK v1 sensor (Microsoft.Kinect.KinectSensor), a device. With the setting
// KINECT_V1_RECORDING naming a recorded skeleton file, KinectSensors lists one sensor that plays that file
// back, one frame per poll; it is connected while the file exists. Colour and depth frames are blank.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Kinect
{
    public enum KinectStatus
    {
        Undefined,
        Disconnected,
        Connected,
        Initializing,
        Error,
        NotPowered,
        NotReady,
        DeviceNotGenuine,
        DeviceNotSupported,
        InsufficientBandwidth
    }

    public enum ColorImageFormat
    {
        Undefined,
        RgbResolution640x480Fps30,
        RgbResolution1280x960Fps12
    }

    public enum DepthImageFormat
    {
        Undefined,
        Resolution80x60Fps30 = 3
    }

    public class KinectSensor : IDisposable
    {
        public const string RecordingSetting = "KINECT_V1_RECORDING";
        private readonly string recordingPath;

        private KinectSensor(string recordingPath)
        {
            this.recordingPath = recordingPath;
            ColorStream = new ColorImageStream(this);
            DepthStream = new DepthImageStream(this);
            SkeletonStream = new SkeletonStream(this);
        }

        /// <summary>
        /// One sensor for the recording the setting names, none without the setting.
        /// </summary>
        public static IReadOnlyList<KinectSensor> KinectSensors
        {
            get
            {
                string path = Environment.GetEnvironmentVariable(RecordingSetting);
                return string.IsNullOrEmpty(path) ? new KinectSensor[0] : new[] { new KinectSensor(path) };
            }
        }

        public KinectStatus Status => File.Exists(recordingPath) ? KinectStatus.Connected : KinectStatus.Disconnected;

        public bool IsRunning { get; private set; }

        public ColorImageStream ColorStream { get; }

        public DepthImageStream DepthStream { get; }

        public SkeletonStream SkeletonStream { get; }

        /// <summary>
        /// Reads the recording; a missing or malformed file throws IOException, as a busy device does.
        /// </summary>
        public void Start()
        {
            SkeletonStream.Load(SkeletonRecording.Read(recordingPath));
            IsRunning = true;
        }

        public void Stop()
        {
            IsRunning = false;
        }

        public void Dispose()
        {
            Stop();
        }

        internal void CheckRunning(bool enabled)
        {
            if (!IsRunning || !enabled)
            {
                throw new InvalidOperationException();
            }
        }
    }

    public class ColorImageStream
    {
        private readonly KinectSensor sensor;
        private ColorImageFormat format;

        internal ColorImageStream(KinectSensor sensor)
        {
            this.sensor = sensor;
        }

        public bool IsEnabled { get; private set; }

        public void Enable(ColorImageFormat format)
        {
            this.format = format;
            IsEnabled = true;
        }

        public void Disable()
        {
            IsEnabled = false;
        }

        public ColorImageFrame OpenNextFrame(int millisecondsWait)
        {
            sensor.CheckRunning(IsEnabled);
            int pixels = format == ColorImageFormat.RgbResolution1280x960Fps12 ? 1280 * 960 : 640 * 480;
            return new ColorImageFrame(pixels * 4);
        }
    }

    public class DepthImageStream
    {
        private readonly KinectSensor sensor;

        internal DepthImageStream(KinectSensor sensor)
        {
            this.sensor = sensor;
        }

        public bool IsEnabled { get; private set; }

        public void Enable(DepthImageFormat format)
        {
            IsEnabled = true;
        }

        public void Disable()
        {
            IsEnabled = false;
        }

        public DepthImageFrame OpenNextFrame(int millisecondsWait)
        {
            sensor.CheckRunning(IsEnabled);
            return new DepthImageFrame(80 * 60);
        }
    }

    public class SkeletonStream
    {
        private readonly KinectSensor sensor;
        private List<Skeleton[]> frames = new List<Skeleton[]>();
        private int next;

        internal SkeletonStream(KinectSensor sensor)
        {
            this.sensor = sensor;
        }

        public bool IsEnabled { get; private set; }

        public void Enable(TransformSmoothParameters parameters)
        {
            IsEnabled = true;
        }

        internal void Load(List<Skeleton[]> recorded)
        {
            frames = recorded;
            next = 0;
        }

        /// <summary>
        /// The next recorded frame; after the last one the recording starts again. An empty recording
        /// gives no frame.
        /// </summary>
        public SkeletonFrame OpenNextFrame(int millisecondsWait)
        {
            sensor.CheckRunning(IsEnabled);
            if (frames.Count == 0)
            {
                return null;
            }
            Skeleton[] frame = frames[next];
            next = (next + 1) % frames.Count;
            return new SkeletonFrame(frame);
        }
    }

    /// <summary>
    /// A blank image: every pixel zero.
    /// </summary>
    public abstract class ImageFrame<T> : IDisposable
    {
        internal ImageFrame(int length)
        {
            PixelDataLength = length;
        }

        public int PixelDataLength { get; }

        public void CopyPixelDataTo(T[] pixelData)
        {
            Array.Clear(pixelData, 0, PixelDataLength);
        }

        public void Dispose()
        {
        }
    }

    public class ColorImageFrame : ImageFrame<byte>
    {
        internal ColorImageFrame(int length) : base(length)
        {
        }
    }

    public class DepthImageFrame : ImageFrame<short>
    {
        internal DepthImageFrame(int length) : base(length)
        {
        }
    }

    public class SkeletonFrame : IDisposable
    {
        private readonly Skeleton[] skeletons;

        internal SkeletonFrame(Skeleton[] skeletons)
        {
            this.skeletons = skeletons;
        }

        public int SkeletonArrayLength => skeletons.Length;

        /// <summary>
        /// Fills every slot with a copy of the recorded skeleton, so a caller keeping one never sees it
        /// change.
        /// </summary>
        public void CopySkeletonDataTo(Skeleton[] skeletonData)
        {
            for (int i = 0; i < skeletons.Length; i++)
            {
                skeletonData[i] = SkeletonRecording.Copy(skeletons[i]);
            }
        }

        public void Dispose()
        {
        }
    }

    public struct ColorImagePoint
    {
        public int X { get; set; }

        public int Y { get; set; }
    }

    public class CoordinateMapper
    {
        // The colour camera's focal length in pixels at 640x480.
        private const float FocalLength = 531.15f;

        public CoordinateMapper(KinectSensor sensor)
        {
        }

        /// <summary>
        /// Projects a camera-space point onto the (mirrored) colour image through a pinhole camera at the
        /// sensor; the 1280x960 image doubles every length.
        /// </summary>
        public ColorImagePoint MapSkeletonPointToColorPoint(SkeletonPoint point, ColorImageFormat format)
        {
            float scale = format == ColorImageFormat.RgbResolution1280x960Fps12 ? 2f : 1f;
            return new ColorImagePoint
            {
                X = (int)(scale * (320f + FocalLength * point.X / point.Z)),
                Y = (int)(scale * (240f - FocalLength * point.Y / point.Z))
            };
        }
    }
}
