using System;
using Microsoft.Xna.Framework;

namespace Game
{
    /// <summary>
    /// The game: owns the graphics device, the services the screens look up and the screen stack.
    /// </summary>
    public class MainGame : Microsoft.Xna.Framework.Game, IServiceProvider
    {
        private static MainGame instance;
        private readonly GraphicsDeviceManager graphics;
        private readonly string startId;

        public MainGame(string startId)
        {
            instance = this;
            this.startId = startId;
            this.graphics = new GraphicsDeviceManager(this);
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

        public GraphicsDeviceManager Graphics()
        {
            return this.graphics;
        }
    }
}
