/*
 * Draws a corner panel for one side, Win or Lose, showing where the level controller's tracked
 * object sits: a green label when the object is centered, a panel with a moving pointer when it is
 * offset, and a red label when nothing is tracked. Update ticks the animation group and picks a
 * state from the target's location. It then decides visibility from how long the target has stayed
 * centered and from the F8 toggle, and opens slide and fade animations when visibility or state
 * changes. RenderScreen dispatches to the draw method for the current state, applying the slide
 * offset and the shared opacity. Initialize2 must run before Update, and LoadContent2 before
 * drawing, because LoadContent2 computes the label scales and positions.
 */
using System;
using System.Collections.Generic;
using App.Strings;
using Audio;
using Core;
using Core2;
using Game;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Puzzles;
using Operation = Audio.Operation;

namespace NumberWords
{
    public class ModeSelectScreen : IScreen, IDisposable
    {
        /// <summary>
        /// Per-outcome layout tables. The missing tables start as copies of the centered ones, so
        /// both states share frames, text bounds and panel positions; the text-position tables stay
        /// empty until LoadContent2 fills them.
        /// </summary>
        private readonly Dictionary<Outcome, Rectangle> centeredFrames;
        private readonly Dictionary<Outcome, Rectangle> centeredTextBounds;
        private readonly Dictionary<Outcome, Vector2> centeredPositions;
        private readonly Dictionary<Outcome, Vector2> centeredTextPositions;
        private readonly Dictionary<Outcome, float> centeredTextScales;
        private readonly Color centeredTextColor;
        private readonly String centeredText;
        private readonly Dictionary<Outcome, Rectangle> missingFrames;
        private readonly Dictionary<Outcome, Rectangle> missingTextBounds;
        private readonly Dictionary<Outcome, Vector2> missingPositions;
        private readonly Dictionary<Outcome, Vector2> missingTextPositions;
        private readonly Dictionary<Outcome, float> missingTextScales;
        private readonly Color missingTextColor;
        private readonly String missingText;
        /// <summary>
        /// TextGap pads the Lose label's X. FadedOpacity is the level the fade settles at, and
        /// Update compares against it so a finished fade is not restarted.
        /// </summary>
        private const Single TextGap = 10F;
        private const Single FadedOpacity = 0.4F;
        /// <summary>
        /// Maps each state to its draw method; RenderScreen indexes this table with the current
        /// state, so every SelectionState needs an entry.
        /// </summary>
        private readonly Dictionary<SelectionState, Action<SpriteBatch>> renderers;
        /// <summary>
        /// The show and hide tweens write this point, and the draw methods read it as the panel's
        /// slide offset.
        /// </summary>
        private Point2 slidePosition;

        /// <summary>
        ///     The opacity of the rendered state.
        /// </summary>
        private Scalar opacity;

        private PointAccelerateTween hideTween;

        /// <summary>
        ///     The fading opacity transition.
        /// </summary>
        private IGameMenu fadeAnimation;
        private KeyboardInput input;

        /// <summary>
        ///     The animation controller.
        /// </summary>
        private ComponentGroup animations;
        /// <summary>
        /// Starts as Unset, the enum's first member, so nothing is drawn until Update assigns a
        /// state.
        /// </summary>
        private SelectionState state;

        /// <summary>
        /// AssignState sets this true for Offset and false for Centered; the Missing state leaves
        /// it unchanged.
        /// </summary>
        private Boolean hasDirection;

        private Texture2D centeredTexture;
        private ILevelController levelController;

        private Texture2D offsetTexture;

        private Texture2D missingTexture;

        private Texture2D pointerTexture;
        private TextureTextRenderer textRenderer;
        private Outcome outcome;

        /// <summary>
        ///     true if the screen can be drawn; false, otherwise.
        /// </summary>
        private Boolean isVisible = true;
        /// <summary>
        /// Pointer position relative to the panel's top-left, recomputed from the target location
        /// in the Offset state.
        /// </summary>
        private Vector2 pointerOffset;
        /// <summary>
        /// How long the target has stayed centered; once this passes one second the panel hides.
        /// </summary>
        private TimeSpan centeredElapsed;
        /// <summary>
        /// F8 toggle; while it is set, Update keeps the panel invisible.
        /// </summary>
        private Boolean isHidden;
        private PointAccelerateTween showTween;

