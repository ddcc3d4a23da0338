// Stand-in for NAudio's Mp3FileReader (Windows-only in NAudio): a WaveStream of IEEE float samples
// whose MP3 decoding is handed on to the served NLayer package.
using System;
using System.IO;
using NLayer;

namespace NAudio.Wave
{
    public class Mp3FileReader : WaveStream
    {
        private readonly MpegFile mpeg;
        private readonly WaveFormat format;
        private float[] samples = new float[0];

        public Mp3FileReader(Stream stream)
        {
            mpeg = new MpegFile(stream);
            format = WaveFormat.CreateIeeeFloatWaveFormat(mpeg.SampleRate, mpeg.Channels);
        }

        public override WaveFormat WaveFormat => format;

        // NLayer counts the decoded data in bytes of 32-bit float samples, as this stream does.
        public override long Length => mpeg.Length;

        public override long Position
        {
            get => mpeg.Position;
            set => mpeg.Position = value;
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            int wanted = count / 4;
            if (samples.Length < wanted)
            {
                samples = new float[wanted];
            }

            int read = mpeg.ReadSamples(samples, 0, wanted);
            Buffer.BlockCopy(samples, 0, buffer, offset, read * 4);
            return read * 4;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                mpeg.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
