/*
 * Offset adjuster that leaves x and y unchanged.
 */
using Microsoft.Xna.Framework.Graphics;
using Core;

namespace NumberWords
{
    internal class NullMover : IOffsetAdjustable
    {
        public void Adjust(ref float x, ref float y)
        {
        }
    }
}
