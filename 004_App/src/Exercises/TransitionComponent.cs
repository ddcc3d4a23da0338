/*
 * Runs two level controllers side by side and keeps whichever reports completion first. During the
 * race a DefaultComponent answers queries and setters, a SwitchableComponent wraps both boards,
 * and label requests are held back. Finish then passes the pending label, the board swap and the
 * interim locked and started flags to the winner, disposes the loser and routes later calls to the
 * winner. Board returns the same SwitchableComponent before and after the switch, so callers keep
 * one board reference throughout.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Core;
using Game;
using NumberWords;

namespace Exercises
{
    internal class TransitionComponent : GameComponent, ILevelController
    {
        private readonly ILevelController first;
        private readonly ILevelController second;
        private ILevelController current;
        /// <summary>
        /// True from construction until Finish runs; Tick, content loading and the label setters
        /// branch on it.
        /// </summary>
        private bool isRacing;
        private bool hasPendingLabel;
        private bool hasPendingShow;
        /// <summary>
        /// SetLabel and ShowLabel share this text, so the last of those calls made during the race
        /// decides which label is passed on.
        /// </summary>
        private string pendingLabel;
        private SwitchableComponent board;

        public TransitionComponent(ILevelController firstController, ILevelController secondController)
        {
            // Until a winner exists, queries see DefaultComponent values: IsComplete false, and
            // Lives and Level 0.
            current = new DefaultComponent();

            first = firstController;
            second = secondController;

            isRacing = true;
            hasPendingLabel = false;

            // Both boards are read here, so each controller must already return its board at
            // construction.
            board = new SwitchableComponent(firstController.Board(), secondController.Board());
        }

        public override void Tick(GameTime time)
        {
            base.Tick(time);

            if (!isRacing)
            {
                current.Tick(time);
                return;
            }

            // The second controller is ticked and checked first; if it completes, the first is not
            // ticked that frame, so the second wins any tie within one frame.
            second.Tick(time);
            if (second.IsComplete())
            {
                Finish(second, first);
                return;
            }

            first.Tick(time);
            if (first.IsComplete())
            {
                Finish(first, second);
            }
        }

        private void Finish(ILevelController winner, ILevelController loser)
        {
            // Guards against a second call; the Tick branches already stop racing once isRacing is
            // false.
            if (!isRacing)
            {
                return;
            }
            isRacing = false;

            // A pending ShowLabel takes precedence over a pending SetLabel; with neither, the
            // winner keeps its own label.
            if (hasPendingShow)
            {
                winner.ShowLabel(pendingLabel);
            }
            else if (hasPendingLabel)
            {
                winner.SetLabel(pendingLabel);
            }

            board.SwapComponent(winner.Board(), loser.Board());

            // Locked and started come from the placeholder's locked and started flags.
            winner.SetLocked(current.IsLocked());
            winner.SetStarted(current.IsStarted());

            // The loser is disposed last, after its board has been swapped out.
            loser.Dispose();

            current = winner;
        }

        protected override void OnAttach()
        {
            base.OnAttach();
            first.Initialize2(host);
            second.Initialize2(host);
        }

        public override void LoadContent2(ContentManager content)
        {
            base.LoadContent2(content);
            // After the race only the winner needs content; during it, both do.
            if (!isRacing)
            {
                current.LoadContent2(content);
                return;
            }
            first.LoadContent2(content);
            second.LoadContent2(content);
        }

        public override void UnloadContent()
        {
            if (!isRacing)
            {
                current.UnloadContent();
            }
            else
            {
                first.UnloadContent();
                second.UnloadContent();
            }
            base.UnloadContent();
        }

        public string Title() { return current.Title(); }

        public bool IsLocked() { return current.IsLocked(); }

        /// <summary>
        /// During the race this sets the DefaultComponent's flag, which Finish then copies to the
        /// winner.
        /// </summary>
        public void SetLocked(bool locked) { current.SetLocked(locked); }

        public bool IsComplete() { return current.IsComplete(); }

        public bool IsStarted() { return current.IsStarted(); }

        public void SetStarted(bool started) { current.SetStarted(started); }

        public int Lives() { return current.Lives(); }

        public int Level() { return current.Level(); }

        public IPositioned[] Hints() { return current.Hints(); }

        public IPositioned[] Tiles() { return current.Tiles(); }

        public IPositioned Hint() { return current.Hint(); }

        public IPositioned Target() { return current.Target(); }

        public IGameBoard Board() { return board; }

        public IScaler Scoring() { return current.Scoring(); }

        public Vector2 Position() { return current.Position(); }

        /// <summary>
        /// During the race AddLabel and MoveBetween reach DefaultComponent, whose versions do
        /// nothing.
        /// </summary>
        public void AddLabel(string label) { current.AddLabel(label); }

        public void MoveBetween(Vector2 from, Vector2 to) { current.MoveBetween(from, to); }

        public IPositioned Options() { return current.Options(); }

        public IUpdatable Timer() { return current.Timer(); }

        public IUpdatable Sounds() { return current.Sounds(); }

        public IUpdatable Animations() { return current.Animations(); }

        public IInteractive Input() { return current.Input(); }

        public IGameScreen Output() { return current.Output(); }

        public IClickable Result() { return current.Result(); }

        public IOffsetAdjustable Bounds() { return current.Bounds(); }

        public IContentSlot Effects() { return current.Effects(); }

        public void SetLabel(string label)
        {
            if (!isRacing)
            {
                current.SetLabel(label);
                return;
            }

            // Stored while no controller is chosen; Finish applies it to the winner.
            hasPendingLabel = true;
            pendingLabel = label;
        }

        public void ShowLabel(string label)
        {
            if (!isRacing)
            {
                current.ShowLabel(label);
                return;
            }

            hasPendingShow = true;
            pendingLabel = label;
        }
    }
}
