/*
 * Keeps a multicast clicked handler updated without locks. It also fills the IUpdatable role with
 * no work: Initialize does nothing and Update always returns false.
 */
using System;
using Microsoft.Xna.Framework;
using Core;

namespace Game
{
    internal class EventDispatcher : NumberWords.IClickable, IUpdatable
    {
        private EventHandler<ProgressEventArgs> clicked;

        public void Initialize()
        {
        }

        public bool Update(IPositioned item, GameTime time)
        {
            return false;
        }

        public void AddClicked(EventHandler<ProgressEventArgs> handler)
        {
            EventHandler<ProgressEventArgs> current, original;
            current = clicked;
            // Retries until CompareExchange confirms that clicked still held the delegate the new
            // combination was built from, so concurrent adds or removes are not lost.
            do
            {
                original = current;
                var combined = (EventHandler<ProgressEventArgs>) Delegate.Combine(original, handler);
                current = System.Threading.Interlocked.CompareExchange(ref clicked, combined, original);
            } while (current != original);
        }

        public void RemoveClicked(EventHandler<ProgressEventArgs> handler)
        {
            EventHandler<ProgressEventArgs> current, original;
            current = clicked;
            do
            {
                original = current;
                // Removing a handler that is not present leaves the delegate list unchanged.
                var remaining = (EventHandler<ProgressEventArgs>) Delegate.Remove(original, handler);
                current = System.Threading.Interlocked.CompareExchange(ref clicked, remaining, original);
            } while (current != original);
        }
    }
}
