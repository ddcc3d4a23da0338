using System;
using Microsoft.Xna.Framework;
using Audio;

namespace Puzzles {

    /// <summary>
    /// An animation playing a sound clip.
    /// </summary>
    class ValueSetter : Exercises.Component2 {
        /// <summary>
        /// The sound clip to play
        /// </summary>
        private readonly SoundClip clip;

        /// <summary>
        /// The sound clips volume
        /// </summary>
        private readonly float volume;

        /// <summary>
        /// Constructor for ValueSetter.
        /// </summary>
        /// <param name="clip">The sound clip to play</param>
        /// <param name="volume">The volume to play the sound clip with</param>
        public ValueSetter(SoundClip clip, float volume) {
            this.clip = clip;
            this.volume = volume;
        }

        /// <see cref="Exercises.Component2.Update(GameTime)"/>
        public override void Update(GameTime gameTime) {
            // The clip is closed once its state reports this value.
            if (clip.State == ScreenMode.Borderless)
                Close();
        }

        /// <see cref="Exercises.Component2.Open()"/>
        public override void Open() {
            base.Open();
            // When sound is off, nothing plays. Closing then depends only on the clip state
            // reported in Update.
            if (Settings2.SoundEnabled())
                clip.Play(false, volume, 0);
        }

        /// <see cref="Exercises.Component2.Close()"/>
        public override void Close() {
            // This stops every playing instance of the clip, not just the one started here.
            clip.StopAll();
            base.Close();
        }

        /// <summary>
        /// A string that represents the current object.
        /// </summary>
        /// <returns></returns>
        public override String ToString() {
            return App.Strings.StringTable.yg() + clip;
        }
    }
}
