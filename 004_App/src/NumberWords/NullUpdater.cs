/*
 * Updatable with no setup work whose Update always returns false.
 */
using Microsoft.Xna.Framework;
using Core;

namespace NumberWords
{
    internal class NullUpdater : IUpdatable
    {
        public void Initialize()
        {
        }

        public bool Update(IPositioned item, GameTime time)
        {
            return false;
        }
    }
}
