/*
 * Interaction handler that ignores input and reports every state, enabled, visible, hovered,
 * pressed and selected, as false.
 */
using Microsoft.Xna.Framework;
using Core;

namespace NumberWords
{
    internal class NullHandler : IInteractive
    {
        /// <summary>
        /// Interact has an empty body, so it changes no state.
        /// </summary>
        public void Interact(IPositioned item, GameTime time)
        {
        }

        public bool IsEnabled()
        {
            return false;
        }

        public bool IsVisible()
        {
            return false;
        }

        public bool IsHovered()
        {
            return false;
        }

        public bool IsPressed()
        {
            return false;
        }

        public bool IsSelected()
        {
            return false;
        }
    }
}
