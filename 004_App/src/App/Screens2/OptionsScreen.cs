/*
 * Options overlay for a running game screen. ShowOver shows it on top, its buttons are matched by
 * frame index, and its board is enabled and reset each time it reaches ScoreKind.Bronze and
 * disabled just before it exits.
 */
using App.Strings;
using Audio;
using Core;
using Core2;
using Exercises;
using Game;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NumberWords;
using Puzzles;
using System;

namespace App.Screens2
{
    /// <summary>
    /// Overlay put on top of a given game screen by ShowOver. It resumes, plays on with that
    /// screen's session, or toggles sound, and it works through the controller's board.
    /// </summary>
    internal class OptionsScreen : TransitionScreen
    {
        private static readonly Vector2 BackgroundPosition = new Vector2(0f, 0f);

        private Texture2D background;

        private ILevelController controller;

        private Component[] buttons;

        private TransitionScreen gameScreen;

        private FlipSprite soundButton;

        public OptionsScreen(TransitionScreen gameScreen)
            : base(StringTable.ScreenContentRoot())
        {
            this.gameScreen = gameScreen;
            SetIsClosing(true);

            TextStyle largeStyle = TextSprite.IsInitialized();
            largeStyle.FontSize = 50;

            TextStyle smallStyle = TextSprite.IsInitialized();
            smallStyle.FontSize = 45;

            // Each button's first argument is its OptionsItem value cast to int, which the handler
            // reads back. The tilts -0.07853982 and 0.20943952 rad are -π/40 and π/15.
            buttons = new Component[]
                    {
                        new TextSprite((int)OptionsItem.Close, new Rectangle(460, 416, 357, 117), StringTable.OptionsResumeText(), largeStyle) {rotation = -0.07853982f, scale = 1.15f},
                        new TextSprite((int)OptionsItem.Select, new Rectangle(506, 563, 246, 96), StringTable.OptionsPlayText(), smallStyle) {rotation = 0.20943952f, scale = 1.2f},
                        soundButton = new FlipSprite((int)OptionsItem.Toggle, 79, 570, StringTable.SoundOnTexture(), StringTable.SoundOffTexture())
                    };

            foreach (var s in buttons)
            {
                s.RegisterFrameChanged(new EventHandler(this.OptionsScreen_OnMenuClick));
                AddScreen(s);
            }
        }

        public static void ShowOver(ScreenManager screenManager, TransitionScreen gameScreen)
        {
            var optionsScreen = new OptionsScreen(gameScreen);
            screenManager.ShowScreen(optionsScreen);
        }

        /// <summary>
        /// Re-enabling here undoes the board disable in CloseMenu each time the screen returns to
        /// ScoreKind.Bronze.
        /// </summary>
        protected override void OnScreenStateChanged(ScoreKind previousState, ScoreKind currentState)
        {
            if (currentState == ScoreKind.Bronze)
            {
                controller.Board().SetEnabled(true);
                controller.Board().Reset();
            }
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            controller = GetService<ILevelController>();
            // The board is reset before this screen's buttons are added as its tiles.
            controller.Board().Reset();
            IGameBoard buttonBottomPanel = controller.Board();
            IHitbox[] hitboxes = buttons;
            buttonBottomPanel.AddTiles(hitboxes);
            if (!Settings2.SoundEnabled())
            {
                soundButton.IsInitialized();
            }
        }

        protected override void OnLoadContent()
        {
            base.OnLoadContent();
            background = content.Load<Texture2D>(StringTable.OptionsBackground());
        }

        private void OptionsScreen_OnMenuClick(object sender, EventArgs args)
        {
            var button = (OptionsItem)((IAnimatedSprite)sender).FrameIndex();
            switch (button)
            {
                // gameScreen must implement IGameSession. Its settings become Speed2.Fast, and the
                // replay screen or the match result screen follows depending on whether its
                // Screen() is an IRotatableItem.
                case OptionsItem.Select:
                    ((IGameSession)gameScreen).SetSettings(Speed2.Fast);
                    if (((IGameSession)gameScreen).Screen() is IRotatableItem)
                    {
                        ReplayScreen.Show(screenManager, gameScreen);
                        return;
                    }
                    MatchResultScreen.Show(screenManager, gameScreen);
                    break;

                case OptionsItem.Close:
                    CloseMenu();
                    break;

                case OptionsItem.Toggle:
                    Settings2.SoundEnabled(!Settings2.SoundEnabled());
                    break;
            }
        }

        /// <summary>
        /// The board is disabled before the exit; OnScreenStateChanged enables it again.
        /// </summary>
        private void CloseMenu()
        {
            controller.Board().SetEnabled(false);
            ExitScreen();
        }

        /// <summary>
        /// Unlike MainMenuScreen2, this also disposes each button after removing its handler.
        /// </summary>
        protected override void OnDispose()
        {
            foreach (var s in buttons)
            {
                s.UnregisterFrameChanged(new EventHandler(this.OptionsScreen_OnMenuClick));
                s.Dispose();
            }
            base.OnDispose();
        }

        /// <summary>
        /// Update is called from here, so it runs every time UpdateScreen does; Update calls
        /// ActivateMenus after the base update.
        /// </summary>
        public override void UpdateScreen(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.UpdateScreen(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            Update(gameTime);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            screenManager.ActivateMenus();
        }

        /// <summary>
        /// The banners are rendered last, after the board advances, so they are drawn over the
        /// buttons.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            spriteBatch.Draw(background, BackgroundPosition, Color.White);
            foreach (Component s in buttons)
            {
                s.Tally(gameTime);
            }
            DrawComponents(gameTime);
            controller.Board().Advance(gameTime);
            screenManager.TopBanner.RenderScreen(spriteBatch);
            screenManager.BottomBanner.RenderScreen(spriteBatch);
        }

        public override string ToString()
        {
            return StringTable.OptionsScreenName();
        }

        private enum OptionsItem
        {
            Select = 0,
            Close = 1,
            Toggle = 2,
            Exit = 3
        }
    }
}
