/*
 * Toggle sprite that, when deactivated, first flips its shown frame if the base component reports
 * itself not yet initialized.
 */
using Exercises;
using Puzzles;

namespace App.Screens2
{
    internal class FlipSprite : ToggleSprite
    {
        public FlipSprite(int priority, int x, int y, string textureName, string selectedTextureName)
            : base(priority, x, y, textureName, selectedTextureName)
        {
        }

        public override void Deactivate()
        {
            // The cast calls the base component's check; the uncast call below switches frames
            // instead.
            if (!((Component)this).IsInitialized())
            {
                this.IsInitialized();
            }

            base.Deactivate();
        }
    }
}
