/*
 * Holds one sound file's bytes in memory and starts any number of overlapping SoundPlayer
 * instances from them. Each Play decodes a fresh copy of the bytes, as MP3 when the format is
 * AudioState.On and as WAVE otherwise. It wraps the decoded stream in a WaveChannel32 for volume
 * and pan and registers the new player in `players`. A player's stopped event, raised from its own
 * Dispose, removes it from that list. For that reason, every loop that disposes players iterates
 * over a snapshot taken with ToArray. State reports one value for the whole group of live players.
 */
using NAudio.Wave;
using System;
using System.Collections.Generic;
using System.IO;
using App.Strings;

namespace Audio
{
    public class SoundClip : IDisposable
    {
        private readonly List<SoundPlayer> players;
        private readonly AudioState format;
        private readonly MemoryStream data;
        private bool disposed;
        private DateTime lastPlayed;
        private string path;

        public void Play(bool playOnce = false, float volume = 1f, float pan = 0f)
        {
            if (this.disposed)
            {
                return;
            }

            // Calls that arrive less than 0.01 s (10 ms) after the last accepted call are dropped.
            // Because lastPlayed starts at DateTime.MinValue, the first call always passes.
            DateTime now = DateTime.Now;
            if ((now - this.lastPlayed).TotalSeconds < 0.01)
            {
                return;
            }

            this.lastPlayed = now;
            // Each reader gets its own copy of the bytes, so overlapping players never share a
            // stream Position.
            this.data.Position = 0L;
            MemoryStream copy = new MemoryStream((int)this.data.Length);
            this.data.CopyTo(copy);
            copy.Position = 0L;
            WaveStream reader = null;
            if (this.format == AudioState.On)
            {
                CoreHelpers.InvokeSafely(() => reader = new Mp3FileReader(copy), StringTable.DecodeMp3Operation());
            }
            else
            {
                CoreHelpers.InvokeSafely(() => reader = new WaveFileReader(copy), StringTable.DecodeWaveOperation());
            }

            // A null reader means no decoder was created, and the call ends without playing
            // anything.
            if (reader != null)
            {
                WaveStream channel = new WaveChannel32(reader, volume, pan)
                {
                    PadWithZeroes = false
                };

                // playOnce true gives Theme.City, which SoundPlayer plays once and then disposes
                // itself. false gives Theme.Space, which SoundPlayer wraps in a looping stream.
                Theme mode = (playOnce ? Theme.City : Theme.Space);
                try
                {
                    SoundPlayer player = new SoundPlayer(channel, mode);
                    this.players.Add(player);
                    player.AddStoppedHandler(new EventHandler(this.OnPlayerStopped));
                    player.Play();
                }
                catch (Exception ex)
                {
                    Log.LogWarning(ex);
                }
            }
        }

        public void Pause()
        {
            if (this.disposed)
            {
                return;
            }

            // Pauses only the players whose State is ScreenMode.Windowed, which SoundPlayer
            // reports while its output is Playing.
            foreach (SoundPlayer player in this.players.ToArray())
            {
                if (player.State == ScreenMode.Windowed)
                {
                    player.Pause();
                }
            }
        }

        public void Resume()
        {
            if (this.disposed)
            {
                return;
            }

            // Resumes only the players in ScreenMode.Fullscreen, the state SoundPlayer reports for
            // a Paused output.
            foreach (SoundPlayer player in this.players.ToArray())
            {
                if (player.State == ScreenMode.Fullscreen)
                {
                    player.Resume();
                }
            }
        }

        public void StopAll()
        {
            if (this.disposed)
            {
                return;
            }

            // Each Dispose raises the player's stopped event, and OnPlayerStopped then removes
            // that player from `players`.
            foreach (SoundPlayer player in this.players.ToArray())
            {
                player.Dispose();
            }
        }

        /// <summary>
        /// Gives Kiosk when disposed and Borderless with no players. Otherwise Windowed wins as
        /// soon as any player is Windowed, then Fullscreen if any player is. For example,
        /// [Borderless, Fullscreen] gives Fullscreen, while [Fullscreen, Windowed] gives Windowed.
        /// </summary>
        public ScreenMode State
        {
            get
            {
                if (this.disposed)
                {
                    return ScreenMode.Kiosk;
                }

                SoundPlayer[] array = this.players.ToArray();
                if (array.Length == 0)
                {
                    return ScreenMode.Borderless;
                }

                bool paused = false;
                for (int i = 0; i < array.Length; i++)
                {
                    if (array[i].State == ScreenMode.Windowed)
                    {
                        return ScreenMode.Windowed;
                    }

                    if (array[i].State == ScreenMode.Fullscreen)
                    {
                        paused = true;
                    }
                }

                if (!paused)
                {
                    return ScreenMode.Borderless;
                }

                return ScreenMode.Fullscreen;
            }
        }

        /// <summary>
        /// Runs from SoundPlayer.Dispose, and it unhooks itself so the player keeps no reference
        /// back to this clip.
        /// </summary>
        private void OnPlayerStopped(object sender, EventArgs e)
        {
            SoundPlayer player = (SoundPlayer)sender;
            this.players.Remove(player);
            player.RemoveStoppedHandler(new EventHandler(this.OnPlayerStopped));
        }

        public void Dispose()
        {
            if (this.disposed)
            {
                return;
            }

            this.disposed = true;
            this.data.Dispose();
            foreach (SoundPlayer player in this.players.ToArray())
            {
                player.Dispose();
            }
        }

        /// <summary>
        /// The whole file is read into memory at once. A missing or unreadable path throws from
        /// File.ReadAllBytes here.
        /// </summary>
        public SoundClip(string path, AudioState format)
        {
            this.disposed = false;
            this.players = new List<SoundPlayer>();
            this.data = new MemoryStream(File.ReadAllBytes(path));
            this.path = path;
            this.format = format;
            this.lastPlayed = DateTime.MinValue;
        }

        public override string ToString()
        {
            return this.path;
        }
    }
}
