// Stand-in for the Kinect SDK v2 sensor (Microsoft.Kinect 2.0: KinectSensor, the colour, depth and
// body frame sources (here one generic FrameSource), readers and frames, FrameDescription,
// CoordinateMapper), a device. With the setting KINECT_V2_RECORDING naming a recorded body file, the
// opened sensor is available while the file exists and plays it back, one body frame per poll;
// colour and depth frames are blank. With no setting, or a file that can't be read, the sensor is
// never available and gives no frames.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Kinect
{
    public enum ColorImageFormat
    {
        None, Rgba, Yuv, Bgra, Bayer, Yuy2
    }

    public sealed class FrameDescription
    {
        internal FrameDescription(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }

        public int Height { get; }
    }

    public sealed class KinectSensor
    {
        public const string RecordingSetting = "KINECT_V2_RECORDING";
        internal const int BodyCount = BodyFileReader.Slots;
        private static KinectSensor defaultSensor;
        private string recordingPath;
        private List<RecordedPlayer[]> recording;

        private KinectSensor()
        {
            ColorFrameSource = new FrameSource<ColorFrameReader>(new FrameDescription(1920, 1080), () => new ColorFrameReader(this));
            DepthFrameSource = new FrameSource<DepthFrameReader>(new FrameDescription(512, 424), () => new DepthFrameReader(this));
            BodyFrameSource = new FrameSource<BodyFrameReader>(null, () => new BodyFrameReader(this));
            CoordinateMapper = new CoordinateMapper();
        }

        /// <summary>The one sensor; as with the SDK it exists whether or not a device is there.</summary>
        public static KinectSensor GetDefault()
        {
            return defaultSensor ?? (defaultSensor = new KinectSensor());
        }

        public bool IsAvailable => recording != null && File.Exists(recordingPath);

        public FrameSource<ColorFrameReader> ColorFrameSource { get; }

        public FrameSource<DepthFrameReader> DepthFrameSource { get; }

        public FrameSource<BodyFrameReader> BodyFrameSource { get; }

        public CoordinateMapper CoordinateMapper { get; }

        /// <summary>Reads the recording the setting names; one that can't be read leaves the sensor unavailable.</summary>
        public void Open()
        {
            recordingPath = Environment.GetEnvironmentVariable(RecordingSetting);
            try
            {
                recording = string.IsNullOrEmpty(recordingPath) ? null : BodyRecording.Read(recordingPath);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                recording = null;
            }
        }

        public void Close()
        {
            recording = null;
        }

        /// <summary>The recorded frame at a poll count; after the last one the recording starts again.</summary>
        internal RecordedPlayer[] BodiesAt(long poll)
        {
            return recording.Count == 0 ? null : recording[(int)(poll % recording.Count)];
        }
    }

    /// <summary>What the three readers share: each poll of an available sensor gives the next frame.</summary>
    public abstract class FrameReader<TFrame> : IDisposable where TFrame : class
    {
        private readonly KinectSensor sensor;
        private readonly Func<long, TFrame> makeFrame;
        private long polls;
        private bool disposed;

        internal FrameReader(KinectSensor sensor, Func<long, TFrame> makeFrame)
        {
            this.sensor = sensor;
            this.makeFrame = makeFrame;
        }

        /// <summary>The next frame, or null when the sensor gives none.</summary>
        public TFrame AcquireLatestFrame()
        {
            return disposed || !sensor.IsAvailable ? null : makeFrame(polls++);
        }

        public void Dispose()
        {
            disposed = true;
        }
    }

    /// <summary>A source of one kind of frame: its size and its readers.</summary>
    public sealed class FrameSource<TReader>
    {
        private readonly Func<TReader> open;

        internal FrameSource(FrameDescription description, Func<TReader> open)
        {
            FrameDescription = description;
            this.open = open;
        }

        public FrameDescription FrameDescription { get; }

        public TReader OpenReader()
        {
            return open();
        }
    }

    public abstract class ImageFrame : IDisposable
    {
        internal ImageFrame(FrameDescription description)
        {
            FrameDescription = description;
        }

        public FrameDescription FrameDescription { get; }

        public void Dispose()
        {
        }
    }

    public sealed class ColorFrameReader : FrameReader<ColorFrame>
    {
        internal ColorFrameReader(KinectSensor sensor) : base(sensor, poll => new ColorFrame(sensor.ColorFrameSource.FrameDescription))
        {
        }
    }

    /// <summary>A blank colour frame: black, opaque.</summary>
    public sealed class ColorFrame : ImageFrame
    {
        internal ColorFrame(FrameDescription description) : base(description)
        {
        }

        public void CopyConvertedFrameDataToArray(byte[] frameData, ColorImageFormat colorFormat)
        {
            int length = FrameDescription.Width * FrameDescription.Height * 4;
            Array.Clear(frameData, 0, length);
            for (int i = 3; i < length; i += 4)
            {
                frameData[i] = 0xFF;
            }
        }
    }

    public sealed class DepthFrameReader : FrameReader<DepthFrame>
    {
        internal DepthFrameReader(KinectSensor sensor) : base(sensor, poll => new DepthFrame(sensor.DepthFrameSource.FrameDescription))
        {
        }
    }

    /// <summary>A blank depth frame: no depth at any pixel.</summary>
    public sealed class DepthFrame : ImageFrame
    {
        internal DepthFrame(FrameDescription description) : base(description)
        {
        }

        public void CopyFrameDataToArray(ushort[] frameData)
        {
            Array.Clear(frameData, 0, FrameDescription.Width * FrameDescription.Height);
        }
    }

    public sealed class BodyFrameReader : FrameReader<BodyFrame>
    {
        internal BodyFrameReader(KinectSensor sensor) : base(sensor, poll => BodyFrame.At(sensor, poll))
        {
        }
    }

    public sealed class BodyFrame : IDisposable
    {
        private readonly RecordedPlayer[] recorded;

        internal BodyFrame(int bodyCount, RecordedPlayer[] recorded)
        {
            BodyCount = bodyCount;
            this.recorded = recorded;
        }

        public int BodyCount { get; }

        /// <summary>The recorded frame at a poll count, or null for an empty recording.</summary>
        internal static BodyFrame At(KinectSensor sensor, long poll)
        {
            RecordedPlayer[] bodies = sensor.BodiesAt(poll);
            return bodies == null ? null : new BodyFrame(KinectSensor.BodyCount, bodies);
        }

        /// <summary>Fills every slot: the recorded bodies first, the rest untracked.</summary>
        public void GetAndRefreshBodyData(IList<Body> bodies)
        {
            for (int i = 0; i < bodies.Count; i++)
            {
                if (bodies[i] == null)
                {
                    bodies[i] = new Body();
                }
                bodies[i].Refresh(i < recorded.Length ? recorded[i] : null);
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Maps camera space to the 1920x1080 colour image through a pinhole model of the colour camera
    /// (focal length about 1081 pixels, centre of the image).
    /// </summary>
    public sealed class CoordinateMapper
    {
        private const float Focal = 1081.37f;
        private const float CentreX = 959.5f;
        private const float CentreY = 539.5f;

        internal CoordinateMapper()
        {
        }

        public void MapCameraPointsToColorSpace(CameraSpacePoint[] cameraPoints, ColorSpacePoint[] colorPoints)
        {
            for (int i = 0; i < cameraPoints.Length; i++)
            {
                CameraSpacePoint p = cameraPoints[i];
                colorPoints[i] = p.Z <= 0f
                    ? new ColorSpacePoint { X = float.NegativeInfinity, Y = float.NegativeInfinity }
                    : new ColorSpacePoint { X = CentreX + Focal * p.X / p.Z, Y = CentreY - Focal * p.Y / p.Z };
            }
        }
    }
}
