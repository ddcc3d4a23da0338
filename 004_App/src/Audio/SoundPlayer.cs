/*
 * Plays one WaveStream through a WaveOutEvent output in one of two modes chosen at construction.
 * Theme.Space wraps the source in LoopingWaveStream, so playback repeats until the player is
 * disposed. Theme.City plays the stream once and then disposes itself when the output's
 * PlaybackStopped fires. Dispose tears down in a fixed order: stop, release the output, release
 * the stream, then raise the `stopped` event. SoundClip relies on that last step to drop the
 * player from its list. After disposal, every control method does nothing and State reports
 * ScreenMode.Kiosk.
 */
using NAudio.Wave;
using System;
using System.Threading;
using App.Strings;

namespace Audio
{
    internal class SoundPlayer : IDisposable
    {
        private readonly object syncRoot;
        private readonly WaveStream stream;
        private readonly IWavePlayer output;
        private readonly Theme mode;
        private bool disposed;
        private EventHandler stopped;

        /// <summary>
        /// Forwards format, length and position to the source, and only changes Read so that
        /// reaching the end rewinds to the start.
        /// </summary>
        private class LoopingWaveStream : WaveStream
        {
            private readonly WaveStream source;

            public override WaveFormat WaveFormat
            {
                get
                {
                    return this.source.WaveFormat;
                }
            }

            public override long Length
            {
                get
                {
                    return this.source.Length;
                }
            }

            public override long Position
            {
                get
                {
                    return this.source.Position;
                }
                set
                {
                    this.source.Position = value;
                }
            }

            public LoopingWaveStream(WaveStream source)
            {
                this.source = source;
            }

            /// <summary>
            /// Example: with count 4096 and 1000 bytes left in the source, the first read returns
            /// 1000. The next returns 0, so the source rewinds to 0, and a further read fills the
            /// remaining 3096 bytes from the start. An empty source returns 0 with Position already
            /// 0, which breaks the loop instead of spinning forever.
            /// </summary>
            public override int Read(byte[] buffer, int offset, int count)
            {
                int total = 0;
                while (total < count)
                {
                    int read = this.source.Read(buffer, offset + total, count - total);
                    if (read == 0)
                    {
                        if (this.source.Position == 0L)
                        {
                            break;
                        }

                        this.source.Position = 0L;
                    }

                    total += read;
                }

                return total;
            }
        }

        /// <summary>
        /// Lock-free add: it combines the handler into the value it last read and swaps the result
        /// in only if `stopped` still holds that value. Otherwise it retries with the newer value,
        /// so a concurrent add or remove is never lost.
        /// </summary>
        public void AddStoppedHandler(EventHandler handler)
        {
            EventHandler current = this.stopped;
            EventHandler previous;
            do
            {
                previous = current;
                EventHandler value = (EventHandler)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange<EventHandler>(ref this.stopped, value, previous);
            }
            while ((object)current != previous);
        }

        /// <summary>
        /// Same compare-and-swap retry as AddStoppedHandler, with Delegate.Remove in place of
        /// Combine.
        /// </summary>
        public void RemoveStoppedHandler(EventHandler handler)
        {
            EventHandler current = this.stopped;
            EventHandler previous;
            do
            {
                previous = current;
                EventHandler value = (EventHandler)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange<EventHandler>(ref this.stopped, value, previous);
            }
            while ((object)current != previous);
        }

        /// <summary>
        /// The output is initialised with the stream as built, looping or not, so mode cannot
        /// change afterwards.
        /// </summary>
        public SoundPlayer(WaveStream source, Theme mode)
        {
            this.syncRoot = new object();
            this.disposed = false;
            this.mode = mode;
            if (mode == Theme.Space)
            {
                this.stream = new SoundPlayer.LoopingWaveStream(source);
            }
            else
            {
                this.stream = source;
            }

            this.output = new WaveOutEvent();
            this.output.Init(this.stream);
            // Only once-mode players listen for PlaybackStopped. A looping stream never runs out,
            // so its player ends only when disposed from outside.
            if (mode == Theme.City)
            {
                this.output.PlaybackStopped += new EventHandler<StoppedEventArgs>(this.OnPlaybackStopped);
            }
        }

        public void Play()
        {
            if (!this.disposed)
            {
                this.output.Play();
            }
        }

        public void Stop()
        {
            if (!this.disposed)
            {
                this.output.Stop();
            }
        }

        public void Pause()
        {
            if (!this.disposed)
            {
                this.output.Pause();
            }
        }

        /// <summary>
        /// Calls Play on the output; NAudio's WaveOutEvent continues a paused output from its
        /// current position.
        /// </summary>
        public void Resume()
        {
            if (!this.disposed)
            {
                this.output.Play();
            }
        }

        /// <summary>
        /// Maps the output's PlaybackState: Playing gives Windowed, Paused gives Fullscreen and
        /// Stopped gives Borderless. Any other value throws NotSupportedException.
        /// </summary>
        public ScreenMode State
        {
            get
            {
                if (this.disposed)
                {
                    return ScreenMode.Kiosk;
                }

                PlaybackState playbackState = this.output.PlaybackState;
                if (playbackState != PlaybackState.Stopped)
                {
                    if (playbackState == PlaybackState.Playing)
                    {
                        return ScreenMode.Windowed;
                    }

                    if (playbackState == PlaybackState.Paused)
                    {
                        return ScreenMode.Fullscreen;
                    }

                    throw new NotSupportedException();
                }

                return ScreenMode.Borderless;
            }
        }

        private void OnPlaybackStopped(object sender, StoppedEventArgs e)
        {
            if (this.mode == Theme.City)
            {
                this.Dispose();
            }
        }

        /// <summary>
        /// The lock makes the check and the setting of `disposed` one step, so when Dispose is
        /// called more than once, as from OnPlaybackStopped and from an owner, teardown runs a
        /// single time.
        /// </summary>
        public void Dispose()
        {
            lock (this.syncRoot)
            {
                if (!this.disposed)
                {
                    this.disposed = true;
                    if (this.mode == Theme.City || this.mode == Theme.Space)
                    {
                        this.output.PlaybackStopped -= new EventHandler<StoppedEventArgs>(this.OnPlaybackStopped);
                    }

                    // Stop is called only while the output is not already stopped. The output is
                    // then released before the stream it reads from.
                    if (this.output.PlaybackState != PlaybackState.Stopped)
                    {
                        CoreHelpers.InvokeSafely(new Action(this.StopOutput), StringTable.StopPlaybackOperation());
                    }

                    CoreHelpers.InvokeSafely(new Action(this.DisposeOutput), StringTable.DisposeOutputOperation());
                    CoreHelpers.InvokeSafely(new Action(this.DisposeStream), StringTable.DisposeStreamOperation());
                    // Raised last, after all resources are released, so a handler such as
                    // SoundClip.OnPlayerStopped sees a fully disposed player.
                    EventHandler eventHandler = this.stopped;
                    if (eventHandler != null)
                    {
                        eventHandler(this, EventArgs.Empty);
                    }
                }
            }
        }

        private void StopOutput()
        {
            this.output.Stop();
        }

        private void DisposeOutput()
        {
            this.output.Dispose();
        }

        private void DisposeStream()
        {
            this.stream.Dispose();
        }
    }
}
