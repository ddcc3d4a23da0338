/*
 * Counts drawn frames per second and shows the last count as panel text, toggled by F12. Tally
 * runs once per drawn frame and increments frameCount. Tick accumulates game time and, once more
 * than a second has passed, moves frameCount into frameRate and restarts the count. In a Scene,
 * both advance only while the panel is visible, since only visible trackers are drawn and Tick
 * guards the timing.
 */
using System;
using App.Strings;
using Audio;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using KeyboardInput = Audio.KeyboardInput;

namespace App.Screens2 {
    class FrameCounter : Puzzles.AnimatedTextPanel {
        /// <summary>
        /// The time span over which the drawn frames are counted.
        /// </summary>
        private readonly TimeSpan countInterval = TimeSpan.FromSeconds(1);
        
        // The time since we last updated frames per seconds.
        private TimeSpan elapsed;
        
        // The number of frames drawn in current frame rate count.
        private int frameCount;
        
        // The frame rate counted in the last time slice.
        private int frameRate;
        private KeyboardInput keyboard;

        public FrameCounter() {
            SetCorrect(false);
            SetSize(new Vector2(1270, 200));
            SetAlignment(Rank.Intermediate);
            SetTextColor(Color.Black);
        }

        protected override void OnInitialize() {
            base.OnInitialize();

            keyboard = host.GetService<KeyboardInput>();
        }
        
        public override void Tick(GameTime gameTime) {
            HandleToggleKey();

            if (IsCorrect()) {
                elapsed += gameTime.ElapsedGameTime;
                
                if (elapsed > countInterval) {
                    // Subtracting the interval keeps the overshoot: 1.016 s elapsed leaves 0.016 s
                    // toward the next count. Elapsed time and frames left from before a hide carry
                    // into the first count after the counter is shown again.
                    elapsed -= countInterval;
                    frameRate = frameCount;
                    frameCount = 0;
                }
            }
            
            base.Tick(gameTime);
        }
        
        public override void Tally(GameTime gameTime) {
            frameCount++;

            string text = frameRate.ToString();
            // SetText is called only when the number changes, not on every frame.
            if (GetText() != text) {
                SetText(text);
            }
            
            base.Tally(gameTime);
        }

        private void HandleToggleKey() {
            if (!keyboard.IsF12Pressed()) {
                return;
            }

            SetCorrect(!IsCorrect());
            if (IsCorrect()) {
                DebugConsole.Log(StringTable.aBU());
            } else {
                DebugConsole.Log(StringTable.aBu());
            }
        }
    }
}