        /// <summary>
        ///     Initializes a new instance of the ModeSelectScreen class.
        /// </summary>
        /// <param name="outcome">
        ///     The side to be rendered.
        /// </param>
        public ModeSelectScreen(Outcome outcome)
        {
            this.outcome = outcome;

            this.slidePosition = new Point2();

            this.centeredFrames = new Dictionary<Outcome, Rectangle>();
            // Win and Lose use adjacent 232 by 154 cells of the texture, starting at X 0 and X
            // 232.
            this.centeredFrames[Outcome.Win] = new Rectangle(0, 0, 232, 154);
            this.centeredFrames[Outcome.Lose] = new Rectangle(232, 0, 232, 154);

            this.missingFrames = new Dictionary<Outcome, Rectangle>(this.centeredFrames);

            this.centeredTextBounds = new Dictionary<Outcome, Rectangle>();
            this.centeredTextBounds[Outcome.Win] = new Rectangle(97, 0, 124, 67);
            this.centeredTextBounds[Outcome.Lose] = new Rectangle(243, 0, 124, 67);

            this.missingTextBounds = new Dictionary<Outcome, Rectangle>(this.centeredTextBounds);

            this.centeredPositions = new Dictionary<Outcome, Vector2>();
            this.centeredPositions[Outcome.Win] = Vector2.Zero;
            // The Lose panel sits against the right edge of a 1280-wide screen: 1280 - 232 = 1048.
            this.centeredPositions[Outcome.Lose] = new Vector2(
                1280F - this.centeredFrames[Outcome.Lose].Width,
                0F);

            this.missingPositions = new Dictionary<Outcome, Vector2>(this.centeredPositions);

            // Filled in LoadContent2 once the text can be measured; missingTextPositions is a copy
            // of this still-empty table.
            this.centeredTextPositions = new Dictionary<Outcome, Vector2>();
            this.missingTextPositions = new Dictionary<Outcome, Vector2>(this.centeredTextPositions);

            this.centeredTextColor = new Color(123, 225, 29);
            this.missingTextColor = new Color(255, 27, 1);

            this.centeredText = StringTable.GD();
            this.missingText = StringTable.Gd();

            this.centeredTextScales = new Dictionary<Outcome, Single>();
            this.missingTextScales = new Dictionary<Outcome, Single>();

            this.renderers = new Dictionary<SelectionState, Action<SpriteBatch>>();
            this.renderers[SelectionState.Unset] = this.DrawUnset;
            this.renderers[SelectionState.Missing] = this.DrawMissing;
            this.renderers[SelectionState.Offset] = this.DrawOffset;
            this.renderers[SelectionState.Centered] = this.DrawCentered;

            this.textRenderer = new TextureTextRenderer(Operation.Round);

            this.animations = new ComponentGroup();

            // Slide targets: Win shows at X 0 and Lose at X 1034, both at Y 0. The hidden position
            // is 154 higher, the frame height, which puts the panel just above the top edge.
            var shownPosition = new Vector2();
            if (outcome == Outcome.Lose)
            {
                shownPosition.X = 1034F;
            }

            var hiddenPosition = new Vector2(
                shownPosition.X,
                shownPosition.Y - 154F);
            this.slidePosition.SetPosition(shownPosition);
            // showTween moves the slide point from hidden to shown over 0.5, and hideTween moves
            // it back over 0.2; Update opens them when visibility changes.
            this.showTween = this.animations.Add(new PointAccelerateTween(
                this.slidePosition,
                hiddenPosition,
                shownPosition,
                0.5));
            this.hideTween = this.animations.Add(new PointAccelerateTween(
                this.slidePosition,
                shownPosition,
                hiddenPosition,
                0.2));
            this.opacity = new Scalar(1F);
            // After a delay of 3.0, the opacity eases from 1 to FadedOpacity over 1.0; Update
            // opens this only in the Missing state.
            this.fadeAnimation = this.animations.Add(new SequenceAnimation(
                new IGameMenu[]
                {
                    new DelayAnimation(3.0),
                    new AccelerateTween(
                        this.opacity,
                        1F,
                        FadedOpacity,
                        1.0)
                }));
        }

