/*
 * Picks the back-buffer size from the desktop display mode, then fits the 1280x720 design
 * resolution into it at 16:9. It centres a letterboxed or pillarboxed viewport and stores the
 * matching scale matrix. ApplyDisplayMode must run first, because ApplyViewport reads the screen
 * size it records, and ApplyViewport also needs a created graphics device.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Audio {
    public static class ScreenScale {
        public const float DesignWidth = 1280.0f;
        public const float DesignHeight = 720.0f;
        public static readonly Vector2 DesignResolution = new Vector2(DesignWidth, DesignHeight);
        
        private static int screenWidth;
        private static int screenHeight;
        private static Matrix transform = Matrix.Identity;
        private static readonly float aspectRatio = (16 / 9.0f);

        public static int ScreenWidth() {
            return screenWidth;
        }

        public static int ScreenHeight() {
            return screenHeight;
        }

        public static Matrix Transform() {
            return transform;
        }
        
        public static void ApplyDisplayMode(GraphicsDeviceManager graphics, bool fullScreen) {
            if (graphics == null) {
                throw new ArgumentNullException("graphics");
            }

            screenWidth = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width;
            screenHeight = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height;
            // Both sides must be under 2048 to use the desktop size; otherwise, as for 2560x1440,
            // the back buffer and the recorded size fall back to 1280x720.
            if (screenWidth < 2048 && screenHeight < 2048) {
                graphics.PreferredBackBufferWidth = screenWidth;
                graphics.PreferredBackBufferHeight = screenHeight;
            } else {
                graphics.PreferredBackBufferWidth = (int)DesignWidth;
                graphics.PreferredBackBufferHeight = (int)DesignHeight;
                screenWidth = (int)DesignWidth;
                screenHeight = (int)DesignHeight;
            }
            
            graphics.IsFullScreen = fullScreen;
        }
        
        public static void ApplyViewport(GraphicsDeviceManager graphics) {
            if (graphics == null) {
                throw new ArgumentNullException("graphics");
            }
            
            float widthScale = screenWidth / DesignWidth;
            float heightScale = screenHeight / DesignHeight;
            // A screen wider than 16:9 gets side bars: 1600x720 scales 1.25 by width against 1.0
            // by height, so the viewport starts at x=160, measures 1280x720, and the scale is 1.0.
            if (widthScale > heightScale) {
                graphics.GraphicsDevice.Viewport = new Viewport((int)(screenWidth - aspectRatio * screenHeight) / 2, 0, (int)(aspectRatio * screenHeight), screenHeight);
                transform = Matrix.CreateScale(heightScale, heightScale, 1);
            } else {
                // Otherwise the bars go top and bottom: 1920x1200 scales 1.5 by width, giving a
                // 1920x1080 viewport at y=60 and a scale of 1.5. An exact 16:9 screen lands here
                // with y=0.
                graphics.GraphicsDevice.Viewport = new Viewport(0, (int)(screenHeight - screenWidth / aspectRatio) / 2, screenWidth, (int)(screenWidth / aspectRatio));
                transform = Matrix.CreateScale(widthScale, widthScale, 1);
            }
        }
    }
}
