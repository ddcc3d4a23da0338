/*
 * Positioned item fixed at index 0 and at the zero vector.
 */
using Microsoft.Xna.Framework;
using Core;

namespace NumberWords
{
    internal class NullItem : IPositioned
    {
        public int Index()
        {
            return 0;
        }

        public Vector3 Location()
        {
            return Vector3.Zero;
        }
    }
}