        /// <summary>
        ///     Loads the requisite services for this instance from
        ///     the specified service provider.
        /// </summary>
        /// <param name="services">
        ///     The service provider.
        /// </param>
        public void Initialize2(IScreenHost services)
        {
            // The text renderer and animation group take services from the same host; Update uses
            // levelController and input without null checks.
            this.textRenderer.Initialize2(services);
            ((Exercises.GameComponent)this.animations).Initialize2(services);

            this.levelController = services.GetService<ILevelController>();
            this.input = services.GetService<KeyboardInput>();
        }

        /// <summary>
        ///     Unloads graphical resources.
        /// </summary>
        public void UnloadContent()
        {
            this.animations.UnloadContent();

            CoreHelpers.UnloadContentSafely(this.textRenderer);
        }

        /// <summary>
        ///     Releases the resources consumed by this instance.
        /// </summary>
        public void Dispose()
        {
            this.animations.Dispose();
            this.textRenderer = (TextureTextRenderer) CoreHelpers.DisposeAndClear(this.textRenderer);
        }

        /// <summary>
        ///     Restarts the animations.
        /// </summary>
        public void AnimateEntities()
        {
            // Closes every animation and restores full opacity, then replays the slide-in only
            // when visible and the fade only in the Missing state.
            this.showTween.Close();
            this.hideTween.Close();
            this.fadeAnimation.Close();
            this.opacity.SetValue(1F);

            if (this.isVisible)
            {
                this.showTween.Open();
            }
            if (isVisible && this.state == SelectionState.Missing)
            {
                this.fadeAnimation.Open();
            }
        }

        /// <summary>
        ///     Loads graphical resources.
        /// </summary>
        /// <param name="content">
        ///     The content manager.
        /// </param>
        public void LoadContent2(ContentManager content)
        {
            this.animations.LoadContent2(content);

            // Texture paths are prefixed with the root returned for this content manager.
            String root = CoreHelpers.GetContentSlashReplacement(content);

            this.centeredTexture =
                content.Load<Texture2D>(root + StringTable.GE());
            this.offsetTexture =
                content.Load<Texture2D>(root + StringTable.Ge());
            this.missingTexture =
                content.Load<Texture2D>(root + StringTable.GF());
            this.pointerTexture =
                content.Load<Texture2D>(root + StringTable.Gf());

            textRenderer.LoadContent2(content);

            // Label sizes at scale 1, used to fit and center each label.
            Vector2 faceCoeffs = textRenderer.Measure(centeredText);
            Vector2 eyeCoeffs = textRenderer.Measure(missingText);

            var faceShifts = new Dictionary<Outcome, Vector2>();
            var eyeShifts = new Dictionary<Outcome, Vector2>();
            // Every Outcome value needs an entry in both bounds tables, or the indexer throws
            // KeyNotFoundException.
            foreach (
                Outcome value in Enum.GetValues(
                    typeof(Outcome)))
            {
                // The scale fits the label inside its bounds, and the shift centers the scaled
                // size. For example, a 248 by 40 label in 124 by 67 bounds scales by min(0.5,
                // 1.675) = 0.5 to 124 by 20, which gives a shift of (0, 23.5).
                centeredTextScales[value] = GetFitScale(
                    faceCoeffs,
                    centeredTextBounds[value]);
                missingTextScales[value] = GetFitScale(
                    eyeCoeffs,
                    missingTextBounds[value]);

                var facePadding = centeredTextScales[value]*faceCoeffs;
                var eyePadding = missingTextScales[value]*eyeCoeffs;

                faceShifts[value] = new Vector2(
                    (centeredTextBounds[value].Width - facePadding.X)/2F,
                    (centeredTextBounds[value].Height - facePadding.Y)/2F);
                eyeShifts[value] = new Vector2(
                    (missingTextBounds[value].Width - eyePadding.X)/2F,
                    (missingTextBounds[value].Height - eyePadding.Y)/2F);
            }

            // Win label: X is panel X plus bounds X plus shift, and Y is bounds Y plus shift; the
            // slide Y is added at draw time. With the shift above, the result is (97, 23.5).
            this.centeredTextPositions[Outcome.Win] = new Vector2(
                centeredPositions[Outcome.Win].X + centeredTextBounds[Outcome.Win].X + faceShifts[Outcome.Win].X,
                centeredTextBounds[Outcome.Win].Y + faceShifts[Outcome.Win].Y + 0F);
            // Lose label: X is the panel X of 1048 plus the shift plus TextGap, so a zero shift
            // gives 1058.
            this.centeredTextPositions[Outcome.Lose] = new Vector2(
                centeredPositions[Outcome.Lose].X + faceShifts[Outcome.Lose].X + TextGap,
                centeredTextBounds[Outcome.Lose].Y + faceShifts[Outcome.Lose].Y + 0F);
            this.missingTextPositions[Outcome.Win] = new Vector2(
                missingPositions[Outcome.Win].X + missingTextBounds[Outcome.Win].X + eyeShifts[Outcome.Win].X,
                missingTextBounds[Outcome.Win].Y + eyeShifts[Outcome.Win].Y + 0F);
            this.missingTextPositions[Outcome.Lose] = new Vector2(
                missingPositions[Outcome.Lose].X + eyeShifts[Outcome.Lose].X + TextGap,
                missingTextBounds[Outcome.Lose].Y + eyeShifts[Outcome.Lose].Y + 0F);
        }

