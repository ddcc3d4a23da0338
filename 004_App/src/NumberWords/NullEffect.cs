/*
 * Scaler that leaves every item at its natural position and size.
 */
using Microsoft.Xna.Framework;
using Core;

namespace NumberWords
{
    internal class NullEffect : IScaler
    {
        public void ComputeScale(int index, IPositioned item, ref Vector2 offset, ref float scale)
        {
            // Overwrites both outputs whatever the index or item: a zero offset and a unit scale.
            offset = Vector2.Zero;
            scale = 1;
        }

        public float Scale(float width, float height)
        {
            return 1;
        }
    }
}
