/*
 * Wraps an XNA Rectangle in a mutable reference type so that code holding the same RectangleBox
 * shares one set of bounds, with accessors for the whole rectangle and for each of its four
 * fields.
 */
using Microsoft.Xna.Framework;
namespace NumberWords
{
    public class RectangleBox
    {
        private Rectangle bounds;

        public Rectangle Bounds()
        {
            return this.bounds;
        }

        public void SetBounds(Rectangle p)
        {
            this.bounds = p;
        }

        public int X()
        {
            return this.bounds.X;
        }
        public void SetX(int p)
        {
            // Writing through the field changes the stored struct in place, so each setter updates
            // only its own coordinate and keeps the other three.
            this.bounds.X = p;
        }
        public int Y()
        {
            return this.bounds.Y;
        }
        public void SetY(int p)
        {
            this.bounds.Y = p;
        }
        public int Width()
        {
            return this.bounds.Width;
        }
        public void SetWidth(int p)
        {
            this.bounds.Width = p;
        }
        public int Height()
        {
            return this.bounds.Height;
        }
        public void SetHeight(int p)
        {
            this.bounds.Height = p;
        }

        public RectangleBox()
        {
            this.bounds = Rectangle.Empty;
        }
        public RectangleBox(int p, int q, int r, int s)
        {
            this.bounds = new Rectangle(p, q, r, s);
        }
    }
}
