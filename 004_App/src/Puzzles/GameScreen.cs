/*
 * Bundles three helper screens: a PointerToggle, the debug console and the frame counter. All
 * three are created in the constructor and added to the host when this component is attached, so
 * the setters take effect only if called before attachment.
 */
using Exercises;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Puzzles {
    class GameScreen : Exercises.GameComponent {
        private PointerToggle layer;
        private App.Screens2.DebugConsole consoleView;
        private App.Screens2.FrameCounter fpsView;


        public GameScreen() {
            Layer(new PointerToggle());
            ConsoleView(new App.Screens2.DebugConsole());
            FpsView(new App.Screens2.FrameCounter());
        }

        protected override void OnAttach() {
            base.OnAttach();
            
            // Host() is hidden here and returns the PointerToggle, so this adds that layer rather
            // than the host. When the host is a Scene that is still initializing, these screens
            // join its pending list and are initialized in the same pass.
            host.AddScreen(Host());
            host.AddScreen(ConsoleView());
            host.AddScreen(FpsView());
        }

        public new PointerToggle Host() {
            return layer;
        }

        public void Layer(PointerToggle value) {
            layer = value;
        }

        public App.Screens2.DebugConsole ConsoleView() {
            return consoleView;
        }

        public void ConsoleView(App.Screens2.DebugConsole value) {
            consoleView = value;
        }

        public App.Screens2.FrameCounter FpsView() {
            return fpsView;
        }

        public void FpsView(App.Screens2.FrameCounter value) {
            fpsView = value;
        }
    }
}
