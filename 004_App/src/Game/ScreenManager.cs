/*
 * Runs the game's stack of TransitionScreen objects along with a fixed set of shared UI components
 * and the background music. Calls are expected in this order: construct, then Initialize2, then
 * LoadContent2, then Update and Draw each frame, and finally Dispose. A screen is either added now
 * through ShowScreen or AddActiveScreen, or queued in `pending`. Queued screens move into the
 * active list one per frame, and only once that list is empty. When the list is empty and nothing
 * is queued, Update exits the game. Update walks screens from the top down, passing focus and
 * cover flags downward. Draw renders only the topmost non-closing screen plus any closing ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Screens2;
using App.Strings;
using Audio;
using Core;
using Core2;
using Exercises;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NumberWords;
using Puzzles;
using SharpDX.DirectWrite;
using ModeSelectScreen = NumberWords.ModeSelectScreen;

namespace Game
{
    public sealed class ScreenManager : IScreen, IDisposable
    {
        /// <summary>
        /// The descriptor is copied before being passed on, so the new screen never shares it with
        /// the caller. A Phase with no case throws LookupException.
        /// </summary>
        public static TransitionScreen CreateScreen(IGameDescriptor descriptor)
        {
            TransitionScreen screen = null;
            IGameDescriptor copy = descriptor.Copy();
            switch (descriptor.Phase())
            {
                case Phase.Active:
                    screen = new RaceScreen(copy);
                    break;
                case Phase.Paused:
                    screen = new LevelScreen(copy);
                    break;
                case Phase.Resumed:
                    screen = new Core.GameScreen2(copy);
                    break;
                case Phase.Exited:
                    screen = new GameScene(copy);
                    break;
                case Phase.Completed:
                    screen = new GameScreen(copy);
                    break;
                case Phase.Failed:
                    screen = new GameScreen3(copy);
                    break;
                default:
                    throw new LookupException(descriptor.Phase());
            }

            return screen;
        }

        /// <summary>
        /// IsPrepared true means the screen is added as it is. false means it goes back through
        /// ShowScreen to be initialised and loaded when it is taken from the queue.
        /// </summary>
        private struct PendingScreen
        {
            public readonly TransitionScreen Screen;
            public readonly bool IsPrepared;

            public PendingScreen(TransitionScreen screen, bool isPrepared)
            {
                this.Screen = screen;
                this.IsPrepared = isPrepared;
            }
        }

        private SpriteBatch spriteBatch;
        private Texture2D texture;
        private MainGame game;
        private bool initialized;
        private bool contentLoaded;
        /// <summary>
        /// Set while an OptionsScreen is in the active list. It allows only one such screen and
        /// hides the side panels in Draw.
        /// </summary>
        private bool optionsOpen;
        private Queue<PendingScreen> pending;
        private List<TransitionScreen> screens;
        /// <summary>
        /// screensToUpdate and screensToDraw are cleared and refilled each frame rather than
        /// reallocated.
        /// </summary>
        private List<TransitionScreen> screensToUpdate;
        private List<TransitionScreen> screensToDraw;
        /// <summary>
        /// The order matters: Initialize2 and LoadContent2 visit these components front to back,
        /// and UnloadContent and Dispose visit them back to front.
        /// </summary>
        private readonly IScreen[] components;
        private SideSlider mainMenu;
        private SideSlider optionsMenu;
        private TextureTextRenderer headerText;
        private TextureTextRenderer footerText;
        private MusicManager music;
        private ModeSelectScreen topBanner;
        private ModeSelectScreen bottomBanner;
        private ProgressBar leftPanel;
        private ProgressBar rightPanel;

        public TextureTextRenderer HeaderText
        {
            get
            {
                return this.headerText;
            }
        }

        public TextureTextRenderer FooterText
        {
            get
            {
                return this.footerText;
            }
        }

        public SideSlider MainMenu
        {
            get
            {
                return this.mainMenu;
            }
        }

        public SideSlider OptionsMenu
        {
            get
            {
                return this.optionsMenu;
            }
        }

        public ProgressBar LeftPanel
        {
            get
            {
                return this.leftPanel;
            }
        }

        public ProgressBar RightPanel
        {
            get
            {
                return this.rightPanel;
            }
        }

        public ModeSelectScreen TopBanner
        {
            get
            {
                return this.topBanner;
            }
        }

        public ModeSelectScreen BottomBanner
        {
            get
            {
                return this.bottomBanner;
            }
        }

        public ScreenManager(MainGame game)
        {
            this.pending = new Queue<PendingScreen>();
            this.screens = new List<TransitionScreen>();
            this.screensToUpdate = new List<TransitionScreen>();
            this.screensToDraw = new List<TransitionScreen>();
            this.game = game;
            this.music = new MusicManager();
            this.leftPanel = new ProgressBar();
            this.rightPanel = new ProgressBar();
            this.mainMenu = new SideSlider(Orientation.Horizontal);
            this.optionsMenu = new SideSlider(Orientation.Vertical);
            this.topBanner = new ModeSelectScreen(Outcome.Win);
            this.bottomBanner = new ModeSelectScreen(Outcome.Lose);
            this.headerText = new TextureTextRenderer(ScreenManager.CreateHeaderStyle());
            this.footerText = new TextureTextRenderer(ScreenManager.CreateFooterStyle());
            this.components = new IScreen[]
{
    leftPanel,
    rightPanel,
    mainMenu,
    optionsMenu,
    topBanner,
    bottomBanner,
    headerText,
    footerText
};
        }

        /// <summary>
        /// Every setting is written onto the style returned by TextStyle.Default(). The gradient
        /// runs from the top colour at 0 to the bottom colour at 1, and Margin takes the size of
        /// the centred caption panel.
        /// </summary>
        private static TextStyle CreateHeaderStyle()
        {
            TextStyle style = TextStyle.Default();
            style.FontFamily = StringTable.CaptionFontFamily();
            style.Locale = StringTable.CaptionLocale();
            style.FontSize = 25;
            style.Weight = FontWeight.Bold;
            style.Style = FontStyle.Italic;

            style.Fill = new TextStyle.GradientFill(new TextStyle.GradientStop[]
{
    new TextStyle.GradientStop(StringTable.CaptionGradientTop(), 0f),
    new TextStyle.GradientStop(StringTable.CaptionGradientBottom(), 1f)
});

            style.Stroke = new TextStyle.SolidFill(StringTable.CaptionStrokeColor());
            style.Opacity = 3f;
            style.Shadow = new TextStyle.DropShadow(20f, new Vector2(0f, 4f));
            style.Margin = new Vector2((float)CaptionLabel.centeredPanelBounds.Width, (float)CaptionLabel.centeredPanelBounds.Height);
            style.HorizontalAlignment = TextAlignment.Center;
            style.VerticalAlignment = ParagraphAlignment.Center;
            style.WordWrap = WordWrapping.Wrap;
            return style;
        }

        /// <summary>
        /// Reuses the header style in full and overrides only Margin, which takes the corner
        /// panel's size.
        /// </summary>
        private static TextStyle CreateFooterStyle()
        {
            TextStyle style = ScreenManager.CreateHeaderStyle();
            style.Margin = new Vector2((float)CaptionLabel.cornerPanelBounds.Width, (float)CaptionLabel.cornerPanelBounds.Height);
            return style;
        }

        /// <summary>
        /// Preloads 21 header captions and 6 footer captions. It is called only after every
        /// component, including both renderers, has run LoadContent2.
        /// </summary>
        private void PreloadCaptions()
        {
            headerText.Preload(StringTable.HeaderCaption01());
            headerText.Preload(StringTable.HeaderCaption02());
            headerText.Preload(StringTable.HeaderCaption03());
            headerText.Preload(StringTable.HeaderCaption04());
            headerText.Preload(StringTable.HeaderCaption05());
            headerText.Preload(StringTable.HeaderCaption06());
            headerText.Preload(StringTable.HeaderCaption07());
            headerText.Preload(StringTable.HeaderCaption08());
            headerText.Preload(StringTable.HeaderCaption09());
            headerText.Preload(StringTable.HeaderCaption10());
            headerText.Preload(StringTable.HeaderCaption11());
            headerText.Preload(StringTable.HeaderCaption12());
            headerText.Preload(StringTable.HeaderCaption13());
            headerText.Preload(StringTable.HeaderCaption14());
            headerText.Preload(StringTable.HeaderCaption15());
            headerText.Preload(StringTable.HeaderCaption16());
            headerText.Preload(StringTable.HeaderCaption17());
            headerText.Preload(StringTable.HeaderCaption18());
            headerText.Preload(StringTable.HeaderCaption19());
            headerText.Preload(StringTable.HeaderCaption20());
            headerText.Preload(StringTable.HeaderCaption21());
            footerText.Preload(StringTable.FooterCaption01());
            footerText.Preload(StringTable.FooterCaption02());
            footerText.Preload(StringTable.FooterCaption03());
            footerText.Preload(StringTable.FooterCaption04());
            footerText.Preload(StringTable.FooterCaption05());
            footerText.Preload(StringTable.FooterCaption06());
        }

        /// <summary>
        /// ResumeMusic and SuspendMusic only gate later PlayCurrent calls, and neither starts or
        /// stops a track that is already playing.
        /// </summary>
        public void ActivateMenus()
        {
            this.music.ResumeMusic();
            this.mainMenu.SetVisible(true);
            this.optionsMenu.SetVisible(true);
        }

        public void DeactivateMenus()
        {
            this.music.SuspendMusic();
            this.mainMenu.SetVisible(false);
            this.optionsMenu.SetVisible(false);
            this.mainMenu.SetCorrect(false);
            this.optionsMenu.SetCorrect(false);
        }

        public void ResetClock()
        {
            this.game.ResetElapsedTime();
        }

        /// <summary>
        /// Starts the background music and registers the MusicManager with game.Services, where
        /// screens can fetch it. MonoGame's AddService throws if that type is already registered,
        /// so this must run only once. initialized is set last, and ShowScreen checks it.
        /// </summary>
        public void Initialize2(IScreenHost host)
        {
            this.spriteBatch = host.GetService<SpriteBatch>();
            this.music.LoadAndPlayMusic();
            this.game.Services.AddService(typeof(MusicManager), this.music);
            for (int i = 0; i < this.components.Length; i++)
            {
                this.components[i].Initialize2(host);
            }

            this.initialized = true;
        }

        /// <summary>
        /// Screens added before content was loaded get their content here. Screens shown afterwards
        /// load it in ShowScreen, because contentLoaded is then true.
        /// </summary>
        public void LoadContent2(ContentManager content)
        {
            this.texture = content.Load<Texture2D>(StringTable.BackgroundTexture());
            foreach (IScreen component in this.components)
            {
                component.LoadContent2(content);
            }

            this.PreloadCaptions();
            foreach (TransitionScreen screen in this.screens)
            {
                screen.LoadContent2(content);
            }

            this.contentLoaded = true;
        }

        /// <summary>
        /// Screens unload before components, and components in reverse order of loading.
        /// </summary>
        public void UnloadContent()
        {
            foreach (TransitionScreen screen in this.screens)
            {
                screen.UnloadContent();
            }

            for (int i = this.components.Length - 1; i >= 0; i--)
            {
                this.components[i].UnloadContent();
            }
        }

        /// <summary>
        /// Banners and menus tick every frame whatever the screen stack holds. The snapshot in
        /// screensToUpdate lets screens be added or removed during the loop, and RemoveActiveScreen
        /// also removes a screen from the snapshot.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            this.topBanner.Update(gameTime);
            this.bottomBanner.Update(gameTime);
            this.mainMenu.Tick(gameTime);
            this.optionsMenu.Tick(gameTime);
            this.screensToUpdate.Clear();
            foreach (TransitionScreen screen in this.screens)
            {
                this.screensToUpdate.Add(screen);
            }

            // otherScreenHasFocus starts true when the game window is inactive, so in that case no
            // screen receives Update.
            bool otherScreenHasFocus = !this.game.IsActive;
            bool coveredByOtherScreen = false;
            while (this.screensToUpdate.Count > 0)
            {
                // Popping from the end visits the topmost screen first.
                TransitionScreen screen = this.screensToUpdate[this.screensToUpdate.Count - 1];
                this.screensToUpdate.RemoveAt(this.screensToUpdate.Count - 1);
                screen.UpdateScreen(gameTime, otherScreenHasFocus, coveredByOtherScreen);
                // Only screens whose state is the default or Bronze take focus or cover those
                // below. Example: with [A, B], both Bronze and the game active, B gets
                // UpdateScreen(false, false) and Update, then sets both flags. A then gets
                // UpdateScreen(true, true) and no Update. A closing screen takes focus but covers
                // nothing.
                if (screen.GetScreenState() == default(ScoreKind) || screen.GetScreenState() == ScoreKind.Bronze)
                {
                    if (!otherScreenHasFocus)
                    {
                        if (!screen.Services())
                        {
                            screen.Update(gameTime);
                        }

                        otherScreenHasFocus = true;
                    }

                    if (!screen.GetIsClosing())
                    {
                        coveredByOtherScreen = true;
                    }
                }
            }

            // A queued screen is taken only when no screen is active, and just one per frame. With
            // nothing queued either, the game exits.
            if (this.screens.Count == 0)
            {
                if (this.pending.Count > 0)
                {
                    PendingScreen next = this.pending.Dequeue();
                    if (next.IsPrepared)
                    {
                        this.AddActiveScreen(next.Screen);
                    }
                    else
                    {
                        this.ShowScreen(next.Screen);
                    }

                    return;
                }

                this.game.Exit();
            }
        }

        public void Draw(GameTime gameTime)
        {
            this.screensToDraw.Clear();
            // Screens in the Gold state and screens whose Services() returns true are not drawn.
            TransitionScreen[] visible = this.screens.Where(s => s.GetScreenState() != ScoreKind.Gold && !s.Services()).ToArray();
            // Only the last non-closing screen is drawn. Closing screens are drawn after it in
            // list order, so they appear over it.
            TransitionScreen topScreen = visible.Where(s => !s.GetIsClosing()).LastOrDefault();
            if (topScreen != null)
            {
                this.screensToDraw.Add(topScreen);
            }

            foreach (TransitionScreen overlay in visible.Where(s => s.GetIsClosing()))
            {
                this.screensToDraw.Add(overlay);
            }

            foreach (TransitionScreen screen in this.screensToDraw)
            {
                screen.Draw(gameTime);
            }

            // The side panels are drawn at x 200 and x 930 unless an options screen is open.
            if (!this.optionsOpen)
            {
                this.leftPanel.DrawBar(this.spriteBatch, new Vector2(200f, 0f));
                this.rightPanel.DrawBar(this.spriteBatch, new Vector2(930f, 0f));
            }

            if (this.mainMenu.IsHighlighted() || this.optionsMenu.IsHighlighted())
            {
                this.mainMenu.Tally(gameTime);
                this.optionsMenu.Tally(gameTime);
            }
        }

        /// <summary>
        /// Content is unloaded before the screens and components are disposed. Screens are disposed
        /// from a copy of the list, and the music field takes whatever DisposeAndClear returns.
        /// </summary>
        public void Dispose()
        {
            this.UnloadContent();
            foreach (TransitionScreen screen in this.screens.ToArray())
            {
                CoreHelpers.DisposeAndClear(screen);
            }

            this.screens.Clear();
            for (int j = this.components.Length - 1; j >= 0; j--)
            {
                this.components[j].Dispose();
            }

            this.music = (MusicManager)CoreHelpers.DisposeAndClear(this.music);
        }

        public TransitionScreen[] GetActiveScreens()
        {
            return this.screens.ToArray();
        }

        /// <summary>
        /// Before Initialize2 has run, the screen is queued unprepared. Update later passes it back
        /// here once the active list is empty. Content loads here only if LoadContent2 has already
        /// run. Otherwise LoadContent2 loads it later.
        /// </summary>
        public void ShowScreen(TransitionScreen screen)
        {
            screen.SetExitRequested(false);
            if (this.initialized)
            {
                screen.Services(this.game);
                screen.Initialize2(null);
                if (this.contentLoaded)
                {
                    screen.LoadContent2(null);
                }

                this.AddActiveScreen(screen);
                return;
            }

            this.DeferScreen(screen);
        }

        /// <summary>
        /// Prepares the screen at once, whatever state the manager is in, and queues it as
        /// prepared, so Update adds it without preparing it again.
        /// </summary>
        public void ActivateScreen(TransitionScreen screen)
        {
            screen.Services(this.game);
            screen.Initialize2(null);
            screen.LoadContent2(null);
            this.pending.Enqueue(new PendingScreen(screen, true));
        }

        public void DeferScreen(TransitionScreen screen)
        {
            this.pending.Enqueue(new PendingScreen(screen, false));
        }

        /// <summary>
        /// Queues the screen as prepared, but nothing here initialises it or loads its content.
        /// </summary>
        public void EnqueueScreen(TransitionScreen screen)
        {
            this.pending.Enqueue(new PendingScreen(screen, true));
        }

        /// <summary>
        /// Throws NotSupportedException if an OptionsScreen is added while another is already
        /// active.
        /// </summary>
        public void AddActiveScreen(TransitionScreen screen)
        {
            if (screen is OptionsScreen)
            {
                if (this.optionsOpen)
                {
                    throw new NotSupportedException(StringTable.OptionsScreenAlreadyShown());
                }

                this.optionsOpen = true;
            }

            screen.SetExitRequested(false);
            this.screens.Add(screen);
        }

        /// <summary>
        /// Content is unloaded and the screen disposed only once the manager is initialised.
        /// Removing it from screensToUpdate stops a screen removed mid-Update from being updated
        /// later in the same frame.
        /// </summary>
        public void RemoveActiveScreen(TransitionScreen screen)
        {
            if (screen is OptionsScreen)
            {
                this.optionsOpen = false;
            }

            if (this.initialized)
            {
                screen.UnloadContent();
                screen.Dispose();
            }

            this.screens.Remove(screen);
            this.screensToUpdate.Remove(screen);
        }
    }
}
