using System;
using System.Linq;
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
    /// Represents a game component that does not require any
    /// graphics devices to operate.
    /// </summary>
    public abstract class GameComponent : Game.IGameComponent, Core2.IScreen, IDisposable {
        /// <summary>
        /// Null until Initialize2 runs; property setters use this to decide whether to notify the
        /// scene.
        /// </summary>
        protected Audio.IScreenHost host;
        private bool isHit;
        private int priority;

        public bool IsHit() {
            return isHit;
        }

        /// <summary>
        /// The host is notified on every change; AddComponent itself adds or removes based on
        /// IsHit.
        /// </summary>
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

        /// <summary>
        /// A priority change asks the scene to re-sort. RemoveComponent only sorts and does not
        /// remove anything.
        /// </summary>
        public void SetPriority(int value) {
            if (value != priority) {
                priority = value;

                if (host != null) {
                    ((IGameHost)host).RemoveComponent(this);
                }
            }
        }

        public Audio.IScreenHost Host() {
            return host;
        }

        /// <summary>
        /// Components start enabled.
        /// </summary>
        public GameComponent() {
            isHit = true;
        }

        /// <summary>
        /// Stores the host before OnAttach so overrides can use it.
        /// </summary>
        public void Initialize2(Audio.IScreenHost screenHost) {
            host = screenHost;
            
            OnAttach();
        }

        protected virtual void OnAttach() { }
        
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
    }
}
