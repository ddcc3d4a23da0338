using System;
using System.Linq;
using Game;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Exercises {
    /// <summary>
    /// A component that both updates and draws. IsCorrect acts as its visibility flag, and
    /// Deactivate() returns its draw order.
    /// </summary>
    public abstract class DrawableComponent : IScoreTracker, Core2.IScreen, IDisposable, Game.IGameComponent {
        protected SpriteBatch spriteBatch;
        protected Audio.IScreenHost host;
        private bool isCorrect;
        private int score;
        private bool isHit;
        private int priority;

        public bool IsCorrect() {
            return isCorrect;
        }

        /// <summary>
        /// Toggling visibility asks the scene to add or drop it from the draw list.
        /// </summary>
        public void SetCorrect(bool value) {
            if (value != isCorrect) {
                isCorrect = value;

                if (host != null) {
                    ((IGameHost)host).AddTimer(this);
                }
            }
        }

        public int Deactivate() {
            return score;
        }

        /// <summary>
        /// A change to the draw order asks the scene to re-sort.
        /// </summary>
        public void SetScore(int value) {
            if (value != score) {
                score = value;

                if (host != null) {
                    ((IGameHost)host).RemoveTimer(this);
                }
            }
        }

        public bool IsHit() {
            return isHit;
        }

        public void SetEnabled(bool value) {
            if (value != isHit) {
                isHit = value;

                if (host != null) {
                    ((IGameHost)host).AddComponent(this);
                }
            }
        }

        public int Priority() {
            return priority;
        }

        public void SetPriority(int value) {
            if (value != priority) {
                priority = value;

                if (host != null) {
                    ((IGameHost)host).RemoveComponent(this);
                }
            }
        }

        /// <summary>
        /// Starts enabled and visible.
        /// </summary>
        public DrawableComponent() {
            isHit = true;
            isCorrect = true;
        }
        
        public void Initialize2(Audio.IScreenHost screenHost) {
            host = screenHost;
            // The SpriteBatch comes from scene services; it must be registered before the
            // component initializes.
            spriteBatch = screenHost.GetService<SpriteBatch>();
            
            OnInitialize();
        }

        protected virtual void OnInitialize() { }
        
        /// <summary>
        /// Loads vertex and index buffers, and textures required to render
        /// the game component. Unlike <see cref="LoadContent"/>, this method
        /// automatically gets called when the game component enters the game
        /// world.
        /// </summary>
        public virtual void LoadContent2(ContentManager content) { }

        /// <summary>
        /// Unload the content from memory. Unlike the XNA's 
        /// <see cref="UnloadContent"/>, this method automatically gets
        /// called when the game component exits the game world.
        /// </summary>
        public virtual void UnloadContent() { }

        /// <summary>
        /// Disables the component and releases its resources. Unlike the
        /// XNA's <see cref="Dispose"/>, this method automatically gets
        /// called when the game component exits the game world.
        /// </summary>
        public virtual void Dispose() { }
        
        /// <summary>
        /// Updates the state of the game component. Unlike the XNA's
        /// <see cref="Update"/>, this method automatically gets called
        /// when the game component enters the game world.
        /// </summary>
        public virtual void Tick(GameTime gameTime) { }

        /// <summary>
        /// Renders the game object. This is called by the scene component
        /// it resides in. Do NOT call this manually.
        /// 
        /// Unlike <see cref="Draw"/>, this method automatically gets called
        /// when the game component enters the game world.
        /// </summary>
        public virtual void Tally(GameTime gameTime) { }
    }
}
