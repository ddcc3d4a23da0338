/*
 * Three transition screens move the player between menus and a game session. LoadingScreen exits
 * every active screen and shows itself. Once it is the only active screen and in the
 * ScoreKind.Bronze state, it initializes and loads the queued screens, then swaps itself for them
 * when none of them reports Services() as true. ModeSelectScreen shows the mode picked by the
 * session descriptor's phase and waits for one or two players to be ready before exiting; Escape
 * or its title button goes back through LoadingScreen.ShowIntro. MainMenuScreen2 turns button
 * clicks, identified by frame index, into new game, continue, back, credits or a sound toggle.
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
using System.Linq;
using FontStyle = SharpDX.DirectWrite.FontStyle;
using FontWeight = SharpDX.DirectWrite.FontWeight;
using ParagraphAlignment = SharpDX.DirectWrite.ParagraphAlignment;
using TextAlignment = SharpDX.DirectWrite.TextAlignment;
using WordWrapping = SharpDX.DirectWrite.WordWrapping;
using Scalar = NumberWords.Scalar;
using Operation = Audio.Operation;
using Grade = NumberWords.Grade;

namespace App.Screens2
{
    /// <summary>
    /// Sits between tearing down the current screens and activating a new set: Draw decides when
    /// loading may start, and UpdateScreen does the loading and the swap.
    /// </summary>
    internal sealed class LoadingScreen : TransitionScreen
    {
        /// <summary>
        /// Top-left point where the current loading animation frame is drawn; used only when
        /// showBackground is true.
        /// </summary>
        private static readonly Vector2 animationPosition = new Vector2(556f, 535f);

        private bool showBackground;

        /// <summary>
        /// Set by Draw and never cleared; until it is true, UpdateScreen does nothing beyond the
        /// base update.
        /// </summary>
        private bool readyToLoad;

        private Texture2D background;

        private IGameMenu loadingAnimation;

        /// <summary>
        /// The animation writes its current source rectangle here and its sheet texture into
        /// animationTexture; Draw reads both every frame.
        /// </summary>
        private RectangleBox animationFrame;

        private TextureHolder animationTexture;

        /// <summary>
        /// Makes sure Services, Initialize2 and LoadContent2 run only once per queued screen, even
        /// though UpdateScreen keeps running while it waits for them to become ready.
        /// </summary>
        private bool screensInitialized;

        /// <summary>
        /// Screens that replace this one, added to the manager in array order once they are all
        /// ready.
        /// </summary>
        private TransitionScreen[] screensToLoad;

        /// <summary>
        /// Private, so callers go through the static helpers, which exit the current screens first.
        /// </summary>
        private LoadingScreen(bool showBackground, TransitionScreen[] screensToLoad)
                : base(StringTable.ScreenContentRoot())
        {
            this.showBackground = showBackground;
            this.screensToLoad = screensToLoad;
            SetIsActive(true);
            SetTransitionOnTime(DefaultTransitionOnTime);
            SetTransitionOffTime(DefaultTransitionOffTime);
            animationFrame = new RectangleBox();
            animationTexture = new TextureHolder();
            // Registered in componentGroup so it advances with the screen's components;
            // OnInitialize opens it.
            loadingAnimation = componentGroup.Add<HoldAnimation>(new HoldAnimation(new SpriteAnimation(animationFrame, animationTexture, 1.3, new ImageSource2[] { new ImageSource2(StringTable.LoadingAnimationSheet(), 40, 10) })));
        }

        /// <summary>
        /// The queued screens are not given to the manager here; UpdateScreen adds them later,
        /// after this screen has become the only active one.
        /// </summary>
        public static void ShowWithScreens(ScreenManager screenManager, bool showBackground, params TransitionScreen[] screensToLoad)
        {
            foreach (TransitionScreen screen in screenManager.GetActiveScreens())
            {
                screen.ExitScreen();
            }
            var loadingScreen = new LoadingScreen(showBackground, screensToLoad);
            screenManager.ShowScreen(loadingScreen);
        }

        /// <summary>
        /// Defers a file browser directly, without a loading screen and without exiting the current
        /// screens.
        /// </summary>
        public static void ShowStartScreen(ScreenManager screenManager)
        {
            screenManager.DeferScreen(new FileBrowserScreen(null));
        }

        /// <summary>
        /// Reads and clears the intro-seen flag that New Game sets. The first return after New Game
        /// shows the main menu with no fade-in and clears the flag; any later return shows the file
        /// browser.
        /// </summary>
        public static void ShowIntro(ScreenManager screenManager, IGameDescriptor descriptor)
        {
            if (GameState.GetIntroSeen())
            {
                GameState.SetIntroSeen(false);
                ShowWithScreens(screenManager, true, new MainMenuScreen2(false));
                return;
            }
            ShowWithScreens(screenManager, true, new FileBrowserScreen(null));
        }

        /// <summary>
        /// The screen made by CreateScreen is cast to IGameSession, so a descriptor whose screen
        /// does not implement it throws here. The game screen is queued before the mode select
        /// screen, and both are added to the manager in that order.
        /// </summary>
        public static void ShowScreenFor(ScreenManager screenManager, IGameDescriptor descriptor)
        {
            TransitionScreen gameScreen = ScreenManager.CreateScreen(descriptor);
            TransitionScreen modeSelect = new ModeSelectScreen((IGameSession)gameScreen);
            ShowWithScreens(screenManager, true, gameScreen, modeSelect);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Starts the loading animation after the base initialization has run.
            loadingAnimation.Open();
        }

        protected override void OnLoadContent()
        {
            base.OnLoadContent();
            // The background is loaded even when showBackground is false, in which case it is
            // never drawn.
            background = content.Load<Texture2D>(StringTable.LoadingBackground());
        }

        public override void UpdateScreen(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.UpdateScreen(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            if (readyToLoad)
            {
                if (!screensInitialized)
                {
                    // Each queued screen gets the game's services, is initialized with null, and
                    // loads its content through this screen's content manager.
                    foreach (TransitionScreen screen in screensToLoad)
                    {
                        screen.Services(MainGame.Instance());
                        screen.Initialize2(null);
                        screen.LoadContent2(content);
                    }
                    screensInitialized = true;
                }
                // A screen whose Services() still returns true keeps this screen in place, and the
                // check repeats on every update until the count is zero.
                if (screensToLoad.Count(screen => screen.Services()) == 0)
                {
                    // This screen is removed before the queued screens are added, and the clock is
                    // reset after the swap.
                    screenManager.RemoveActiveScreen(this);
                    foreach (TransitionScreen screen in screensToLoad)
                    {
                        screenManager.AddActiveScreen(screen);
                    }
                    screenManager.ResetClock();
                }
            }
        }

        protected override void OnUnloadContent()
        {
            base.OnUnloadContent();
            screenManager.DeactivateMenus();
        }

        /// <summary>
        /// readyToLoad is set here, not in Update, so loading starts on the update that follows the
        /// first qualifying draw.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            DrawComponents(gameTime);
            // Requires the manager to report exactly one active screen, so the screens exited in
            // ShowWithScreens must be gone before loading begins.
            if (GetScreenState() == ScoreKind.Bronze && screenManager.GetActiveScreens().Length == 1)
            {
                readyToLoad = true;
            }
            if (showBackground)
            {
                // Both the background and the animation frame fade with the transition alpha; with
                // showBackground false only the components are drawn.
                Color workingColor = Color.White * GetTransitionAlpha();
                spriteBatch.Draw(background, Vector2.Zero, workingColor);
                spriteBatch.Draw(animationTexture.Texture(), animationPosition, animationFrame.Bounds(), workingColor);
            }
        }

        public override string ToString()
        {
            return StringTable.LoadingScreenName();
        }
    }

    /// <summary>
    /// Shows the chosen mode's image and three captions, draws a panel and status text for each
    /// joined player, and pulses a bar while the controller reports IsComplete.
    /// </summary>
    internal class ModeSelectScreen : TransitionScreen
    {
        /// <summary>
        /// NotReady and Ready are both playerStates values and indices into statusTexts: 0 selects
        /// Text040 and 1 selects PlayerReadyText.
        /// </summary>
        private const int NotReady = 0;

        private const int Ready = 1;

        /// <summary>
        /// PlayerCount sizes the per-player arrays. MaxPlayers is the playerCount value at which
        /// both players, not just the left one, must be ready.
        /// </summary>
        private const int PlayerCount = 2;

        private const int MaxPlayers = 2;

        /// <summary>
        /// LeftPlayer and RightPlayer index every per-player array.
        /// </summary>
        private const int LeftPlayer = 0;

        private const int RightPlayer = 1;

        private static readonly Vector2 ModeImagePosition = new Vector2(70f, 80f);

        private static readonly Vector2 LeftPlayerPosition = new Vector2(20f, 319f);

        private static readonly Vector2 RightPlayerPosition = new Vector2(1059f, 319f);

        /// <summary>
        /// Height in pixels that the controller's Position is scaled to when the bar track is laid
        /// out.
        /// </summary>
        private static readonly float BarHeight = 170f;

        private static readonly Vector2 BaseStyleMargin = new Vector2(252f, 77f);

        /// <summary>
        /// The caption positions are offsets from ModeImagePosition; for example the left caption
        /// lands at (85+70, 351+80) = (155, 431).
        /// </summary>
        private static readonly Vector2 LeftTextPosition = new Vector2(85f, 351f) + ModeImagePosition;

        private static readonly Vector2 CenterTextPosition = new Vector2(434f, 346f) + ModeImagePosition;

        private static readonly Vector2 RightTextPosition = new Vector2(799f, 351f) + ModeImagePosition;

        private static readonly Vector2 SideStyleMargin = new Vector2(209f, 78f);

        private static readonly Vector2 RightStatusPosition = new Vector2(871f, 563f);

        private static readonly Vector2 LeftStatusPosition = new Vector2(199f, 563f);

        private static readonly Vector2 LeftPanelPosition = new Vector2(175f, 556f);

        private static readonly Vector2 RightPanelPosition = new Vector2(848f, 556f);

        /// <summary>
        /// Player panels are drawn, and tiles count as active players, only after three seconds of
        /// accumulated update time.
        /// </summary>
        private static readonly TimeSpan StartDelay = TimeSpan.FromSeconds(3d);

        private Texture2D background;

        private TextureHolder[] playerTextures;

        private RectangleBox[] playerFrames;

        private IGameMenu[] playerAnimations;

        private IGameScreen[] playerScreens;

        /// <summary>
        /// Holds NotReady or Ready for each player; nothing in this class sets a player back to
        /// NotReady.
        /// </summary>
        private int[] playerStates;

        private Texture2D modeImage;

        private Texture2D barTexture;

        private Texture2D leftPanel;

        private Texture2D rightPanel;

        /// <summary>
        /// Shared by the pulse tweens and the bar draw call, so the tweens drive the bar's
        /// on-screen scale.
        /// </summary>
        private Scalar barScale;

        private Vector2 barSize;

        private Vector2 barPosition;

        private Vector2 barOrigin;

        private IGameMenu pulseAnimation;

        private IGameDescriptor descriptor;

        /// <summary>
        /// Highest number of active players seen so far; UpdatePlayers only ever raises it.
        /// </summary>
        private int playerCount;

        private IGameSession session;

        private ILevelController controller;

        private Component titleButton;

        /// <summary>
        /// The track rectangle passed to controller.MoveBetween. It stays zero until the controller
        /// reports a non-zero Position and UpdateBarLayout runs.
        /// </summary>
        private Vector2 trackPosition;

        private Vector2 trackSize;

        private readonly TextureTextRenderer modeTextRenderer;

        private readonly TextureTextRenderer leftStatusRenderer;

        private readonly TextureTextRenderer rightStatusRenderer;

        private string leftText;

        private string centerText;

        private string rightText;

        private string[] statusTexts;

        /// <summary>
        /// Game time summed in Update; compared with StartDelay.
        /// </summary>
        private TimeSpan elapsed;

        /// <summary>
        /// Makes the banner entity animations start only once, on the first draw.
        /// </summary>
        private bool firstDraw = true;

        public ModeSelectScreen(IGameSession session)
            : base(StringTable.ScreenContentRoot())
        {
            this.session = session;
            descriptor = session.Descriptor();
            SetTransitionOnTime(DefaultTransitionOnTime);
            SetTransitionOffTime(DefaultTransitionOffTime);
            playerCount = 0;

            // The descriptor is cast to MenuItem for its Phase() string, which is the item's
            // Detail; a descriptor that is not a MenuItem throws here.
            titleButton = new TextSprite(0, new Vector2(413f, 24f), ((MenuItem)session.Descriptor()).Phase(), TextSprite.IsInitialized(), StringTable.ButtonSound(), new Vector2(417f, 87f), (Matrix?)null);
            // OnDispose removes this handler with a new delegate for the same target and method,
            // which C# delegate equality treats as the same handler.
            titleButton.RegisterFrameChanged(new EventHandler(this.OnTitleClicked));
            AddScreen(titleButton);

            playerScreens = new IGameScreen[PlayerCount];
            // Ordered so that playerStates values index the right text.
            statusTexts = new string[] { StringTable.Text040(), StringTable.PlayerReadyText() };
            playerStates = new int[PlayerCount];
            playerTextures = new TextureHolder[] { new TextureHolder(), new TextureHolder() };
            playerFrames = new RectangleBox[] { new RectangleBox(), new RectangleBox() };
            playerAnimations = new IGameMenu[PlayerCount];
            // Each player's animation writes into its own frame and texture holder, which Draw
            // reads at that player's position.
            playerAnimations[LeftPlayer] = componentGroup.Add<HoldAnimation>(new HoldAnimation(new SpriteAnimation(playerFrames[LeftPlayer], playerTextures[LeftPlayer], 0.65, new SheetCell(0, 0), new ImageSource2[] { new ImageSource2(StringTable.LeftPlayerAnimationSheet(), 20, 10) })));
            playerAnimations[RightPlayer] = componentGroup.Add<HoldAnimation>(new HoldAnimation(new SpriteAnimation(playerFrames[RightPlayer], playerTextures[RightPlayer], 0.65, new SheetCell(0, 0), new ImageSource2[] { new ImageSource2(StringTable.RightPlayerAnimationSheet(), 20, 10) })));

            barScale = new Scalar(0.8f);
            // The sequence of two tweens and a delay animates barScale; OnInitialize opens it.
            pulseAnimation = componentGroup.Add<HoldAnimation>(new HoldAnimation(new SequenceAnimation(new IGameMenu[]
            {
                new ScalarTween(barScale, 0.7f, 0.65f, 0.3),
                new ScalarTween(barScale, 0.65f, 0.7f, 0.3),
                new DelayAnimation(1d)
            })));

            // Captions use the base style. The left status is trailing-aligned and the right
            // status leading-aligned.
            modeTextRenderer = new TextureTextRenderer(CreateBaseStyle());
            leftStatusRenderer = new TextureTextRenderer(CreateSideStyle(TextAlignment.Trailing));
            rightStatusRenderer = new TextureTextRenderer(CreateSideStyle(TextAlignment.Leading));
            AddScreen(modeTextRenderer);
            AddScreen(leftStatusRenderer);
            AddScreen(rightStatusRenderer);
        }

        /// <summary>
        /// Builds a new style from TextStyle.Default on every call, so each renderer and
        /// CreateSideStyle gets its own instance.
        /// </summary>
        private static TextStyle CreateBaseStyle()
        {
            TextStyle style = TextStyle.Default();
            style.FontFamily = StringTable.StyleFontFamily();
            style.Locale = StringTable.StyleLocale();
            style.FontSize = 25;
            style.Weight = FontWeight.Bold;
            style.Style = FontStyle.Italic;
            style.Fill = new TextStyle.GradientFill(new TextStyle.GradientStop[]
            {
                new TextStyle.GradientStop(StringTable.StyleGradientTop(), 0f),
                new TextStyle.GradientStop(StringTable.StyleGradientBottom(), 1f)
            });
            style.Stroke = new TextStyle.SolidFill(StringTable.StyleStrokeColor());
            style.Opacity = 3f;
            style.Shadow = new TextStyle.DropShadow(19f, new Vector2(0f, 7f));
            style.Margin = BaseStyleMargin;
            style.HorizontalAlignment = TextAlignment.Center;
            style.VerticalAlignment = ParagraphAlignment.Center;
            style.WordWrap = WordWrapping.Wrap;
            return style;
        }

        /// <summary>
        /// Keeps the base font family, locale, weight, italic, opacity, shadow, vertical alignment
        /// and wrapping, and replaces the size, fill, stroke, horizontal alignment and margin.
        /// </summary>
        private static TextStyle CreateSideStyle(TextAlignment alignment)
        {
            TextStyle style = CreateBaseStyle();
            style.FontSize = 30;
            style.Fill = new TextStyle.SolidFill(StringTable.SideStyleFill());
            style.Stroke = new TextStyle.SolidFill(StringTable.SideStyleStroke());
            style.HorizontalAlignment = alignment;
            style.Margin = SideStyleMargin;
            return style;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // The controller comes from the services, so it is available only after base
            // initialization; Draw, Update and UpdatePlayers all depend on it.
            controller = GetService<ILevelController>();
            controller.Board().AddTiles(new IHitbox[] { titleButton });
            controller.SetStarted(true);
            // Layout may come out as zero here if the controller has no Position yet; Update
            // retries once it does.
            UpdateBarLayout();
            for (int i = 0; i < PlayerCount; i++)
            {
                playerAnimations[i].Open();
                // Both players' screens come from controller.Output(), called once per player.
                playerScreens[i] = controller.Output();
            }
            pulseAnimation.Open();
        }

        /// <summary>
        /// Centers a bar track 10 px above the bottom of a 1280×720 frame. If ScaleKeepingAspect
        /// returns (340, 170), the track is at (470, 540) and the bar at (810, 540), the right end
        /// of the track.
        /// </summary>
        private void UpdateBarLayout()
        {
            trackSize = CoreHelpers.ScaleKeepingAspect(controller.Position(), BarHeight);
            trackPosition.Y = 720f - BarHeight - 10f;
            trackPosition.X = (1280f - trackSize.X) / 2f;
            barPosition.X = trackPosition.X + trackSize.X;
            barPosition.Y = trackPosition.Y;
        }

        protected override void OnLoadContent()
        {
            base.OnLoadContent();
            background = content.Load<Texture2D>(StringTable.ModeSelectBackground());
            barTexture = content.Load<Texture2D>(StringTable.ModeSelectBar());
            barSize = new Vector2(barTexture.Width, barTexture.Height);
            // The origin is the texture's center, so the scale from barScale grows and shrinks the
            // bar around barPosition.
            barOrigin = barSize / 2f;
            UpdateBarLayout();
            leftPanel = content.Load<Texture2D>(StringTable.LeftPlayerPanel());
            rightPanel = content.Load<Texture2D>(StringTable.RightPlayerPanel());
            // Picks the mode image and the three captions from the descriptor's phase. Any phase
            // not listed throws LookupException, so content loading fails for it.
            switch (descriptor.Phase())
            {
                case Phase.Active:
                    modeImage = content.Load<Texture2D>(StringTable.AdditionImage());
                    leftText = StringTable.AdditionLeftText();
                    centerText = StringTable.AdditionCenterText();
                    rightText = StringTable.AdditionRightText();
                    break;
                case Phase.Paused:
                    modeImage = content.Load<Texture2D>(StringTable.DecompositionImage());
                    leftText = StringTable.DecompositionLeftText();
                    centerText = StringTable.DecompositionCenterText();
                    rightText = StringTable.DecompositionRightText();
                    break;
                case Phase.Resumed:
                    modeImage = content.Load<Texture2D>(StringTable.ProportionImage());
                    leftText = StringTable.ProportionLeftText();
                    centerText = StringTable.ProportionCenterText();
                    rightText = StringTable.ProportionRightText();
                    break;
                case Phase.Exited:
                    modeImage = content.Load<Texture2D>(StringTable.SubtractionImage());
                    leftText = StringTable.AdditionLeftText();
                    centerText = StringTable.SubtractionCenterText();
                    rightText = StringTable.SubtractionRightText();
                    break;
                case Phase.Completed:
                    modeImage = content.Load<Texture2D>(StringTable.FactorImage());
                    leftText = StringTable.FactorLeftText();
                    centerText = StringTable.FactorCenterText();
                    rightText = StringTable.FactorRightText();
                    break;
                case Phase.Failed:
                    modeImage = content.Load<Texture2D>(StringTable.ComparisonImage());
                    leftText = StringTable.ComparisonLeftText();
                    centerText = StringTable.ComparisonCenterText();
                    rightText = StringTable.ComparisonRightText();
                    break;
                default:
                    throw new LookupException(descriptor.Phase());
            }
        }

        protected override void OnDispose()
        {
            titleButton.UnregisterFrameChanged(new EventHandler(this.OnTitleClicked));
            base.OnDispose();
        }

        private void OnTitleClicked(object sender, EventArgs args)
        {
            ReturnToMenu();
        }

        /// <summary>
        /// Draw order: background, mode image, captions, components, player panels, bar, then the
        /// board advances.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            Color workingColor = Color.White * GetTransitionAlpha();
            if (firstDraw)
            {
                screenManager.TopBanner.AnimateEntities();
                screenManager.BottomBanner.AnimateEntities();
                firstDraw = false;
            }
            spriteBatch.Draw(background, Vector2.Zero, workingColor);
            spriteBatch.Draw(modeImage, ModeImagePosition, workingColor);
            modeTextRenderer.Draw(spriteBatch, leftText, LeftTextPosition);
            modeTextRenderer.Draw(spriteBatch, centerText, CenterTextPosition);
            modeTextRenderer.Draw(spriteBatch, rightText, RightTextPosition);
            DrawComponents(gameTime);
            if (elapsed >= StartDelay)
            {
                // The left panel appears whenever the controller level is non-zero. The right
                // panel appears only once playerCount has reached MaxPlayers.
                if (controller.Level() != 0)
                {
                    spriteBatch.Draw(playerTextures[LeftPlayer].Texture(), LeftPlayerPosition, playerFrames[LeftPlayer].Bounds(), workingColor);
                    spriteBatch.Draw(leftPanel, LeftPanelPosition, workingColor);
                    // The player's state is used directly as the index into statusTexts.
                    leftStatusRenderer.Draw(spriteBatch, statusTexts[playerStates[LeftPlayer]], LeftStatusPosition, workingColor);
                }
                if (playerCount == MaxPlayers)
                {
                    spriteBatch.Draw(playerTextures[RightPlayer].Texture(), RightPlayerPosition, playerFrames[RightPlayer].Bounds(), workingColor);
                    spriteBatch.Draw(rightPanel, RightPanelPosition, workingColor);
                    rightStatusRenderer.Draw(spriteBatch, statusTexts[playerStates[RightPlayer]], RightStatusPosition, workingColor);
                }
            }
            // The bar is drawn with plain white, so unlike the rest of the screen it does not fade
            // with the transition.
            if (controller.IsComplete())
            {
                // The controller is moved along the track before the bar is drawn over it.
                controller.MoveBetween(trackPosition, trackSize);
                spriteBatch.Draw(barTexture, barPosition, null, Color.White, 0f, barOrigin, barScale.Value(), SpriteEffects.None, 0f);
            }
            controller.Board().Advance(gameTime);
        }

        /// <summary>
        /// elapsed is increased last, so UpdatePlayers and the exit check in this update still see
        /// the previous total.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            screenManager.ActivateMenus();
            base.Update(gameTime);
            UpdatePlayers(gameTime);
            // Re-runs the layout only while trackSize is still zero and the controller now has a
            // Position.
            if (Vector2.Zero != controller.Position() && Vector2.Zero == trackSize)
            {
                UpdateBarLayout();
            }
            for (int i = 0; i < PlayerCount; i++)
            {
                // Number key 0 readies the left player and key 1 the right player.
                if (input.IsNumberKeyPressed(i))
                {
                    playerStates[i] = Ready;
                }
            }
            // && binds tighter than ||. With playerCount at 0 or 1, a ready left player is enough;
            // with playerCount at 2, both states must be Ready.
            if (playerCount < MaxPlayers && playerStates[LeftPlayer] == Ready
                || playerCount == MaxPlayers && playerStates.Count(state => state == Ready) == MaxPlayers)
            {
                ExitScreen();
            }
            if (input.IsEscapePressed())
            {
                ReturnToMenu();
            }
            elapsed += gameTime.ElapsedGameTime;
        }

        /// <summary>
        /// Sets the session to Speed2.Fastest, then ShowIntro exits every active screen, this one
        /// included, and shows the menu or file browser.
        /// </summary>
        private void ReturnToMenu()
        {
            session.SetSettings(Speed2.Fastest);
            LoadingScreen.ShowIntro(screenManager, descriptor);
        }

        /// <summary>
        /// Runs each player's screen with that player's tile every update, up to the smaller of two
        /// and controller.Level(). Controller.Tiles() must hold that many entries, and a tile may
        /// be null. After StartDelay, each non-null tile counts as active; if its screen is paused,
        /// the player becomes Ready and its animation closes.
        /// </summary>
        private void UpdatePlayers(GameTime gameTime)
        {
            int activePlayers = 0;
            for (int i = 0; i < playerStates.Length && i < controller.Level(); i++)
            {
                IPositioned tile = controller.Tiles()[i];
                playerScreens[i].Run(tile, gameTime);
                if (tile != null && elapsed >= StartDelay)
                {
                    activePlayers++;
                    if (playerScreens[i].IsPaused())
                    {
                        playerStates[i] = Ready;
                        playerAnimations[i].Close();
                    }
                }
            }
            // A player index the loop did not reach is run with a null tile: the right player at
            // level 1, the left player at level 0. At level 0 the right player's screen is not
            // run.
            if (controller.Level() == 1)
            {
                playerScreens[RightPlayer].Run(null, gameTime);
            }
            if (controller.Level() == 0)
            {
                playerScreens[LeftPlayer].Run(null, gameTime);
            }
            // For example, if two tiles were seen once, playerCount stays 2 even after one tile
            // goes null, so both players must then be Ready.
            playerCount = Math.Max(activePlayers, playerCount);
        }

        public override string ToString()
        {
            return StringTable.ModeSelectScreenName();
        }
    }

    /// <summary>
    /// Main menu. Each button's MainMenuItem id comes back through FrameIndex() in
    /// MainMenu_OnMenuClick, which decides what happens next.
    /// </summary>
    internal sealed class MainMenuScreen2 : TransitionScreen
    {
        /// <summary>
        /// Formatted once, when the type is first initialized.
        /// </summary>
        private static readonly string VersionText = string.Format(StringTable.VersionFormat(), StringTable.Text335());

        private static readonly string CopyrightText = string.Format(StringTable.CopyrightFormat(), StringTable.CopyrightHolder() + DateTime.Now.Year);

        private Vector2 versionPosition;

        private Vector2 copyrightPosition;

        private Texture2D overlay;

        private Texture2D background;

        private Component[] buttons;

        private FlipSprite soundButton;

        private ILevelController controller;

        private TextureTextRenderer footerRenderer;

        /// <summary>
        /// ShowIntro passes false, so the menu appears with no fade-in.
        /// </summary>
        public MainMenuScreen2(bool fadeIn)
            : base(StringTable.ScreenContentRoot())
        {
            TextStyle largeStyle = TextSprite.IsInitialized();
            largeStyle.FontSize = 60;

            TextStyle mediumStyle = TextSprite.IsInitialized();
            mediumStyle.FontSize = 40;

            TextStyle smallStyle = TextSprite.IsInitialized();

            // Kept in a field as well as in buttons, so OnInitialize can reach it while it is
            // wired up like the other buttons.
            soundButton = new FlipSprite((int)MainMenuItem.ToggleMusic, 79, 570, StringTable.SoundOnTexture(), StringTable.SoundOffTexture());

            // 0.06283186 rad is π/50, about 3.6 degrees; the text buttons alternate its sign to
            // tilt in opposite directions.
            float rads = 0.06283186f;

            // Each button's first argument is its MainMenuItem value cast to int. Quit has no
            // button.
            buttons = new Component[]
            {
               new TextSprite((int)MainMenuItem.Continue, new Rectangle(550, 562, 255, 83), StringTable.MainMenuContinueText(), StringTable.ButtonSound(), smallStyle) {rotation = -rads, scale = 1.2f},

               new TextSprite((int)MainMenuItem.Back, new Rectangle(661, 380, 360, 120), StringTable.MainMenuBackText(), StringTable.ButtonSound(), largeStyle) {rotation = rads, scale = 1.15f},

               new TextSprite((int)MainMenuItem.NewGame, new Rectangle(306, 453, 310, 102), StringTable.MainMenuNewGameText(), StringTable.ButtonSound(), mediumStyle) {rotation = -rads, scale = 1.2f},

               soundButton,

               new ClickableSprite((int)MainMenuItem.Credits, 1078, 570, StringTable.CreditsButtonTexture())
            };

            SetTransitionOnTime(fadeIn ? DefaultTransitionOnTime : TimeSpan.Zero);
            SetTransitionOffTime(DefaultTransitionOffTime);

            footerRenderer = new TextureTextRenderer(Operation.Sequence);

            // Each button becomes a component and gets the shared click handler; OnDispose removes
            // the handler again.
            foreach (var button in buttons)
            {
                AddScreen(button);
                button.RegisterFrameChanged(new EventHandler(this.MainMenu_OnMenuClick));
            }
            AddScreen(footerRenderer);
        }

        /// <summary>
        /// The button board is reset each time the screen enters the ScoreKind.Bronze state.
        /// </summary>
        protected override void OnScreenStateChanged(ScoreKind previousState, ScoreKind currentState)
        {
            if (currentState == ScoreKind.Bronze)
            {
                controller.Board().Reset();
            }
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            if (!Settings2.SoundEnabled())
            {
                soundButton.IsInitialized();
            }
            controller = GetService<ILevelController>();
            IGameBoard buttonBottomPanel = controller.Board();
            // Array covariance lets the Component[] be passed as IHitbox[], which requires
            // Component to implement IHitbox.
            IHitbox[] hitboxes = buttons;
            buttonBottomPanel.AddTiles(hitboxes);
        }

        protected override void OnLoadContent()
        {
            base.OnLoadContent();
            overlay = content.Load<Texture2D>(StringTable.MainMenuOverlay());
            background = content.Load<Texture2D>(StringTable.MainMenuBackground());
            // The footer renderer is loaded here, before Measure is called on it.
            footerRenderer.LoadContent2(content);
            Vector2 versionSize = footerRenderer.Measure(VersionText);
            Vector2 copyrightSize = footerRenderer.Measure(CopyrightText);
            copyrightPosition.X = 735f;
            copyrightPosition.Y = 712f - copyrightSize.Y;
            versionPosition.X = 270f - versionSize.X;
            versionPosition.Y = 712f - versionSize.Y;
        }

        protected override void OnDispose()
        {
            foreach (var s in buttons)
            {
                s.UnregisterFrameChanged(new EventHandler(this.MainMenu_OnMenuClick));
            }
            base.OnDispose();
        }

        public override void Update(GameTime gameTime)
        {
            screenManager.ActivateMenus();
            base.Update(gameTime);
            if (input.IsEscapePressed())
            {
                ExitScreen();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            // The buttons, overlay and footer fade with the transition, but the background is
            // always drawn at full white.
            float alpha = GetTransitionAlpha();
            Color workingColor = Color.White * alpha;
            foreach (Component s in buttons)
            {
                s.SetTint(workingColor);
            }
            spriteBatch.Draw(background, Vector2.Zero, Color.White);
            spriteBatch.Draw(overlay, Vector2.Zero, workingColor);
            DrawComponents(gameTime);
            footerRenderer.Draw(spriteBatch, VersionText, versionPosition, workingColor);
            footerRenderer.Draw(spriteBatch, CopyrightText, copyrightPosition, workingColor);
            controller.Board().Advance(gameTime);
        }

        private void MainMenu_OnMenuClick(object sender, EventArgs args)
        {
            // The sender's FrameIndex() holds the id the button was built with.
            MainMenuItem tag = (MainMenuItem)((IAnimatedSprite)sender).FrameIndex();
            switch (tag)
            {
                case MainMenuItem.NewGame:
                    // Setting the flag makes the next ShowIntro show this menu again. The item is
                    // picked by nested RandomUtil.RandomItem calls over ItemRegistry.GetGroups().
                    GameState.SetIntroSeen(true);
                    ItemNode node = new ItemNode(RandomUtil.RandomItem<IDescribedItem>(RandomUtil.RandomItem<MasterTheme>(RandomUtil.RandomItem<Grade>(ItemRegistry.GetGroups()).Count()).games));
                    node.SetDetail(StringTable.DefaultDetail());
                    LoadingScreen.ShowScreenFor(screenManager, node);
                    break;

                case MainMenuItem.Continue:
                    // A zero off-time makes Continue close the menu without a fade-out.
                    SetTransitionOffTime(TimeSpan.Zero);
                    ExitScreen();
                    break;

                case MainMenuItem.Back:
                    ExitScreen();
                    LoadingScreen.ShowStartScreen(screenManager);
                    break;

                case MainMenuItem.Credits:
                    ExitScreen();
                    screenManager.ActivateScreen(new MainMenuScreen());
                    break;

                case MainMenuItem.ToggleMusic:
                    // Flips the stored sound setting.
                    Settings2.SoundEnabled(!Settings2.SoundEnabled());
                    break;
            }
        }

        public override string ToString()
        {
            return StringTable.MainMenuScreenName();
        }

        private enum MainMenuItem
        {
            Back = 0,
            NewGame = 1,
            Continue = 2,
            Credits = 3,
            ToggleMusic = 4,
            Quit = 5
        }
    }
}
