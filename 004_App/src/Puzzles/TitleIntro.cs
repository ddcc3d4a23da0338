using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Audio;

namespace Puzzles {
    /// <summary>
    /// Timed title intro. The rotating image is drawn from 1 s to 7 s. Intro sprite runs 3.5 to 7
    /// s, transition 7 to 8 s, outro 8 to 11.5 s. The intro stays active until 11.5 s.
    /// </summary>
    class TitleIntro : Exercises.DrawableComponent {
        /// <summary>
        /// Constructor for TitleIntro.
        /// </summary>
        public TitleIntro(string name) {
            string path;
            path = CoreHelpers.GetSlashReplacement(name);
            introSprite = new SpriteAnimation(0.5, new NumberWords.ImageSource2(path + App.Strings.StringTable.yH(), 10, 10));
            outroSprite = new SpriteAnimation(0.5, new NumberWords.ImageSource2(path + App.Strings.StringTable.yh(), 10, 10));
            transitionSprite = new SpriteAnimation(1.0, new NumberWords.ImageSource2(path + App.Strings.StringTable.yI(), 27, 9));
        }

        /// <summary>
        /// Specifies if the animation could make progression
        /// </summary>
        private bool active;

        /// <summary>
        /// The rotation to use while drawing the image
        /// </summary>
        private float rotation;

        /// <summary>
        /// The starting position for the rotating image
        /// </summary>
        private static readonly Vector2 imageStart = new Vector2(0.0f, 720f);

        /// <summary>
        /// The ending position for the rotating image
        /// </summary>
        private static readonly Vector2 imageEnd = new Vector2(514f, 671f);

        /// <summary>
        /// The position for the transition animation
        /// </summary>
        private static readonly Vector2 transitionPosition = new Vector2(413f, 526f);

        /// <summary>
        /// The position to draw the overlay image
        /// </summary>
        private static readonly Vector2 overlayPosition = new Vector2(499f, 671f);

        /// <summary>
        /// The starting position for the last animation
        /// </summary>
        private static readonly Vector2 outroStart = new Vector2(413f, 566f);

        /// <summary>
        /// The ending position for the last animation
        /// </summary>
        private static readonly Vector2 outroEnd = new Vector2(1405f, 658f);

        /// <summary>
        /// The ending position for the first animation
        /// </summary>
        private static readonly Vector2 introEnd = new Vector2(413f, 568f);

        /// <summary>
        /// The starting position for the first animation
        /// </summary>
        private static readonly Vector2 introStart = new Vector2(-125f, 658f);

        /// <summary>
        /// The first sprite animation
        /// </summary>
        private SpriteAnimation introSprite;

        /// <summary>
        /// The transition sprite animation
        /// </summary>
        private SpriteAnimation transitionSprite;

        /// <summary>
        /// The time spend yet for this animation
        /// </summary>
        private System.TimeSpan elapsed;

        /// <summary>
        /// The last sprite animation
        /// </summary>
        private SpriteAnimation outroSprite;

        /// <summary>
        /// The position to draw the rotating image at
        /// </summary>
        private Vector2 imagePosition;


        /// <summary>
        /// The position to draw the animations at
        /// </summary>
        private Vector2 spritePosition;

        /// <summary>
        /// The rotating image
        /// </summary>
        private Texture2D image;

        /// <summary>
        /// The overlay image
        /// </summary>
        private Texture2D overlay;

        /// <summary>
        /// Specifies wether the rotating image should be drawed
        /// </summary>
        private bool drawImage;

        /// <summary>
        /// Specifies if the first animation should be drawed
        /// </summary>
        private bool drawIntro;

        /// <summary>
        /// Specifies if the transition should be drawed
        /// </summary>
        private bool drawTransition;

        /// <summary>
        /// Specifies if the last animation should be drawed
        /// </summary>
        private bool drawOutro;

        /// <summary>
        /// The origin of the rotating image, for rotating it later
        /// </summary>
        private Vector2 imageOrigin;

        /// <summary>
        /// Specifies if the transition animation was started
        /// </summary>
        private bool transitionStarted;

        /// <summary>
        /// Returns a value indicating wether to hold the time velocity back or not.
        /// </summary>
        /// <returns></returns>
        public bool IsActive() {
            return active;
        }

        /// <summary>
        /// Prepares everything for the animation
        /// </summary>
        public void Start() {
            // Start only resets state and flags. Drawing begins in Tick once the schedule reaches
            // 1 s.
            SetCorrect(true);
            SetEnabled(true);
            active = true;
            elapsed = System.TimeSpan.Zero;

            imagePosition = imageStart;
            spritePosition = introStart;
            rotation = 0.0f;
            drawImage = false;
            drawTransition = false;
            drawIntro = false;
            drawOutro = false;
            transitionStarted = false;
        }

        /// <summary>
        /// Ends everything
        /// </summary>
        public void Stop() {
            active = false;
            SetCorrect(false);
            SetEnabled(false);
            drawImage = false;
            drawTransition = false;
            drawIntro = false;
            drawOutro = false;
        }