        /// <summary>
        /// Returns the largest uniform scale that keeps the measured size within the frame, which
        /// is the smaller of the width and height ratios. A measured dimension of zero against a
        /// nonzero frame side gives an infinite ratio on that axis, so the other ratio wins.
        /// </summary>
        private static Single GetFitScale(
            Vector2 coeffTransform,
            Rectangle frame)
        {
            var widthCoeff = 
                        frame.Width/coeffTransform.X;
            var heightCoeff =
                        frame.Height/coeffTransform.Y;

            return Math.Min(
                widthCoeff,
                heightCoeff);
        }

        /// <summary>
        ///     Update the service.
        /// </summary>
        /// <param name="time">
        ///     The time that has elapsed since the last call to this method.
        /// </param>
        public void Update(GameTime time)
        {
            // Animations advance before any state change, so tweens opened below start moving on
            // the next call.
            this.animations.Tick(time);

            var wasVisible = this.isVisible;

            var target = this.GetTarget();
            this.AssignState(target);

            // Any state other than Centered without a direction keeps the panel visible and resets
            // the centered timer.
            if (state != SelectionState.Centered || state == SelectionState.Centered && hasDirection)
            {
                this.centeredElapsed = TimeSpan.Zero;
                this.isVisible = true;
            }

            if (this.state == SelectionState.Centered && !this.hasDirection)
            {
                this.centeredElapsed +=
                    time.ElapsedGameTime;
            }
            // 10,000,000 TimeSpan ticks make one second, so a target held centered for more than a
            // second hides the panel.
            if (
                this.state == SelectionState.Centered &&
                !this.hasDirection &&
                this.centeredElapsed.Ticks > 10000000L)
            {
                this.isVisible = false;
            }

            // F8 toggles hiding, which overrides every visibility rule above.
            if (this.input.IsF8Pressed())
            {
                this.isHidden = !this.isHidden;
            }
            if (this.isHidden)
            {
                this.isVisible = false;
            }

            // Only a change in visibility starts a slide: becoming visible slides the panel in,
            // and becoming invisible slides it out.
            if (this.isVisible && !wasVisible)
            {
                this.showTween.Open();
            }
            else if (!isVisible & wasVisible)
            {
                this.hideTween.Open();
            }

            // Starts the fade in the Missing state unless the fade is already running or the
            // opacity already equals FadedOpacity, so a finished fade is not replayed each frame.
            if (this.isVisible && this.state == SelectionState.Missing && 
                opacity.Value() != FadedOpacity && !this.fadeAnimation.IsVisible())
            {
                this.fadeAnimation.Open();
            }
            // Any other visible state cancels the fade and restores full opacity at once.
            if (this.isVisible && this.state != SelectionState.Missing)
            {
                this.fadeAnimation.Close();
                opacity.SetValue(1F);
            }
        }

        /// <summary>
        /// Both bounds are exclusive, so IsBetween(0.75, -0.75, 0.75) is false.
        /// </summary>
        private static Boolean IsBetween(Single input, Single min, Single max)
        {
            return input > min && input < max;
        }

