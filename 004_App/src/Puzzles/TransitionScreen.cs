using System;
using App.Strings;
using Audio;
using Exercises;
using Game;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Puzzles
{
    /// <summary>
    /// Provides a basic window for the application.
    /// </summary>
    public abstract class TransitionScreen : Scene
    {

        /// <summary>
        /// The sprite batch.
        /// </summary>
        protected SpriteBatch spriteBatch;

        /// <summary>
        /// The screen manager.
        /// </summary>
        protected ScreenManager screenManager;

        /// <summary>
        /// The input manager.
        /// </summary>
        protected KeyboardInput input;

        /// <summary>
        /// The components.
        /// </summary>
        protected ComponentGroup componentGroup;

        /// <summary>
        /// Default time to wait before loading a screen.
        /// </summary>
        public static readonly TimeSpan DefaultTransitionOnTime = TimeSpan.FromMilliseconds(150.0);

        /// <summary>
        /// Time to wait before exiting.
        /// </summary>
        public static readonly TimeSpan DefaultTransitionOffTime = TimeSpan.FromMilliseconds(150.0);

        private string contentRoot;

        private bool isActive;

        private volatile bool isLoaded;

        private bool isClosing;

        private TimeSpan transitionOnTime;

        private TimeSpan transitionOffTime;

        private float transitionPosition;

        private ScoreKind screenState;

        private bool exitRequested;

        private bool otherScreenHasFocus;

        /// <summary>
        /// Gets a value indicating whether this instance is loaded.
        /// </summary>
        public bool Services()
        {
            return isLoaded;
        }


        /// <summary>
        /// Specifies whether this instance is loaded.
        /// </summary>
        protected internal void SetIsLoaded(bool value)
        {
            isLoaded = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the window is active.
        /// </summary>
        public bool GetIsActive()
        {
            return isActive;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the window is active.
        /// </summary>
        public void SetIsActive(bool value)
        {
            isActive = value;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is closing.
        /// </summary>
        public bool GetIsClosing()
        {
            return isClosing;
        }

        /// <summary>
        /// Specifies whether this instance is closing.
        /// </summary>
        protected void SetIsClosing(bool value)
        {
            isClosing = value;
        }

        /// <summary>
        /// Gets the time used when transitioning towards zero.
        /// </summary>
        public TimeSpan Descriptor()
        {
            return transitionOnTime;
        }

        /// <summary>
        /// Specifies the time used when transitioning towards zero.
        /// </summary>
        protected void SetTransitionOnTime(TimeSpan value)
        {
            transitionOnTime = value;
        }

        /// <summary>
        /// Gets the time used when transitioning towards one.
        /// </summary>
        public TimeSpan Screen()
        {
            return transitionOffTime;
        }

        /// <summary>
        /// Specifies the time used when transitioning towards one.
        /// </summary>
        protected void SetTransitionOffTime(TimeSpan value)
        {
            transitionOffTime = value;
        }

        /// <summary>
        /// Gets the transition position of this instance.
        /// </summary>
        public float Settings()
        {
            return transitionPosition;
        }

        /// <summary>
        /// Specifies the current transition position for this instance.
        /// </summary>
        protected void SetTransitionPosition(float value)
        {
            transitionPosition = value;
        }

        /// <summary>
        /// Gets the complementary transition position (1 - position).
        /// </summary>
        public float GetTransitionAlpha()
        {
            return 1 - transitionPosition;
        }

        /// <summary>
        /// Gets the current display state.
        /// </summary>
        public ScoreKind GetScreenState()
        {
            return screenState;
        }

        /// <summary>
        /// Specifies the current display state for this instance.
        /// </summary>
        protected void SetScreenState(ScoreKind value)
        {
            screenState = value;
        }

        /// <summary>
        /// Gets a value indicating whether this instance has been asked to exit.
        /// </summary>
        public bool GetExitRequested()
        {
            return exitRequested;
        }

        /// <summary>
        /// Specifies whether this instance has been asked to exit.
        /// </summary>
        protected internal void SetExitRequested(bool value)
        {
            exitRequested = value;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is visible and no other window has focus.
        /// </summary>
        public bool IsVisibleAndFocused()
        {
            return !otherScreenHasFocus && (screenState == ScoreKind.None || screenState == ScoreKind.Bronze);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TransitionScreen"/> class.
        /// </summary>
        public TransitionScreen(string contentRoot)
        {
            // An empty or null root falls back to the default content root.
            this.contentRoot = string.IsNullOrEmpty(contentRoot) ? StringTable.Fd() : contentRoot;

            this.isClosing = false;
            this.transitionOnTime = TimeSpan.Zero;
            this.transitionOffTime = TimeSpan.Zero;
            // Screens start fully transitioned off at position 1 and move toward 0 as they appear.
            this.transitionPosition = 1f;

            this.screenState = ScoreKind.None;
            this.exitRequested = false;
            
            this.componentGroup = new ComponentGroup();
        }

        /// <summary>
        /// Initializes the window and its components.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();

            this.spriteBatch = this.GetService<SpriteBatch>();
            this.screenManager = this.GetService<ScreenManager>();
            this.input = this.GetService<KeyboardInput>();
            this.componentGroup.Initialize2(this);
        }

        /// <summary>
        /// Loads the content.
        /// </summary>
        protected override void OnLoadContent()
        {
            base.OnLoadContent();

            this.componentGroup.LoadContent2(this.content);
        }

        /// <summary>
        /// Constructs the Content Manager. Override to return a custom type.
        /// </summary>
        /// <returns>Content Manager.</returns>
        protected override ContentManager ResolveContentManager(IScreenHost host)
        {
            return new ContentManager(MainGame.Instance(), this.contentRoot);
        }

        /// <summary>
        /// Unloads resources.
        /// </summary>
        protected override void OnUnloadContent()
        {
            base.OnUnloadContent();

            this.componentGroup.UnloadContent();

            // Content is unloaded after the components so they release their references before the
            // manager frees the assets.
            this.content.Unload();
        }

        /// <summary>
        /// Releases the components.
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();

            this.componentGroup.Dispose();
        }
        
        /// <summary>
        /// Updates the window.
        /// </summary>
        /// <param name="gameTime">Time elapsed since the last call to Update.</param>
        /// <param name="otherScreenHasFocus">Whether or not another window has focus.</param>
        /// <param name="coveredByOtherScreen">Whether or not the window is covered by another window.</param>
        public virtual void UpdateScreen(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            this.otherScreenHasFocus = otherScreenHasFocus;

            ScoreKind beforeState = this.screenState;
            if (this.exitRequested)
            {
                // An exiting screen transitions toward 1 and is removed only once the transition
                // completes.
                this.screenState = ScoreKind.Silver;

                if (!this.UpdateTransition(gameTime, this.transitionOffTime, 1))
                {
                    this.screenManager.RemoveActiveScreen(this);
                }
            }
            else if (coveredByOtherScreen)
            {
                if (this.UpdateTransition(gameTime, this.transitionOffTime, 1))
                {
                    this.screenState = ScoreKind.Silver;
                }
                else
                {
                    this.screenState = ScoreKind.Gold;
                }
            }
            else if (this.UpdateTransition(gameTime, this.transitionOnTime, -1))
            {
                this.screenState = ScoreKind.None;
            }
            else
            {
                this.screenState = ScoreKind.Bronze;
            }

            // Active screens update their components here; inactive ones do it in Update, so each
            // path runs only once per frame.
            if (this.isActive)
            {
                this.componentGroup.Tick(gameTime);
                base.UpdateComponents(gameTime);
            }

            if (this.screenState != beforeState)
            {
                this.OnScreenStateChanged(beforeState, this.screenState);
            }
        }
        
        /// <summary>
        /// Updates the state of the game.
        /// </summary>
        /// <param name="gameTime">Time elapsed since the last call to Update.</param>
        public override void Update(GameTime gameTime)
        {
            if (!this.isActive)
            {
                this.componentGroup.Tick(gameTime);
                base.UpdateComponents(gameTime);
            }
        }

        /// <summary>
        /// Invoked every time the visibility state is updated.
        /// </summary>
        protected virtual void OnScreenStateChanged(ScoreKind oldState, ScoreKind newState)
        {
        }

        private bool UpdateTransition(GameTime gameTime, TimeSpan time, int direction)
        {
            float delta;
            if (time == TimeSpan.Zero)
            {
                // A zero duration completes the transition in a single step.
                delta = 1f;
            }
            else
            {
                // The step is the frame's share of the duration, e.g. 16 ms of a 150 ms transition
                // moves about 0.107.
                delta = (float)(gameTime.ElapsedGameTime.TotalMilliseconds / time.TotalMilliseconds);
            }

            this.transitionPosition += delta * (float)direction;
            // Returns false once the position reaches the end for this direction, clamping any
            // overshoot; true means still moving.
            if ((direction < 0 && this.transitionPosition <= 0f) || (direction > 0 && this.transitionPosition >= 1f))
            {
                this.transitionPosition = MathHelper.Clamp(this.transitionPosition, 0f, 1f);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Specifies that the window should close.
        /// </summary>
        public void ExitScreen()
        {
            // Without an off transition the screen is removed at once; otherwise removal waits for
            // the fade in UpdateScreen.
            if (this.transitionOffTime == TimeSpan.Zero)
            {
                this.screenManager.RemoveActiveScreen(this);
            }
            else
            {
                this.exitRequested = true;
            }
        }
    }
}
