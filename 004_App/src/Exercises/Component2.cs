/*
 * Base for updatable components that live in a ComponentGroup. Open marks the component open,
 * registers it with its group for per-tick Update calls and fires the select callback; Close
 * reverses this and fires the back callback. A separate flag, set through SetVisible and read
 * through IsFocused, tells the group on Close to remove and dispose the component entirely. Group
 * membership, that flag, initialization, content loading, unloading and disposal are all forwarded
 * to the children returned by GetChildren, which is empty unless a subclass overrides it.
 */
using Core2;
using Audio;
using Game;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Puzzles;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Exercises
{
    public abstract class Component2 : IGameMenu, IScreen, IDisposable
    {
        private bool isOpen;
        private ComponentGroup items;
        private bool autoRemove;
        private string caption;
        private Action onSelect;
        private Action onBack;

        public abstract void Update(GameTime p);
        public Action OnSelect()
        {
            return this.onSelect;
        }
        public void SetOnSelect(Action p)
        {
            this.onSelect = p;
        }
        public Action OnBack()
        {
            return this.onBack;
        }
        public void SetOnBack(Action p)
        {
            this.onBack = p;
        }
        public string Caption()
        {
            return this.caption;
        }
        public void SetCaption(string p)
        {
            this.caption = p;
        }
        public bool IsVisible()
        {
            return this.isOpen;
        }
        public bool IsFocused()
        {
            return this.autoRemove;
        }
        public void SetVisible(bool p)
        {
            // Only a real change is forwarded, so children are not touched when the flag is set to
            // its current value.
            if (p != this.autoRemove)
            {
                this.autoRemove = p;
                this.SetChildSuspended(p);
            }
        }
        public ComponentGroup Items()
        {
            return this.items;
        }
        public void SetItems(ComponentGroup p)
        {
            // The new group is stored and pushed to children before the old group is told to
            // forget this component. DetachComponent only drops list entries and neither closes
            // nor disposes, so a component can move between groups intact.
            ComponentGroup oldGroup = this.items;
            if (p != this.items)
            {
                this.items = p;
                this.SetChildGroup(p);
                if (oldGroup != null)
                {
                    oldGroup.DetachComponent(this);
                }
            }
        }
        protected void SetChildGroup(ComponentGroup p)
        {
            foreach (IGameMenu current in this.GetChildren())
            {
                current.SetItems(p);
            }
        }
        protected void SetChildSuspended(bool p)
        {
            foreach (IGameMenu current in this.GetChildren())
            {
                current.SetVisible(p);
            }
        }
        /// <summary>
        /// Subclasses that contain other components override this so that every lifecycle step, and
        /// the group and flag setters, reach them.
        /// </summary>
        protected virtual IEnumerable<IGameMenu> GetChildren()
        {
            return Enumerable.Empty<IGameMenu>();
        }
        public virtual void Open()
        {
            this.isOpen = true;
            // With no group set, opening only sets the flag and fires the callback, and nothing
            // here will call Update.
            if (this.items != null)
            {
                this.items.RegisterUpdatable(this);
            }
            if (this.onSelect != null)
            {
                this.onSelect();
            }
        }
        public virtual void Close()
        {
            // The open flag is cleared before unregistering because the group may call Remove,
            // which closes only components still reported open; clearing it first keeps Close from
            // running twice. The back callback runs after any such removal, so the component may
            // already be disposed when it fires.
            this.isOpen = false;
            if (this.items != null)
            {
                this.items.UnregisterUpdatable(this);
            }
            if (this.onBack != null)
            {
                this.onBack();
            }
        }
        public virtual void Refresh()
        {
        }
        public virtual void Initialize2(IScreenHost p)
        {
            foreach (IGameMenu current in this.GetChildren())
            {
                current.Initialize2(p);
            }
        }
        public virtual void LoadContent2(ContentManager p)
        {
            foreach (IGameMenu current in this.GetChildren())
            {
                current.LoadContent2(p);
            }
        }
        public virtual void UnloadContent()
        {
            foreach (IGameMenu current in this.GetChildren())
            {
                current.UnloadContent();
            }
        }
        public virtual void Dispose()
        {
            foreach (IGameMenu current in this.GetChildren())
            {
                current.Dispose();
            }
        }
    }
}
