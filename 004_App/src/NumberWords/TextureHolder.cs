/*
 * Holds a Texture2D reference in an object that can be created empty and filled later, or created
 * with the texture through the same setter.
 */
using Microsoft.Xna.Framework.Graphics;
namespace NumberWords
{
    public class TextureHolder
    {
        private Texture2D texture;
        public Texture2D Texture()
        {
            return this.texture;
        }
        public void SetTexture(Texture2D p)
        {
            this.texture = p;
        }

        public TextureHolder()
        {

        }
        public TextureHolder(Texture2D p)
        {
            this.SetTexture(p);
        }
    }
}
