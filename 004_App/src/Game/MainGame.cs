using System;
using System.IO;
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
using Microsoft.Xna.Framework.Input;
using NumberWords;
using KeyboardInput = Audio.KeyboardInput;

namespace Game
{
    /// <summary>
    /// The game: owns the graphics device, the services the screens look up, the screen stack and
    /// the root scene (the input controller, its cursor, the status banner and the debug views),
    /// which is drawn over the screens.
    /// </summary>
    public class MainGame : Microsoft.Xna.Framework.Game, IScreenHost
    {
        private static MainGame instance;
        private readonly GraphicsDeviceManager graphics;
        private readonly string startId;
        private SpriteBatch spriteBatch;
        private ScreenManager screenManager;
        private KeyboardInput keyboard;
        private ScaledMouse mouse;
        private Puzzles.NamedScene rootScene;

        public MainGame(string startId)
        {
            instance = this;
            this.startId = startId;
            this.graphics = new GraphicsDeviceManager(this);
            this.graphics.PreparingDeviceSettings += (sender, e) =>
                e.GraphicsDeviceInformation.Adapter = GraphicsAdapter.Adapters.FirstOrDefault(a => a.Description == PreferredAdapterName) ?? e.GraphicsDeviceInformation.Adapter;
            ScreenScale.ApplyDisplayMode(this.graphics, false);
            this.Content.RootDirectory = StringTable.Fd();
        }

        /// <summary>
        /// The device name of the monitor the launcher was on.
        /// </summary>
        public static string PreferredAdapterName { get; set; }

        public static MainGame Instance()
        {
            return instance;
        }

        public object GetService(Type serviceType)
        {
            return this.Services.GetService(serviceType);
        }

        public T GetService<T>()
        {
            return (T)this.Services.GetService(typeof(T));
        }

        ContentManager IScreenHost.Content()
        {
            return this.Content;
        }

        public void AddScreen(Core2.IScreen screen)
        {
            this.rootScene.AddScreen(screen);
        }

        public void RemoveScreen(Core2.IScreen screen)
        {
            this.rootScene.RemoveScreen(screen);
        }

        public GraphicsDeviceManager Graphics()
        {
            return this.graphics;
        }

        /// <summary>
        /// The screen manager's shared parts register with the root scene, and the cursor needs the
        /// music the screen manager starts, so the screen manager initializes first.
        /// </summary>
        protected override void Initialize()
        {
            this.screenManager = new ScreenManager(this);
            this.keyboard = new KeyboardInput(this.screenManager);
            this.mouse = new ScaledMouse();
            var banner = new RandomBannerScreen();
            ILevelController controller = BehaviorLoader.CreateBehavior(Alignment2.Top);
            this.spriteBatch = new SpriteBatch(this.GraphicsDevice);
            this.Services.AddService(typeof(SpriteBatch), this.spriteBatch);
            this.Services.AddService(typeof(ScreenManager), this.screenManager);
            this.Services.AddService(typeof(KeyboardInput), this.keyboard);
            this.Services.AddService(typeof(ScaledMouse), this.mouse);
            this.Services.AddService(typeof(GlyphRasterizer), new GlyphRasterizer());
            this.Services.AddService(typeof(RandomBannerScreen), banner);
            this.Services.AddService(typeof(ILevelController), controller);

            this.rootScene = new Puzzles.NamedScene(nameof(MainGame));
            this.rootScene.Services(this);
            this.screenManager.Initialize2(this.rootScene);
            this.rootScene.AddScreen(banner);
            this.rootScene.AddScreen(controller);
            this.rootScene.AddScreen(controller.Board());
            this.rootScene.AddScreen(new Puzzles.GameScreen());
            this.rootScene.Initialize2(this);
            base.Initialize();
        }

        protected override void LoadContent()
        {
            this.screenManager.LoadContent2(this.Content);
            this.rootScene.LoadContent2(this.Content);
            // A game's id opens that game, as the browser does when one is picked (the browser
            // opened at a game asks it to load before the browser itself is on the stack, so the
            // loading screen would wait under it); a grade's or a theme's id opens the browser there.
            var game = this.startId == null ? null : MenuItem.Create(ItemRegistry.FindByName(this.startId)) as IGameDescriptor;
            if (game != null)
            {
                LoadingScreen.ShowScreenFor(this.screenManager, game);
            }
            else
            {
                this.screenManager.DeferScreen(new FileBrowserScreen(this.startId));
            }
        }

        protected override void Update(GameTime gameTime)
        {
            this.keyboard.UpdateInput(gameTime);
            this.mouse.SetMouseState(Mouse.GetState());
            this.screenManager.Update(gameTime);
            this.rootScene.Update(gameTime);
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            this.GraphicsDevice.Clear(Color.Black);
            ScreenScale.ApplyViewport(this.graphics);
            // Everything draws into one batch in the 1280x720 design space; a sprite with its own
            // transform ends it and opens it again with this one.
            this.spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, ScreenScale.Transform());
            this.screenManager.Draw(gameTime);
            this.rootScene.Draw(gameTime);
            this.spriteBatch.End();
            if (this.keyboard.IsControlPOrPrintScreen())
            {
                this.SaveScreenshot();
            }

            base.Draw(gameTime);
        }

        /// <summary>
        /// Writes what is on screen as a PNG file in the personal screenshots folder.
        /// </summary>
        private void SaveScreenshot()
        {
            int width = this.GraphicsDevice.PresentationParameters.BackBufferWidth;
            int height = this.GraphicsDevice.PresentationParameters.BackBufferHeight;
            var pixels = new Color[width * height];
            this.GraphicsDevice.GetBackBufferData(pixels);
            using (var texture = new Texture2D(this.GraphicsDevice, width, height))
            using (var file = File.Create(CoreHelpers.CreateTimestampedPath()))
            {
                texture.SetData(pixels);
                texture.SaveAsPng(file, width, height);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.screenManager != null)
            {
                this.screenManager.Dispose();
                this.rootScene.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
