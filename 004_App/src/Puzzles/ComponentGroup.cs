/*
 * Owns a set of components and runs their life cycle. Components added before the group is
 * attached wait in pendingInit, are initialized with the host in OnAttach and move to pendingLoad;
 * LoadContent2 then loads them and moves them to loaded. Once the group is attached and loaded,
 * Add initializes and loads new components at once. Each Tick calls Update on the components
 * currently registered as updatable, which Component2 arranges through Open and Close. Remove
 * closes and disposes a member, while DetachComponent only forgets it.
 */
using Core2;
using Game;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Puzzles
{
    public sealed class ComponentGroup : Exercises.GameComponent
    {
        private bool contentLoaded;
        private bool initialized;

        private List<IGameMenu> all;
        private List<IGameMenu> updatables;
        private List<IGameMenu> updateBuffer;
        private List<IScreen> pendingInit;
        private List<IScreen> pendingLoad;
        private List<IScreen> loaded;

        private ContentManager content;
        public ComponentGroup()
        {
            this.all = new List<IGameMenu>();
            this.updatables = new List<IGameMenu>();
            this.updateBuffer = new List<IGameMenu>();
            this.pendingInit = new List<IScreen>();
            this.pendingLoad = new List<IScreen>();
            this.loaded = new List<IScreen>();
            this.contentLoaded = false;
            this.initialized = false;
        }
        public override void Tick(GameTime p)
        {
            base.Tick(p);
            this.updateBuffer.Clear();
            // Updates run over a filtered copy because an Update may close or remove components,
            // which edits updatables; iterating the live list would then throw.
            this.updateBuffer.AddRange(Enumerable.Where<IGameMenu>(this.updatables, (IGameMenu q) => q != null));
            foreach (IGameMenu current in this.updateBuffer)
            {
                current.Update(p);
            }
        }
        protected override void OnAttach()
        {
            base.OnAttach();
            while (this.pendingInit.Count > 0)
            {
                // Components are taken from the front one at a time, so each is initialized once
                // and queued for content in the order it was added.
                IScreen screen = this.pendingInit[0];
                this.pendingInit.RemoveAt(0);
                screen.Initialize2(this.host);
                this.pendingLoad.Add(screen);
            }
            this.initialized = true;
        }
        public override void LoadContent2(ContentManager p)
        {
            base.LoadContent2(p);
            // Components loaded earlier are loaded again with the new manager, which covers
            // reloading after UnloadContent; the newly pending ones follow.
            foreach (IScreen current in this.loaded)
            {
                current.LoadContent2(p);
            }
            while (this.pendingLoad.Count > 0)
            {
                IScreen screen = this.pendingLoad[0];
                this.pendingLoad.RemoveAt(0);
                screen.LoadContent2(p);
                this.loaded.Add(screen);
            }
            this.content = p;
            this.contentLoaded = true;
        }
        public override void UnloadContent()
        {
            // Clearing the manager first means components added after unloading go to pendingLoad
            // instead of loading at once. The loaded list keeps its members, so the next
            // LoadContent2 reloads them.
            this.content = null;
            foreach (IScreen current in this.loaded)
            {
                current.UnloadContent();
            }
            base.UnloadContent();
        }
        public override void Dispose()
        {
            foreach (IScreen current in this.pendingInit)
            {
                current.Dispose();
            }
            foreach (IScreen current2 in this.pendingLoad)
            {
                current2.Dispose();
            }
            foreach (IScreen current3 in this.loaded)
            {
                current3.Dispose();
            }
            base.Dispose();
        }
        public T Add<T>(T p) where T : IGameMenu
        {
            // A component already in the group is returned unchanged. SetItems runs first, so a
            // component moving from another group is detached there without being disposed.
            if (!this.all.Contains(p))
            {
                p.SetItems(this);
                this.all.Add(p);
                if (p.IsVisible())
                {
                    this.updatables.Add(p);
                }
                if (this.initialized)
                {
                    p.Initialize2(this.host);
                }
                else
                {
                    this.pendingInit.Add(p);
                }
                // A component added after attach but before content is loaded is queued here. One
                // added before attach stays only in pendingInit, and OnAttach queues it later.
                if (this.initialized && this.contentLoaded && this.content != null)
                {
                    p.LoadContent2(this.content);
                    this.loaded.Add(p);
                }
                else if (this.initialized)
                {
                    this.pendingLoad.Add(p);
                }
            }
            return p;
        }
        public bool Remove(IGameMenu p)
        {
            // Returns false for a non-member. The group link is cleared before Close, so Close
            // does not unregister through this group and re-enter Remove. Any IScreen is dropped
            // from every stage list and disposed.
            if (this.all.Remove(p))
            {
                p.SetItems(null);
                if (p.IsVisible())
                {
                    p.Close();
                }
                this.updatables.Remove(p);
                IScreen screen = p as IScreen;
                if (screen != null)
                {
                    this.pendingInit.Remove(screen);
                    this.pendingLoad.Remove(screen);
                    this.loaded.Remove(screen);
                    screen.Dispose();
                }
                return true;
            }
            return false;
        }
        public void DetachComponent(IGameMenu p)
        {
            // Used when a component switches to another group: it leaves every list here but is
            // neither closed nor disposed.
            if (this.all.Remove(p))
            {
                this.updatables.Remove(p);
                IScreen screen = p as IScreen;
                if (screen != null)
                {
                    this.pendingInit.Remove(screen);
                    this.pendingLoad.Remove(screen);
                    this.loaded.Remove(screen);
                }
            }
        }
        public void RegisterUpdatable(IGameMenu p)
        {
            this.updatables.Add(p);
        }
        public void UnregisterUpdatable(IGameMenu p)
        {
            this.updatables.Remove(p);
            // Components whose IsFocused flag is set are removed and disposed as soon as they stop
            // updating. Others stay members and can be opened again.
            if (p.IsFocused())
            {
                this.Remove(p);
            }
        }
    }
}
