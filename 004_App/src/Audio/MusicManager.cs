/*
 * Plays and controls one background music track through a SoundLoader rooted at the music folder.
 * LoadAndPlayMusic must run first: it opens the track, keeps it in `music` and makes it the
 * `current` clip. SetCurrent and RestoreCurrent swap which clip PlayCurrent and PauseCurrent act
 * on, while `music` keeps the background clip. The suspended flag, the disposed flag and the sound
 * setting only gate PlayCurrent, so they never stop playback that is already running.
 */
using System;
using App.Strings;

namespace Audio
{
    public class MusicManager : IDisposable
    {
        private bool suspended;
        private bool disposed;
        private readonly SoundLoader loader;
        private SoundClip music;
        private SoundClip current;

        public MusicManager()
        {
            this.loader = new SoundLoader(StringTable.MusicFolder());
            this.suspended = false;
        }

        public void SuspendMusic()
        {
            this.suspended = true;
        }

        public void ResumeMusic()
        {
            this.suspended = false;
        }

        /// <summary>
        /// OpenStreamed passes AudioState.Off, so SoundClip decodes this file with WaveFileReader.
        /// Passing false for playOnce gives a looping player.
        /// </summary>
        public void LoadAndPlayMusic()
        {
            SoundClip clip = this.loader.OpenStreamed(StringTable.BackgroundMusic());
            this.current = clip;
            this.music = clip;
            this.current.Play(false, 0f, 0f);
        }

        public void SetCurrent(SoundClip clip)
        {
            this.current = clip;
        }

        public void RestoreCurrent()
        {
            this.current = this.music;
        }

        /// <summary>
        /// Disposes every existing player of the clip before starting one new looping player at
        /// volume 1, so repeated calls never stack copies.
        /// </summary>
        public void PlayCurrent()
        {
            if (!this.CanPlay(this.current))
            {
                return;
            }

            this.current.StopAll();
            this.current.Play(false, 1f, 0f);
        }

        /// <summary>
        /// StopAll disposes the players rather than pausing them, so the next PlayCurrent starts
        /// from the beginning.
        /// </summary>
        public void PauseCurrent()
        {
            if (this.current == null)
            {
                return;
            }

            this.current.StopAll();
        }

        private bool CanPlay(SoundClip clip)
        {
            return !this.disposed && !this.suspended && Settings2.SoundEnabled() && clip != null;
        }

        /// <summary>
        /// Disposing the loader disposes every clip it opened, including `music`. A clip passed to
        /// SetCurrent from elsewhere is not disposed here.
        /// </summary>
        public void Dispose()
        {
            if (this.disposed)
            {
                return;
            }

            this.disposed = true;
            this.loader.Dispose();
        }
    }
}
