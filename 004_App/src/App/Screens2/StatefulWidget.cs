/*
 * Sets frameIndex to 1 after the base Reset and to 0 after the base Activate, so the frame it
 * shows follows whichever of the two calls came last.
 */
using Microsoft.Xna.Framework.Content;
using Puzzles;
namespace App.Screens2
{
    internal class StatefulWidget : ToggleSprite
    {
        public StatefulWidget(int index, int x, int y, string first, string second) : base(index, x, y, first, second)
        {
        }
        public override void Reset()
        {
            base.Reset();
            this.frameIndex = 1;
        }
        public override void Activate()
        {
            base.Activate();
            this.frameIndex = 0;
        }
    }
}
