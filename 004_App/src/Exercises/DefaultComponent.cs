/*
 * Implements ILevelController with fixed answers and empty actions, handing out helper objects, an
 * EventDispatcher and a CursorSprite board, all created once in the constructor. Only the locked
 * and started flags change, through their setters, so code holding this controller can still set
 * and read them. TransitionComponent keeps one as its current controller during a race and copies
 * those two flags to the winner.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using App.Strings;
using Core;
using Game;
using NumberWords;

namespace Exercises
{
    /// <summary>
    /// Fallback controller used when no plug-in loads: never completes, reports zero lives and
    /// level, returns the two player slots empty, as the plug-ins do with no one tracked, and
    /// returns null from Hint and Target.
    /// </summary>
    internal class DefaultComponent : GameComponent, ILevelController
    {
        private bool started;
        private bool locked;
        /// <summary>
        /// Returned from both Hints and Tiles, so callers share one array whose two entries stay
        /// null here.
        /// </summary>
        private IPositioned[] noItems;
        /// <summary>
        /// Board hands out this real CursorSprite, so it draws and tracks tiles like any other
        /// board once it is attached.
        /// </summary>
        private CursorSprite board;
        private NullEffect scaler;
        private NullTrigger screen;
        private NullUpdater updater;
        private NullHandler handler;
        private EventDispatcher dispatcher;
        private NullItem item;
        private NullMover mover;
        private NullInput input;

        public DefaultComponent()
        {
            started = false;
            locked = false;

            // One shared array of two empty player slots avoids allocating on every Hints or Tiles
            // call.
            noItems = new IPositioned[2];

            board = new CursorSprite();

            scaler = new NullEffect();
            handler = new NullHandler();
            updater = new NullUpdater();
            screen = new NullTrigger();

            dispatcher = new EventDispatcher();

            item = new NullItem();

            mover = new NullMover();

            input = new NullInput();
        }

        /// <summary>
        /// AddLabel, MoveBetween, SetLabel and ShowLabel all have empty bodies here.
        /// </summary>
        public void AddLabel(string label)
        {
        }

        public void MoveBetween(Vector2 from, Vector2 to)
        {
        }

        public string Title() { return StringTable.Text2013(); }

        public bool IsComplete() { return false; }

        public bool IsLocked() { return locked; }

        public void SetLocked(bool value) { locked = value; }

        public bool IsStarted() { return started; }

        public void SetStarted(bool value) { started = value; }

        public int Lives() { return 0; }

        public int Level() { return 0; }

        public IPositioned[] Hints() { return noItems; }

        public IPositioned[] Tiles() { return noItems; }

        public IPositioned Hint() { return null; }

        public IPositioned Target() { return null; }

        public IGameBoard Board() { return board; }

        public IScaler Scoring() { return scaler; }

        public Vector2 Position() { return Vector2.Zero; }

        public IPositioned Options() { return item; }

        /// <summary>
        /// Timer, Sounds and Animations all return the same NullUpdater.
        /// </summary>
        public IUpdatable Timer() { return updater; }

        public IUpdatable Sounds() { return updater; }

        public IUpdatable Animations() { return updater; }

        public IInteractive Input() { return handler; }

        public IGameScreen Output() { return screen; }

        public IClickable Result() { return dispatcher; }

        public IOffsetAdjustable Bounds() { return mover; }

        public IContentSlot Effects() { return input; }

        public void SetLabel(string label)
        {
        }

        public void ShowLabel(string label)
        {
        }
    }
}
