/*
 * Presents two game boards as one IGameBoard, which acts through a fresh CursorSprite until a
 * winner is chosen. While pending, setup, reset and content calls reach that cursor and both
 * candidate boards, but drawing, ticking and tile calls go to the cursor alone. SwapComponent,
 * called once, disposes the losing board, moves the cursor's tiles and timeout to the winner and
 * makes the winner current. After that, lifecycle and tile calls go only to the winner.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Core;
using Game;

namespace Exercises
{
    internal class SwitchableComponent : GameComponent, IGameBoard
    {
        private readonly IGameBoard first;
        private readonly IGameBoard second;
        private IGameBoard current;
        /// <summary>
        /// True until the first SwapComponent; any later swap returns early.
        /// </summary>
        private bool pending;

        public SwitchableComponent(IGameBoard firstBoard, IGameBoard secondBoard)
        {
            pending = true;
            current = new CursorSprite();

            first = firstBoard;
            second = secondBoard;
        }

        public void SwapComponent(IGameBoard winner, IGameBoard loser)
        {
            if (!pending)
            {
                return;
            }
            pending = false;
            loser.Dispose();
            // Tiles are read before Shuffle empties the temporary cursor's list; in the other
            // order the winner would receive none.
            winner.AddTiles(current.Tiles());

            current.Shuffle();

            // Carrying the timeout over keeps any fade level unchanged across the swap.
            winner.SetTimeout(current.Timeout());
            current = winner;
        }

        public override void Tick(GameTime time)
        {
            base.Tick(time);
            current.Tick(time);
        }

        protected override void OnAttach()
        {
            base.OnAttach();
            // The temporary cursor needs attaching only while it is still current.
            if (pending)
            {
                current.Initialize2(host);
            }
            second.Initialize2(host);
            first.Initialize2(host);
        }

        public override void LoadContent2(ContentManager content)
        {
            base.LoadContent2(content);
            current.LoadContent2(content);
            if (pending)
            {
                second.LoadContent2(content);
                first.LoadContent2(content);
            }
        }

        public override void UnloadContent()
        {
            current.UnloadContent();
            if (pending)
            {
                second.UnloadContent();
                first.UnloadContent();
            }
            base.UnloadContent();
        }

        public override void Dispose()
        {
            current.Dispose();
            if (pending)
            {
                second.Dispose();
                first.Dispose();
            }
            base.Dispose();
        }

        public void Resize(float size)
        {
            current.Resize(size);
            if (pending)
            {
                first.Resize(size);
                second.Resize(size);
            }
        }

        public void Clear()
        {
            current.Clear();
            if (pending)
            {
                first.Clear();
                second.Clear();
            }
        }

        public void Reset()
        {
            current.Reset();
            if (pending)
            {
                first.Reset();
                second.Reset();
            }
        }

        /// <summary>
        /// Only the current board draws, so during a race the temporary cursor is what appears on
        /// screen.
        /// </summary>
        public void Advance(GameTime time)
        {
            current.Advance(time);
        }

        public IHitbox[] Tiles()
        {
            return current.Tiles();
        }

        public void AddTile(IHitbox tile)
        {
            current.AddTile(tile);
        }

        public void Shuffle()
        {
            current.Shuffle();
        }

        public void RemoveTile(IHitbox tile)
        {
            current.RemoveTile(tile);
        }

        public void AddTiles(params IHitbox[] elements)
        {
            current.AddTiles(elements);
        }

        public Vector2 Origin() { return current.Origin(); }

        public Orientation Mode() { return current.Mode(); }

        public float? Timeout() { return current.Timeout(); }

        public void SetTimeout(float? timeout) { current.SetTimeout(timeout); }
    }
}