        /// <see cref="Exercises.DrawableComponent.Tick(GameTime)"/>
        public override void Tick(GameTime gameTime) {
            base.Tick(gameTime);
            drawTransition = false;
            drawIntro = false;
            drawOutro = false;
            // Elapsed is read before this frame's time is added, so every check uses the time at
            // the start of the frame.
            double t = elapsed.TotalSeconds;
            drawImage = 1 <= t && t < 7;
            // IsActive turns false at 11.5 s, when the outro ends.
            active = t < 11.5;
            if (1 <= t && t < 4) {
                // At t = 2.5, f = 0.5, so the image sits at (257, 695.5) with rotation 2π, half of
                // its two full turns.
                float f = (((float)t) - 1) / 3.0f;
                imagePosition.X = MathHelper.Lerp(imageStart.X, imageEnd.X, f);
                imagePosition.Y = MathHelper.Lerp(imageStart.Y, imageEnd.Y, f);
                // 720 degrees is 4π radians, two full turns over three seconds.
                rotation = MathHelper.Lerp(0.0f, 720 * (float)Math.PI / 180, f);
            }
            // The intro overlaps the last half second of the image movement, from 3.5 s to 4 s.
            if (3.5 <= t && t < 7) {
                drawIntro = true;
                // f runs 0 to 1 over 3.5 s. At t = 5.25 the sprite is halfway from introStart to
                // introEnd.
                float f = (((float)t) - 3.5f) / 3.5f;
                spritePosition.X = MathHelper.Lerp(introStart.X, introEnd.X, f);
                spritePosition.Y = MathHelper.Lerp(introStart.Y, introEnd.Y, f);
                // The intro sprite is reopened whenever it is not visible, so it loops while its
                // window lasts.
                if (!introSprite.IsVisible())
                    introSprite.Open();
                introSprite.Update(gameTime);
            }

            if (7 <= t && t < 8) {
                drawTransition = true;
                spritePosition = transitionPosition;
                // The transition sprite opens only once per Start and is not looped, unlike the
                // intro and outro.
                if (!transitionStarted) {
                    transitionSprite.Open();
                    transitionStarted = true;
                }
                transitionSprite.Update(gameTime);
            }

            if (8 <= t && t < 11.5) {
                drawOutro = true;
                // At t = 9.75, f = 0.5, halfway from outroStart to outroEnd.
                float f = (((float)t) - 8f) / 3.5f;
                spritePosition.X = MathHelper.Lerp(outroStart.X, outroEnd.X, f);
                spritePosition.Y = MathHelper.Lerp(outroStart.Y, outroEnd.Y, f);
                if (!outroSprite.IsVisible())
                    outroSprite.Open();
                outroSprite.Update(gameTime);
            }
            // Time advances after drawing decisions, so a Start at 0 shows nothing on its first
            // frame.
            elapsed += gameTime.ElapsedGameTime;
        }

        /// <see cref="Exercises.DrawableComponent.Tally(GameTime)"/>
        public override void Tally(GameTime gameTime) {
            base.Tally(gameTime);
            // Draw order sets layering: image, then intro or transition, then overlay, then outro
            // on top of everything.
            if (drawImage)
                spriteBatch.Draw(
                    image,
                    imagePosition,
                    default(System.Nullable<Rectangle>),
                    Color.White,
                    rotation,
                    imageOrigin,
                    1,
                    default(SpriteEffects),
                    0
                );

            if (drawIntro)
                spriteBatch.Draw(
                    introSprite.CurrentFrame,
                    spritePosition,
                    new System.Nullable<Rectangle>(introSprite.FrameRect),
                    Color.White
                );

            if (drawTransition)
                spriteBatch.Draw(
                    transitionSprite.CurrentFrame,
                    spritePosition,
                    new System.Nullable<Rectangle>(transitionSprite.FrameRect),
                    Color.White
                );

            // The overlay is drawn every frame, even before 1 s and after 11.5 s, whenever this
            // component is drawn.
            spriteBatch.Draw(overlay, overlayPosition, Color.White);

            if (drawOutro)
                spriteBatch.Draw(
                    outroSprite.CurrentFrame,
                    spritePosition,
                    new System.Nullable<Rectangle>(outroSprite.FrameRect),
                    Color.White
                );
        }

        /// <see cref="Exercises.DrawableComponent.OnInitialize()"/>
        protected override void OnInitialize() {
            base.OnInitialize();
            introSprite.Initialize2(host);
            outroSprite.Initialize2(host);
            transitionSprite.Initialize2(host);
        }

        /// <see cref="Exercises.DrawableComponent.LoadContent2(ContentManager)"/>
        public override void LoadContent2(ContentManager content) {
            base.LoadContent2(content);
            introSprite.LoadContent2(content);
            outroSprite.LoadContent2(content);
            transitionSprite.LoadContent2(content);
            string path;
            path = CoreHelpers.GetContentSlashReplacement(content);
            image = content.Load<Texture2D>(path + App.Strings.StringTable.yi());
            overlay = content.Load<Texture2D>(path + App.Strings.StringTable.yJ());
            // The origin is the texture centre, so the image rotates around its centre. Integer
            // division drops half a pixel on odd sizes.
            imageOrigin.X = image.Width / 2;
            imageOrigin.Y = image.Height / 2;
        }

        /// <see cref="Exercises.DrawableComponent.UnloadContent()"/>
        public override void UnloadContent() {
            // Sprites are unloaded before the base, the reverse of load order.
            transitionSprite.UnloadContent();
            outroSprite.UnloadContent();
            introSprite.UnloadContent();
            base.UnloadContent();
        }

        /// <see cref="Exercises.DrawableComponent.Dispose()"/>
        public override void Dispose() {
            // Sprites are disposed before the base, the reverse of creation.
            transitionSprite.Dispose();
            outroSprite.Dispose();
            introSprite.Dispose();
            base.Dispose();
        }
    }
}
