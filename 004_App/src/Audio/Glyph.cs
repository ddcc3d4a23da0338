using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Audio {
    /// <summary>
    /// An immutable description of one character in a bitmap font atlas.
    /// </summary>
    class Glyph {
        private int unicode;
        private Rectangle bounds;
        private Vector2 size;
        private Texture2D texture;
        private IntPair offset;

        /// <summary>
        /// Returns the Unicode value of the character.
        /// </summary>
        public int Id() {
            return unicode;
        }

        /// <summary>
        /// Returns the bounding rectangle of the character in the Texture.
        /// </summary>
        public Rectangle Bounds() {
            return bounds;
        }
        
        /// <summary>
        /// The texture the character is stored.
        /// </summary>
        public Texture2D Texture() {
            return texture;
        }

        /// <summary>
        /// The offset that needs to be applied to the character prior to drawing.
        /// </summary>
        public IntPair Offset() {
            return offset;
        }
        
        /// <summary>
        /// The size of the character.
        /// </summary>
        public Vector2 Size() {
            return size;
        }
        
        /// <summary>
        /// Size is taken from the source rectangle, so a 12x20 bounds gives a size of (12,20).
        /// </summary>
        public Glyph(int code, Texture2D atlas, IntPair drawOffset, Rectangle sourceBounds) {
            unicode = code;
            offset = drawOffset;
            texture = atlas;
            bounds = sourceBounds;
            size = new Vector2(sourceBounds.Width, sourceBounds.Height);
        }
    }
}