        /// <summary>
        ///     Assign the animation state for rendering.
        /// </summary>
        /// <param name="target">
        ///     The tracked target, or null if none.
        /// </param>
        private void AssignState(IPositioned target)
        {
            // No target means the Missing state; hasDirection and pointerOffset keep their old
            // values.
            if (target == null)
            {
                this.state = SelectionState.Missing;
                return;
            }

            var direction = target.Location();
            // Centered requires X strictly between -0.75 and 0.75 and Z strictly between 1.35 and
            // 3.8.
            if (IsBetween(direction.X, -0.75F, 0.75F) &&
                IsBetween(direction.Z, 1.35F, 3.8F))
            {
                this.state = SelectionState.Centered;
                this.hasDirection = false;
                return;
            }

            // Point at direction
            this.state = SelectionState.Offset;
            this.hasDirection = true;
            // Maps X from -0.8..0.8 and Z from 1.25..3.65 onto 0..1, then onto pointer offsets
            // 40..193 and 49..139. For example, X 0.8 and Z 1.25 give (193, 49). Values outside
            // those spans are not clamped, so the pointer can go past that range.
            Single xDegree = (direction.X + 0.8F)/1.6F;
            Single zDegree = (direction.Z - 1.25F)/2.4F;

            this.pointerOffset.X = 153F*xDegree + 40F;
            this.pointerOffset.Y = 90F*zDegree + 49F;
        }

        private IPositioned GetTarget()
        {
            // Win tracks the controller's Hint and Lose its Target; any other outcome yields null,
            // and so the Missing state.
            IPositioned target = null;
            if (this.outcome == Outcome.Win)
            {
                target = this.levelController.Hint();
            }
            if (this.outcome == Outcome.Lose)
            {
                target = this.levelController.Target();
            }
            return target;
        }

        /// <summary>
        ///     Render to the sprite batch.
        /// </summary>
        /// <param name="batch">
        ///     The sprite batch.
        /// </param>
        public void RenderScreen(SpriteBatch batch)
        {
            // Drawing continues while invisible as long as a slide or the fade is running, so the
            // slide-out plays to its end.
            if (!this.isVisible &&
                !this.showTween.IsVisible() &&
                !this.hideTween.IsVisible() &&
                !this.fadeAnimation.IsVisible())
            {
                return;
            }

            this.renderers[
                this.state].Invoke(batch);
        }

        private void DrawUnset(SpriteBatch batch)
        {
            //NOTHING TO DO
        }

        /// <summary>
        /// The Centered and Missing panels take a fixed X from the position tables and only Y from
        /// the slide point; the opacity scales every channel of the tint.
        /// </summary>
        private void DrawCentered(SpriteBatch batch)
        {
            var location = this.centeredPositions[this.outcome];
            location.Y += slidePosition.Y();

            batch.Draw(this.centeredTexture, location, this.centeredFrames[this.outcome], Color.White*opacity.Value());

            location = this.centeredTextPositions[this.outcome];
            location.Y += slidePosition.Y();

            this.textRenderer.Draw(
                batch,
                this.centeredText,
                location,
                centeredTextColor*opacity.Value(),
                this.centeredTextScales[this.outcome]);
        }

        /// <summary>
        /// The offset panel is drawn at the full slide point, both X and Y.
        /// </summary>
        private void DrawOffset(SpriteBatch batch)
        {
            batch.Draw(this.offsetTexture, slidePosition.Position(), Color.White*opacity.Value());
            // Origin (15, 15) puts that pixel of the pointer texture on the computed offset.
            batch.Draw(
                this.pointerTexture,
                slidePosition.Position() + this.pointerOffset,
                null,
                Color.White*opacity.Value(),
                0F,
                new Vector2(15F, 15F),
                1F,
                SpriteEffects.None,
                0F);
        }

        /// <summary>
        /// Same layout as DrawCentered, with the missing texture, the missing text and the red
        /// label color.
        /// </summary>
        private void DrawMissing(SpriteBatch batch)
        {
            var location = this.missingPositions[this.outcome];
            location.Y += slidePosition.Y();

            batch.Draw(this.missingTexture, location, this.missingFrames[this.outcome], Color.White*opacity.Value());

            location = this.missingTextPositions[this.outcome];
            location.Y += slidePosition.Y();

            this.textRenderer.Draw(
                batch,
                this.missingText,
                location,
                this.missingTextColor*opacity.Value(),
                this.missingTextScales[this.outcome]);
        }

        #region Types

        /// <summary>
        /// Unset is the field default; AssignState never assigns it, so it is only seen before the
        /// first Update.
        /// </summary>
        private enum SelectionState
        {
            Unset,
            Centered,
            Offset,
            Missing
        }

        #endregion
    }
}
