using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Audio
{
    using global::Game;

    /// <summary>
    /// Keyboard input manager.
    /// </summary>
    public class KeyboardInput
    {
        private KeyboardState currentState;

        private KeyboardState previousState;

        private GameTime gameTime;

        private readonly ScreenManager screenManager;

        /// <summary>
        /// Gets the screen manager.
        /// </summary>
        public ScreenManager GetScreenManager()
        {
            return this.screenManager;
        }

        /// <summary>
        /// Gets the game time.
        /// </summary>
        public GameTime GetGameTime()
        {
            return this.gameTime;
        }

        /// <summary>
        /// Gets a value indicating whether Escape was released.
        /// </summary>
        public bool IsEscapePressed()
        {
            return this.WasKeyReleased(Keys.Escape);
        }

        /// <summary>
        /// Gets a value indicating whether F10 or C was released.
        /// </summary>
        public bool IsF10OrCPressed()
        {
            return this.WasKeyReleased(Keys.F10) || this.WasKeyReleased(Keys.C);
        }

        /// <summary>
        /// Gets a value indicating whether F8 was released.
        /// </summary>
        public bool IsF8Pressed()
        {
            return this.WasKeyReleased(Keys.F8);
        }

        /// <summary>
        /// Gets a value indicating whether F9 was released.
        /// </summary>
        public bool IsF9Pressed()
        {
            return this.WasKeyReleased(Keys.F9);
        }

        /// <summary>
        /// Gets a value indicating whether F12 was released.
        /// </summary>
        public bool IsF12Pressed()
        {
            return this.WasKeyReleased(Keys.F12);
        }

        /// <summary>
        /// Gets a value indicating whether F11 was released.
        /// </summary>
        public bool IsF11Pressed()
        {
            return this.WasKeyReleased(Keys.F11);
        }

        /// <summary>
        /// Gets a value indicating whether Delete was released.
        /// </summary>
        public bool IsDeletePressed()
        {
            return this.WasKeyReleased(Keys.Delete);
        }

        /// <summary>
        /// Gets a value indicating whether Space was released.
        /// </summary>
        public bool IsSpacePressed()
        {
            return this.WasKeyReleased(Keys.Space);
        }

        /// <summary>
        /// Gets a value indicating whether Space or Escape was released.
        /// </summary>
        public bool IsSpaceOrEscapePressed()
        {
            return this.WasKeyReleased(Keys.Space) || this.WasKeyReleased(Keys.Escape);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KeyboardInput"/> class.
        /// </summary>
        /// <param name="screenManager">Screen manager.</param>
        public KeyboardInput(ScreenManager screenManager)
        {
            this.screenManager = screenManager;

            this.currentState = default(KeyboardState);
            this.previousState = default(KeyboardState);
        }

        /// <summary>
        /// Updates the state.
        /// </summary>
        /// <param name="gameTime">Game time.</param>
        public void UpdateInput(GameTime gameTime)
        {
            this.gameTime = gameTime;

            // The previous snapshot is taken before polling, so each call advances the pair by one
            // frame.
            this.previousState = this.currentState;
            this.currentState = Keyboard.GetState();
        }

        /// <summary>
        /// Checks whether a key was released.
        /// </summary>
        /// <param name="key">Key to check.</param>
        /// <returns><c>true</c> if the key was released; otherwise <c>false</c>.</returns>
        public bool WasKeyReleased(Keys key)
        {
            // A key counts once, on the frame it goes from down to up, not while it is held.
            return this.previousState.IsKeyDown(key) && this.currentState.IsKeyUp(key);
        }

        /// <summary>
        /// Gets a value indicating whether Control+P or Print Screen was released.
        /// </summary>
        /// <returns>True if either combination was released; otherwise, false.</returns>
        public bool IsControlPOrPrintScreen()
        {
            // Control is checked in the current state, so it must still be held when P is
            // released.
            bool flag = this.currentState.IsKeyDown(Keys.LeftControl) || this.currentState.IsKeyDown(Keys.RightControl);
            bool flag2 = this.previousState.IsKeyDown(Keys.P) && this.currentState.IsKeyUp(Keys.P);
            bool flag3 = flag && flag2;
            bool flag4 = this.previousState.IsKeyDown(Keys.PrintScreen) && this.currentState.IsKeyUp(Keys.PrintScreen);
            return flag3 || flag4;
        }

        /// <summary>
        /// Checks whether the number key for an item was released.
        /// </summary>
        /// <param name="index">Item index to check.</param>
        /// <returns><c>true</c> if the matching number key was released; otherwise <c>false</c>.</returns>
        public bool IsNumberKeyPressed(int index)
        {
            // Only the first two items have number keys; any other index returns false.
            switch (index)
            {
                case 0:
                    return this.WasKeyReleased(Keys.D1);

                case 1:
                    return this.WasKeyReleased(Keys.D2);

                default:
                    return false;
            }
        }

        /// <summary>
        /// Checks whether Enter or Escape was released, or else asks the given check.
        /// </summary>
        /// <param name="func">Additional check to use.</param>
        /// <returns><c>true</c> if Enter or Escape was released or the check succeeds.</returns>
        public bool IsEnterEscapeOrCustom(Func<bool> func)
        {
            if (this.WasKeyReleased(Keys.Enter) || this.WasKeyReleased(Keys.Escape))
            {
                return true;
            }

            // The custom check runs only when neither Enter nor Escape was released.
            return func();
        }
    }
}
