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

        public MainGame()
        {
            instance = this;
            this.graphics = new GraphicsDeviceManager(this);
        }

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
