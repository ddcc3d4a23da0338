using System;
using Audio;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Game
{
    /// <summary>
    /// Renders a string in a TextStyle to a texture and measures it. The glyphs are drawn by
    /// DirectWrite, a renderer that this build stands in for (stubs/SharpDX), so the texture is a
    /// plain transparent blank of the measured size.
    /// </summary>
    public class GlyphRasterizer
    {
        /// <summary>Average glyph width and line height, as fractions of the font size.</summary>
        private const float GlyphWidth = 0.55f;
        private const float LineHeight = 1.2f;

        /// <summary>
        /// The size of the text in pixels: the longest line by the number of lines, plus the
        /// style's margin on each side.
        /// </summary>
        public Vector2 A(string text, TextStyle style)
        {
            string[] lines = (text ?? string.Empty).Split('\n');
            int longest = 0;
            foreach (string line in lines)
            {
                longest = Math.Max(longest, line.TrimEnd('\r').Length);
            }

            return new Vector2(
                (float)Math.Ceiling(longest * style.FontSize * GlyphWidth + 2 * style.Margin.X),
                (float)Math.Ceiling(lines.Length * style.FontSize * LineHeight + 2 * style.Margin.Y));
        }

        /// <summary>
        /// A texture of the measured size; target is reused when it already has that size.
        /// </summary>
        public Texture2D A(GraphicsDevice device, string text, TextStyle style, Texture2D target)
        {
            Vector2 size = this.A(text, style);
            int width = Math.Max(1, (int)size.X);
            int height = Math.Max(1, (int)size.Y);
            if (target != null && target.Width == width && target.Height == height)
            {
                return target;
            }

            return new Texture2D(device, width, height);
        }
    }
}
