/*
 * Abstract base for indexed drawable components that carry a tint, an offset position, a miss flag
 * and a hit test. Activate clears both the miss flag and the initialized flag. Reset sets the miss
 * flag, which AnimatedSprite in this document watches to start its animation. The first Deactivate
 * after each Activate raises frameChanged and sets initialized, so any further Deactivate calls
 * stay silent until Activate runs again.
 */
using System;
using App.Strings;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Core;
namespace Exercises
{
    public abstract class Component : DrawableComponent, IAnimatedSprite, IHitbox
    {
        private readonly int index;
        private string text;
        private bool initialized;
        private bool missed;
        protected Color tint;
        protected Vector2 position;
        private EventHandler frameChanged;
        [System.Runtime.CompilerServices.SpecialName]
        public int FrameIndex()
        {
            return this.index;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public Color Tint()
        {
            return this.tint;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void SetTint(Color value)
        {
            this.tint = value;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public Vector2 Position()
        {
            return this.position;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void SetPosition(Vector2 value)
        {
            this.position = value;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public bool IsMissed()
        {
            return this.missed;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void RegisterFrameChanged(EventHandler handler)
        {
            // The loop reads the current delegate, builds the combined one, and stores it only if
            // the field still holds what was read. If another thread changed it in the meantime,
            // the loop retries with the newer value, so no subscription is lost.
            EventHandler eventHandler = this.frameChanged;
            EventHandler eventHandler2;
            do
            {
                eventHandler2 = eventHandler;
                EventHandler value = (EventHandler)System.Delegate.Combine(eventHandler2, handler);
                eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.frameChanged, value, eventHandler2);
            }
            while (eventHandler != eventHandler2);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void UnregisterFrameChanged(EventHandler handler)
        {
            // This uses the same compare-and-retry loop as registration, with Delegate.Remove in
            // place of Combine.
            EventHandler eventHandler = this.frameChanged;
            EventHandler eventHandler2;
            do
            {
                eventHandler2 = eventHandler;
                EventHandler value = (EventHandler)System.Delegate.Remove(eventHandler2, handler);
                eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.frameChanged, value, eventHandler2);
            }
            while (eventHandler != eventHandler2);
        }
        [System.Runtime.CompilerServices.SpecialName]
        protected internal bool IsInitialized()
        {
            return this.initialized;
        }
        public Component(int index)
        {
            this.index = index;
            // Components start enabled, untinted (white) and with zero offset.
            this.SetEnabled(true);
            this.tint = Color.White;
            this.position = Vector2.Zero;
        }
        public virtual void Deactivate()
        {
            if (!this.initialized)
            {
                this.RaiseChanged();
                this.initialized = true;
            }
        }
        public virtual void Activate()
        {
            this.initialized = false;
            this.missed = false;
        }
        public virtual void Reset()
        {
            this.missed = true;
        }
        protected void RaiseChanged()
        {
            // When nothing has subscribed, the field is null and no event is raised.
            if (this.frameChanged != null)
            {
                this.frameChanged(this, System.EventArgs.Empty);
            }
        }
        public abstract bool Contains(float x, float y);
        public override string ToString()
        {
            // The text is formatted once and then cached. That stays correct because index is
            // readonly.
            if (this.text == null)
            {
                this.text = string.Format(StringTable.Tu(), this.index);
            }
            return this.text;
        }
    }
}
