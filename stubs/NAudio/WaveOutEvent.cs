// Stand-in for NAudio's WaveOutEvent (Windows audio output, a device). It plays nowhere: a background
// thread reads the provider in real time, as the sound card would, and raises PlaybackStopped at the end.
using System;
using System.Diagnostics;
using System.Threading;

namespace NAudio.Wave
{
    public class WaveOutEvent : IWavePlayer
    {
        private readonly object gate = new object();
        private IWaveProvider provider;
        private Thread thread;
        private volatile PlaybackState state = PlaybackState.Stopped;

        public event EventHandler<StoppedEventArgs> PlaybackStopped;

        public PlaybackState PlaybackState => state;

        public float Volume { get; set; } = 1f;

        public WaveFormat OutputWaveFormat => provider?.WaveFormat;

        public void Init(IWaveProvider waveProvider)
        {
            provider = waveProvider;
        }

        /// <summary>
        /// Play without Init ends with a null-provider error reported through PlaybackStopped;
        /// NAudio's WaveOutEvent throws here instead.
        /// </summary>
        public void Play()
        {
            lock (gate)
            {
                if (state == PlaybackState.Playing)
                {
                    return;
                }

                bool start = state == PlaybackState.Stopped;
                state = PlaybackState.Playing;
                if (start)
                {
                    thread = new Thread(PlaybackLoop) { IsBackground = true };
                    thread.Start();
                }
            }
        }

        public void Pause()
        {
            lock (gate)
            {
                if (state == PlaybackState.Playing)
                {
                    state = PlaybackState.Paused;
                }
            }
        }

        public void Stop()
        {
            state = PlaybackState.Stopped;
            var running = thread;
            if (running != null && running != Thread.CurrentThread)
            {
                running.Join();
            }
        }

        public void Dispose()
        {
            Stop();
        }

        private void PlaybackLoop()
        {
            Exception error = null;
            try
            {
                var format = provider.WaveFormat;
                // Blocks of 100 ms, read at the pace the audio would play.
                var buffer = new byte[Math.Max(format.BlockAlign, format.AverageBytesPerSecond / 10 / format.BlockAlign * format.BlockAlign)];
                var clock = Stopwatch.StartNew();
                double played = 0;
                while (state != PlaybackState.Stopped)
                {
                    if (state == PlaybackState.Paused)
                    {
                        Thread.Sleep(10);
                        clock.Restart();
                        played = 0;
                        continue;
                    }

                    int read = provider.Read(buffer.AsSpan());
                    if (read <= 0)
                    {
                        break;
                    }

                    played += (double)read / format.AverageBytesPerSecond;
                    int wait = (int)(played * 1000 - clock.ElapsedMilliseconds);
                    if (wait > 0)
                    {
                        Thread.Sleep(wait);
                    }
                }
            }
            catch (Exception e)
            {
                error = e;
            }

            state = PlaybackState.Stopped;
            // Raised on the playback thread; NAudio posts it to the SynchronizationContext current
            // at construction, when there is one.
            PlaybackStopped?.Invoke(this, new StoppedEventArgs(error));
        }
    }
}
