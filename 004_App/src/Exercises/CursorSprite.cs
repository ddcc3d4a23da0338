/*
 * Draws an on-screen cursor that follows the scaled mouse and selects tiles by hovering over them.
 * Tick first moves the cursor from mouse input. Once enough deliberate motion has been seen, it
 * finds the registered hit tile under the cursor and restarts a hold animation and music on each
 * new tile. When the animation on the hovered tile is no longer visible, that tile can be
 * deactivated and the motion tracking reset, so another selection needs fresh movement. Advance
 * draws the cursor or hover image, tinted and faded by Alpha and the optional timeout. OnAttach
 * must run before Tick or Advance, because it fetches the services both use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using App.Strings;
using Audio;
using Core;
using Game;
using NumberWords;
using Puzzles;

namespace Exercises
{
    public class CursorSprite : GameComponent, IGameBoard
    {
        private const float DefaultSize = 1;
        private const float HoldDistance = 50;
        /// <summary>
        /// Qualifying motion must last longer than this, 0.1 s or 1,000,000 ticks, before hasMoved
        /// is set.
        /// </summary>
        private readonly long holdTicks = TimeSpan.FromSeconds(0.1).Ticks;
        /// <summary>
        /// The cursor is drawn 120 by 120; half of that size centers textures on Position.
        /// </summary>
        private readonly Vector2 cursorSize = new Vector2(120, 120);
        private readonly TimeSpan idleDelay = TimeSpan.FromSeconds(1);

        private readonly Rectangle holdArea = new Rectangle(840, 360, 120, 120);
        private SpriteAnimation holdAnimation;
        private Vector2 animationOrigin;
        private Texture2D cursorTexture;
        private Texture2D hoverTexture;
        private IHitbox hoveredTile;
        private bool mouseEnabled;
        private bool hasMoved;
        private Vector2 movedDistance;
        private long movingTicks;
        private Vector2 screenCenter;
        private bool isHovering;
        private bool holdComplete;
        private List<IHitbox> tiles;
        private bool selectEnabled;
        private bool hoverEnabled;
        private RandomBannerScreen banner;
        private MusicManager music;
        private ScaledMouse mouse;
        private KeyboardInput keyboard;
        private SpriteBatch spriteBatch;
        private SpriteEffects spriteEffects;
        /// <summary>
        /// Optional fade factor multiplied into the draw color; null means no fade.
        /// </summary>
        private float? timeout;
        protected Vector2 Position;
        protected float Alpha;
        protected Orientation Style;
        private TimeSpan idleTime;
        private Vector2 lastMousePosition;
        private Color tint;

        public CursorSprite()
        {
            mouseEnabled = true;
            screenCenter = new Vector2(640, 360);

            tiles = new List<IHitbox>();

            hoverEnabled = true;
            selectEnabled = true;

            holdAnimation = new SpriteAnimation(1, new[] { new ImageSource2(StringTable.Text2014(), 32, 8) });

            animationOrigin = new Vector2(cursorSize.X / 2, cursorSize.Y / 2);

            // Starting away from the zero vector lets the first tick's motion count toward
            // hasMoved, since UpdateMovement skips counting when the previous position is zero.
            Position = ScreenScale.DesignResolution / 2;
            Alpha = 1;
            Style = Orientation.Both;
            tint = Color.White;
        }

        protected override void OnAttach()
        {
            base.OnAttach();

            banner = host.GetService<RandomBannerScreen>();
            spriteBatch = host.GetService<SpriteBatch>();

            music = host.GetService<MusicManager>();
            keyboard = host.GetService<KeyboardInput>();
            mouse = host.GetService<ScaledMouse>();

            Clear();

            holdAnimation.Initialize2(host);
            spriteEffects = SpriteEffects.None;
            // Seeding the last mouse position from the current pointer makes the first UpdateMouse
            // measure motion since attach rather than from the origin.
            lastMousePosition.X = mouse.ScaledX();
            lastMousePosition.Y = mouse.ScaledY();
        }

        public override void LoadContent2(ContentManager content)
        {
            base.LoadContent2(content);
            cursorTexture = content.Load<Texture2D>(StringTable.Text2015());
            hoverTexture = content.Load<Texture2D>(StringTable.Text2016());
            holdAnimation.LoadContent2(content);
        }

        /// <summary>
        /// Restarts the hold animation: it is closed first when visible, then opened.
        /// </summary>
        public void Resize(float size)
        {
            if (holdAnimation.IsVisible())
            {
                holdAnimation.Close();
            }

            holdAnimation.Open();
        }

        public void Clear()
        {
            Resize(DefaultSize);
        }

        public override void UnloadContent()
        {
            holdAnimation.UnloadContent();
            base.UnloadContent();
        }

        public override void Dispose()
        {
            holdAnimation.Dispose();
            base.Dispose();
        }

        public void Advance(GameTime time)
        {
            if (banner.IsCorrect())
            {
                return;
            }

            // Example: a white tint, Alpha 1 and timeout 0.5 scale every channel, alpha included,
            // by one half.
            var color = tint * Alpha;
            if (timeout.HasValue)
            {
                color *= timeout.Value;
            }

            // Textures are drawn from their top-left corner, 60 pixels up and left of Position;
            // the animation frame uses animationOrigin instead, so it centers on Position itself.
            var topLeft = Position - cursorSize / 2;
            if (isHovering)
            {
                if (holdAnimation.IsVisible())
                {
                    spriteBatch.Draw(hoverTexture, topLeft, null, color, 0, Vector2.Zero, 1, spriteEffects, 0);
                    spriteBatch.Draw(holdAnimation.CurrentFrame, Position, holdAnimation.FrameRect, color, 0, animationOrigin, 1, SpriteEffects.None, 0);
                }
                else
                {
                    spriteBatch.Draw(hoverTexture, topLeft, null, color, 0, Vector2.Zero, 1, spriteEffects, 0);
                }
            }
            else
            {
                spriteBatch.Draw(cursorTexture, topLeft, null, color, 0, Vector2.Zero, 1, spriteEffects, 0);
            }
        }

        public void Reset()
        {
            movingTicks = 0L;
            hasMoved = false;
            movedDistance.X = 0.0f;
            movedDistance.Y = 0.0f;
        }

        public override void Tick(GameTime time)
        {
            if (banner.IsCorrect())
            {
                return;
            }

            holdAnimation.Update(time);

            // Movement runs before hover so the hit test uses this tick's Position and hasMoved.
            UpdateMovement(time);
            UpdateHover(time);
        }

        public IHitbox[] Tiles()
        {
            return tiles.ToArray();
        }

        /// <summary>
        /// AddTile never adds a tile that is already in the list.
        /// </summary>
        public void AddTile(IHitbox tile)
        {
            if (!tiles.Contains(tile))
            {
                tiles.Add(tile);
            }
        }

        /// <summary>
        /// Empties the list rather than reordering it.
        /// </summary>
        public void Shuffle()
        {
            tiles.Clear();
        }

        public void RemoveTile(IHitbox tile)
        {
            tiles.Remove(tile);
        }

        /// <summary>
        /// Replaces the whole list; SwitchableComponent calls this to hand tiles to the winning
        /// board.
        /// </summary>
        public void AddTiles(params IHitbox[] elements)
        {
            tiles.Clear();
            tiles.AddRange(elements);
        }

        public Vector2 Origin() { return Position; }

        public Orientation Mode() { return Style; }

        public float? Timeout() { return timeout; }

        public void SetTimeout(float? value) { timeout = value; }

        private void UpdateHover(GameTime time)
        {
            // Hovering stays off until UpdateMovement has seen deliberate motion, and Reset turns
            // it off again after a selection.
            if (hasMoved == false)
            {
                return;
            }
            
            var hittable = tiles.Where(o => o.IsHit()).ToArray();

            // When tiles overlap, the first hit tile in list order that contains the cursor wins.
            var hovered = Array.Find(hittable, IsUnderCursor);

            // Entering a new tile restarts the hold animation, starts the music and clears
            // holdComplete.
            if (hoveredTile != hovered && hovered != null)
            {
                if (holdAnimation.IsVisible())
                {
                    holdAnimation.Close();
                }
                holdAnimation.Open();
                music.PlayCurrent();

                holdComplete = false;
            }

            if (hoveredTile == hovered && hovered != null)
            {
                // While the cursor rests on the same tile, this becomes true only when it was
                // false and the animation is not visible. Once the animation is hidden it
                // therefore alternates true, false, true on successive ticks.
                holdComplete = !holdComplete && !holdAnimation.IsVisible();
            }

            // Leaving every tile while the animation is showing stops the animation and pauses the
            // music.
            if (hoveredTile != null && hovered == null && holdAnimation.IsVisible())
            {
                holdAnimation.Close();
                music.PauseCurrent();
            }

            hoveredTile = hovered;

            isHovering = hoveredTile != null;

            if (hoverEnabled == false)
            {
                return;
            }

            // Each tick, every other hit tile is activated and the hovered one is reset. On a tick
            // where holdComplete is true and selection is enabled, the hovered tile is also
            // deactivated and the cursor's motion state cleared.
            foreach (var tile in hittable)
            {
                if (tile != hoveredTile)
                {
                    tile.Activate();
                    continue;
                }
                tile.Reset();

                if (!holdComplete || selectEnabled == false) continue;
                tile.Deactivate();
                Reset();
            }
        }

        /// <summary>
        /// Hook for subclasses, called after a second without mouse motion. UpdateMovement uses
        /// only keepOrientation, and false leaves the sprite flipped horizontally.
        /// </summary>
        protected virtual bool ShouldStartHold(out bool keepOrientation)
        {
            keepOrientation = false;
            return false;
        }

        private bool UpdateMouse(GameTime time)
        {
            Alpha = 1.0f;
            var mousePosition = new Vector2(mouse.ScaledX(), mouse.ScaledY());
            // Motion under 2 scaled pixels counts as none, so small jitter neither moves the
            // cursor nor resets the idle timer.
            var distance = Math.Abs(Vector2.Distance(mousePosition, lastMousePosition));
            lastMousePosition = mousePosition;

            if (!mouseEnabled || distance < 2.0f)
            {
                return false;
            }
            // Red marks a tick on which the mouse moved the cursor; UpdateMovement sets white
            // again on ticks when it did not.
            tint = Color.Red;
            lastMousePosition = Position;
            Position = mousePosition;
            idleTime = TimeSpan.Zero;
            return true;
        }

        private void UpdateMovement(GameTime time)
        {
            var previous = Position;
            var keepOrientation = false;

            if (!UpdateMouse(time))
            {
                if (idleTime >= idleDelay)
                {
                    ShouldStartHold(out keepOrientation);
                }

                tint = Color.White;
                idleTime += time.ElapsedGameTime;
            }

            spriteEffects = keepOrientation ? SpriteEffects.None : SpriteEffects.FlipHorizontally;

            if (hasMoved || previous == Vector2.Zero)
            {
                return;
            }

            // Travel accumulates only until hasMoved is set.
            var dx = Math.Abs(Position.X - previous.X);
            var dy = Math.Abs(Position.Y - previous.Y);

            movedDistance.X += dx;
            movedDistance.Y += dy;

            // Time is counted only on frames that move more than 1 pixel horizontally and some
            // amount vertically. Example with 20 ms frames of 200,000 ticks: five such frames
            // total exactly 1,000,000, which is not above holdTicks, so a sixth is needed. X or Y
            // travel must also exceed 50.
            if (dx > 1.0f && dy > 0.0f)
            {
                movingTicks += time.ElapsedGameTime.Ticks;
            }

            if (movingTicks <= holdTicks)
            {
                return;
            }

            if (movedDistance.X <= HoldDistance && movedDistance.Y <= HoldDistance)
            {
                return;
            }

            hasMoved = true;
        }

        private bool IsUnderCursor(IHitbox tile)
        {
            // Tile bounds are tested at the cursor's center, Position, not at its drawn top-left
            // corner.
            return tile.IsHit() && tile.Contains(Position.X, Position.Y);
        }
    }
}
