using System;
using System.Collections.Generic;
using System.Linq;
using Audio;
using Game;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Exercises {
    /// <summary>
    /// Represents the base of a game scene which is assosiated with a <see cref="Game"/>, providing
    /// it the ability to auto-load all of the components in it.
    /// </summary>
    public abstract class Scene : IGameHost, IScreenHost, IServiceProvider, IDisposable, Core2.IScreen {
        /// <summary>
        /// The content manager used to load the assets of this game
        /// scene.
        /// </summary>
        protected ContentManager content;
        
        // Indicates whether the game scene has been initialized.
        private bool initialized;
        
        // Indicates whether the game scene has been loaded with its content.
        private bool loaded;
        
        // Indicates whether the game scene has been disposed.
        private bool disposed;
        
        // The game services that is associated to this game scene.
        private IServiceProvider services;
        
        // The list of components which are pending to be initialized.
        private List<Core2.IScreen> pendingInitialize;
        
        // The list of components which were initialized but pending to be loaded.
        private List<Core2.IScreen> pendingLoad;
        
        // The list of all the components which are initialized.
        private List<Core2.IScreen> activeScreens;

        // The list of all components which has a draw order.
        private List<Game.IGameComponent> components;

        // The list of all components which has a paint order.
        private List<IScoreTracker> trackers;

        /// <summary>
        /// The scene's per-frame logic.
        /// </summary>
        public abstract void Update(GameTime gameTime);

        public abstract void Draw(GameTime gameTime);

        /// <summary>
        /// Gets the service provider associated with the game scene object.
        /// </summary>
        public IServiceProvider Services() {
            return services;
        }

        public void Services(IServiceProvider provider) {
            services = provider;
        }

        /// <summary>
        /// Gets the content manager used to load the assets of this game
        /// scene.
        /// </summary>
        public ContentManager Content() {
            return content;
        }

        public Scene() {
            pendingInitialize = new List<Core2.IScreen>();
            pendingLoad = new List<Core2.IScreen>();
            activeScreens = new List<Core2.IScreen>();
            components = new List<Game.IGameComponent>();
            trackers = new List<IScoreTracker>();
        }
        
        /// <summary>
        /// Updates the state of renderable components. This will be called by
        /// <see cref="Update"/>.
        /// </summary>
        protected void UpdateComponents(GameTime gameTime) {
            foreach (Game.IGameComponent component in components.ToArray()) {
                component.Tick(gameTime);
            }
        }

        /// <summary>
        /// Renders the renderable components. This will be called by
        /// <see cref="Draw"/>.
        /// </summary>
        protected internal void DrawComponents(GameTime gameTime) {
            foreach (IScoreTracker tracker in trackers) {
                tracker.Tally(gameTime);
            }
        }
        
        // Called after the components that were pending to be initialized
        // have been initialized.
        protected virtual void OnInitialize() { }

        // Called after the components that were pending to be loaded
        // have been loaded.
        protected virtual void OnLoadContent() { }
        
        // Called after all initialized components have been unloaded.
        protected virtual void OnUnloadContent() { }
        
        /// <summary>
        /// Releases all the resources of the currently initialized components.
        /// </summary>
        protected virtual void OnDispose() { }

        /// <summary>
        /// Returns the <see cref="ContentManager"/> used for loading assets the game scene
        /// uses.
        /// </summary>
        protected virtual ContentManager ResolveContentManager(IScreenHost host) {
            return host != null ? host.Content() : null;
        }

        /// <summary>
        /// Throws NullReferenceException if no services were set and no host was given at
        /// initialization.
        /// </summary>
        object IServiceProvider.GetService(Type serviceType) {
            return services.GetService(serviceType);
        }

        public T GetService<T>() {
            return (T)services.GetService(typeof(T));
        }

        /// <summary>
        /// Initialize all the pending components, and perform
        /// other initialization required before loading the
        /// content of the game components.
        /// </summary>
        public void Initialize2(IScreenHost host) {
            // Initialization may happen only once, and a second call throws.
            if (initialized) {
                throw new NotSupportedException("Game scene cannot be initialized multiple time.");
            }
            
            // A provider set earlier takes precedence over the host.
            if (services == null && host != null) {
                services = host;
            }
            
            content = ResolveContentManager(host);

            // Screens are taken from the front so they initialize in the order they were added.
            // Screens added during this loop are queued and handled too.
            while (pendingInitialize.Count > 0) {
                Core2.IScreen screen = pendingInitialize[0];
                pendingInitialize.RemoveAt(0);

                screen.Initialize2(this);
                pendingLoad.Add(screen);
            }

            OnInitialize();
            initialized = true;
        }

        /// <summary>
        /// Loads the pending game components.
        /// </summary>
        public void LoadContent2(ContentManager manager) {
            // Screens load with the scene's own content manager; the argument passed in is not
            // used.
            while (pendingLoad.Count > 0) {
                Core2.IScreen screen = pendingLoad[0];
                pendingLoad.RemoveAt(0);

                screen.LoadContent2(content);
                Activate(screen);
            }

            OnLoadContent();
            loaded = true;
        }

        /// <summary>
        /// Unloads the loaded game components.
        /// </summary>
        public void UnloadContent() {
            // Unloads in reverse order of activation.
            for (int i = activeScreens.Count - 1; i >= 0; i--) {
                activeScreens[i].UnloadContent();
            }

            OnUnloadContent();
        }

        /// <summary>
        /// Disposes all the game components.
        /// </summary>
        public void Dispose() {
            // A second Dispose throws, instead of being ignored.
            if (disposed) {
                throw new ObjectDisposedException("Object already disposed.");
            }
            
            while (pendingInitialize.Count > 0) {
                pendingInitialize[0].Dispose();
                pendingInitialize.RemoveAt(0);
            }
            
            while (pendingLoad.Count > 0) {
                pendingLoad[0].Dispose();
                pendingLoad.RemoveAt(0);
            }

            while (activeScreens.Count > 0) {
                activeScreens[0].Dispose();
                activeScreens.RemoveAt(0);
            }
            
            OnDispose();
            disposed = true;
        }

        /// <summary>
        /// Lower priority runs first. The subtraction can overflow for extreme values.
        /// </summary>
        private static int CompareComponents(Game.IGameComponent first, Game.IGameComponent second) {
            return first.Priority() - second.Priority();
        }

        /// <summary>
        /// Trackers are ordered by the value returned from Deactivate(), lowest first.
        /// </summary>
        private static int CompareTrackers(IScoreTracker first, IScoreTracker second) {
            return first.Deactivate() - second.Deactivate();
        }
        
        /// <summary>
        /// Informs the game scene that a game component has been enabled
        /// or disabled.
        /// </summary>
        public void AddComponent(Game.IGameComponent component) {
            if (component.IsHit()) {
                components.Add(component);
                components.Sort(Scene.CompareComponents);
            } else {
                components.Remove(component);
            }
        }

        /// <summary>
        /// Mirrors AddComponent for trackers, using IsCorrect as the enabled flag.
        /// </summary>
        public void AddTimer(IScoreTracker tracker) {
            if (tracker.IsCorrect()) {
                trackers.Add(tracker);
                trackers.Sort(Scene.CompareTrackers);
            } else {
                trackers.Remove(tracker);
            }
        }

        /// <summary>
        /// Informs the game scene that the rendering order of a game component
        /// has changed.
        /// </summary>
        public void RemoveComponent(Game.IGameComponent component) {
            // Only re-sorts; the component's membership in the list is not changed.
            if (component.IsHit()) {
                components.Sort(Scene.CompareComponents);
            }
        }

        public void RemoveTimer(IScoreTracker tracker) {
            if (tracker.IsCorrect()) {
                trackers.Sort(Scene.CompareTrackers);
            }
        }
        
        /// <summary>
        /// Only enabled components and trackers are listed for update and draw; the rest come in
        /// later through AddComponent and AddTimer.
        /// </summary>
        private void Activate(Core2.IScreen screen) {
            activeScreens.Add(screen);
            Game.IGameComponent component = screen as Game.IGameComponent;
            if (component != null && component.IsHit()) {
                components.Add(component);
                components.Sort(Scene.CompareComponents);
            }
            
            IScoreTracker tracker = screen as IScoreTracker;
            if (tracker != null && tracker.IsCorrect()) {
                trackers.Add(tracker);
                trackers.Sort(Scene.CompareTrackers);
            }
        }
        
        /// <summary>
        /// Adds a game component to the game scene.
        /// </summary>
        public void AddScreen(Core2.IScreen screen) {
            if (disposed) {
                throw new ObjectDisposedException("Cannot add. Game scene disposed.");
            }
            
            if (screen == null) {
                throw new ArgumentNullException("Object is null.");
            }

            // The screen catches up to the scene's current stage; before initialization it only
            // waits in the queue.
            if (initialized) {
                screen.Initialize2(this);

                if (loaded) {
                    screen.LoadContent2(content);
                    Activate(screen);
                } else {
                    pendingLoad.Add(screen);
                }
            } else {
                pendingInitialize.Add(screen);
            }
        }

        /// <summary>
        /// Rmoves a game component from the game scene.
        /// </summary>
        public void RemoveScreen(Core2.IScreen screen) {
            if (screen == null) {
                throw new ArgumentNullException("Object is null.");
            }

            // Active screens are unloaded before they are disposed. Pending screens are only
            // disposed, since they never loaded content.
            if (activeScreens.Remove(screen)) {
                Game.IGameComponent component = screen as Game.IGameComponent;
                if (component != null && component.IsHit()) {
                    components.Remove(component);
                }

                IScoreTracker tracker = screen as IScoreTracker;
                if (tracker != null && tracker.IsCorrect()) {
                    trackers.Remove(tracker);
                }
                
                screen.UnloadContent();
                screen.Dispose();
            } else {
                pendingLoad.Remove(screen);
                pendingInitialize.Remove(screen);
                screen.Dispose();
            }
        }
    }
}
