/*
 * Shows an on-screen log panel that F11 toggles and Delete clears. The static Log forwards to the
 * most recently constructed console. That console formats the line, appends it to a buffer capped
 * at 5000 characters and copies the buffer into the panel text. The services fetched in
 * OnInitialize must exist before LoadContent2 builds the background texture.
 */
using System;
using System.Collections.Generic;
using System.Text;
using App.Strings;
using Audio;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace App.Screens2 {
    class DebugConsole : Puzzles.AnimatedTextPanel {
        private const int MaxLength = 5000;

        private readonly Color backgroundColor = Color.White * 0.2f;
        private StringBuilder lines = new StringBuilder();
        private Rectangle bounds = Rectangle.Empty;
        private Texture2D pixel;
        private IGraphicsDeviceService graphicsService;
        private KeyboardInput keyboard;
        private static DebugConsole instance;


        public DebugConsole() {
            // Starts hidden. The host is still null here, so no scene registration happens, and a
            // Scene's Activate leaves the console out of its drawn list until F11 shows it.
            SetCorrect(false);
            SetTextColor(Color.Black);
            
            position.X = 400;
            size.X = 600;
            size.Y = 300;

            bounds.X = (int)GetPosition().X;
            bounds.Y = (int)GetPosition().Y;
            bounds.Width = (int)GetSize().X;
            bounds.Height = (int)GetSize().Y;

            instance = this;
        }

        /// <summary>
        /// Does nothing when no console has been constructed yet, so text logged before then is
        /// dropped.
        /// </summary>
        public static void Log(string text, params object[] args) {
            if (text == null) {
                throw new ArgumentNullException("text");
            }
            
            if (instance != null) {
                instance.AppendLine(text, args);
            }
        }
        
        public void AppendLine(string text, params object[] args) {
            if (text == null) {
                throw new ArgumentNullException("text");
            }

            string line = String.Format(text, args);
            lines.AppendLine(line);
            // Trims from the front so exactly MaxLength characters remain: a 5030-character buffer
            // loses its first 30 characters, which can leave a partial first line.
            if (lines.Length > MaxLength) {
                lines.Remove(0, lines.Length - MaxLength);
            }
            
            SetText(lines.ToString());
        }
        
        protected override void OnInitialize() {
            base.OnInitialize();

            graphicsService = host.GetService<IGraphicsDeviceService>();
            keyboard = host.GetService<KeyboardInput>();
        }

        public override void LoadContent2(ContentManager content) {
            base.LoadContent2(content);

            pixel = new Texture2D(graphicsService.GraphicsDevice, 1, 1);
            pixel.SetData(new[] { Color.White });
        }

        public override void UnloadContent() {
            pixel = (Texture2D)CoreHelpers.DisposeAndClear(pixel);
            
            base.UnloadContent();
        }

        public override void Tick(GameTime gameTime) {
            HandleKeys();

            if (IsCorrect()) {
                Vector2 textSize = GetTextRenderer().Measure(GetText());
                // Keeps the newest text in view: with a 300-pixel panel and text 420 pixels tall,
                // position.Y becomes -120.
                if (textSize.Y > bounds.Height) {
                    position.Y = bounds.Height - textSize.Y;
                }
                
                base.Tick(gameTime);
            }
        }

        public override void Tally(GameTime gameTime) {
            // The 1x1 white pixel is stretched over bounds and tinted with 20% white to form the
            // backdrop before the base class draws the text on top.
            spriteBatch.Draw(pixel, bounds, backgroundColor);
            base.Tally(gameTime);
        }

        private void HandleKeys() {
            // The toggle message is logged after the state flips, so it is appended whether the
            // panel was just shown or just hidden.
            if (keyboard.IsF11Pressed()) {
                SetCorrect(!IsCorrect());
                if (IsCorrect()) {
                    Log(StringTable.aBV());
                } else {
                    Log(StringTable.aBv());
                }
            }

            if (IsCorrect() && keyboard.IsDeletePressed()) {
                lines.Clear();
                SetText(String.Empty);
            }
        }
    }
}
