/*
 * Keeps the latest raw mouse state and converts its pixel position into a fixed 1280 by 720 space,
 * using the screen size from ScreenScale.
 */
using Microsoft.Xna.Framework.Input;
namespace Audio
{
    public class ScaledMouse
    {
        private MouseState mouseState;
        private float scaledX;
        private float scaledY;

        public MouseState MouseState()
        {
            return this.mouseState;
        }

        public void SetMouseState(MouseState p)
        {
            this.mouseState = p;
            this.UpdateScaled();
        }

        public float ScaledX()
        {
            return this.scaledX;
        }

        public float ScaledY()
        {
            return this.scaledY;
        }

        private void UpdateScaled()
        {
            // The scaled values are computed only when the state is set. For example, X 960 on a
            // screen 1920 wide gives 640.
            this.scaledX = ((float)this.mouseState.X / (float)ScreenScale.ScreenWidth() * 1280f);
            this.scaledY = ((float)this.mouseState.Y / (float)ScreenScale.ScreenHeight() * 720f);
        }
    }
}
