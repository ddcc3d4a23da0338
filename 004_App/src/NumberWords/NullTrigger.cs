/*
 * Game screen that ignores Run and reports itself as never active, paused or exiting.
 */
using Microsoft.Xna.Framework;
using Core;

namespace NumberWords
{
    internal class NullTrigger : IGameScreen
    {
        public void Run(IPositioned item, GameTime time)
        {
        }

        public bool IsActive()
        {
            return false;
        }

        public bool IsPaused()
        {
            return false;
        }

        public bool IsExiting()
        {
            return false;
        }
    }
}
