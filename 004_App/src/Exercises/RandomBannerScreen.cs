/*
 * Draws a title screen: a background, a centered header taken from the level controller's title,
 * three banners animated in place, an intro sequence, and a sprite that flies across at random
 * intervals. The constructor builds the header style, the animation group and the intro.
 * OnInitialize fetches services and registers the text renderer and animation group with the host,
 * and Dispose removes them again. Each Tick decides whether the screen is active, re-measures the
 * header when the title changes, restarts the intro whenever the screen turns active, and times
 * the flying sprite. Tally then draws everything from back to front.
 */
using System;
using App.Strings;
using Audio;
using NumberWords;
using Game;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Puzzles;

namespace Exercises
{
    /// <summary>
    /// Tick relies on services fetched in OnInitialize, and Tally relies on the background loaded
    /// in LoadContent2, so both setup steps must run before the first frame.
    /// </summary>
    public class RandomBannerScreen : DrawableComponent
    {
        /// <summary>
        /// Shared by all instances; it drives both the flight interval and the flight direction in
        /// UpdateShip.
        /// </summary>
        private static readonly Random random = new Random();

        /// <summary>
        /// Screen-space top-left corners where Tally draws the three banners; each is paired with
        /// the texture holder and frame box of the same name.
        /// </summary>
        private static readonly Vector2 FirstBannerPosition =
            new Vector2(420, 609);
        private static readonly Vector2 SecondBannerPosition =
            new Vector2(594, 466);
        private static readonly Vector2 ThirdBannerPosition =
            new Vector2(857, 487);

        /// <summary>
        /// The texture holders and frame boxes are handed to the banner animations in the
        /// constructor and read back in Tally to get each banner's texture and source rectangle.
        /// </summary>
        private TextureHolder secondBannerTexture = new TextureHolder();

        private TextureHolder firstBannerTexture = new TextureHolder();

        private TextureHolder thirdBannerTexture = new TextureHolder();

        private RectangleBox secondBannerFrame = new RectangleBox();

        private RectangleBox firstBannerFrame = new RectangleBox();

        private RectangleBox thirdBannerFrame = new RectangleBox();

        /// <summary>
        /// Seconds the flying sprite waits before its next flight. It starts at 20, and UpdateShip
        /// re-rolls it to a value from 15 up to, but not including, 30.
        /// </summary>
        private Single shipInterval = 20F;

        /// <summary>
        ///     Gets or sets the background texture.
        /// </summary>
        private Texture2D background;

        /// <summary>
        /// Supplies the title and the completion flag that Tick reads every frame; it is set in
        /// OnInitialize.
        /// </summary>
        private ILevelController levelController;

        private TextureTextRenderer textRenderer;

        private KeyboardInput input;

        /// <summary>
        /// Toggled by F9 in Tick; while it is true the screen is kept inactive.
        /// </summary>
        private Boolean isHidden;
        private String headerText;
        private Vector2 headerPosition;
        /// <summary>
        /// The title last measured; Tick re-measures and re-centers the header only when the
        /// controller's title differs from it.
        /// </summary>
        private String lastTitle;

        private IGameMenu secondBannerAnimation;

        private IGameMenu firstBannerAnimation;

        private IGameMenu thirdBannerAnimation;

        /// <summary>
        ///     Gets a value indicating whether the intro should run.
        /// </summary>
        private Boolean introPending;

        /// <summary>
        /// Top-left corner of the flying sprite. Y stays at 450 from the constructor, while X is
        /// reset to 900 or 0 at the start of each flight.
        /// </summary>
        private Vector2 shipPosition;

        private SpriteAnimation shipAnimation;

        /// <summary>
        /// None for flights starting at X 900, FlipHorizontally for flights starting at X 0.
        /// </summary>
        private SpriteEffects shipEffects;

        private ComponentGroup animations;

        private TitleIntro intro;

        /// <summary>
        /// Time since the last flight start or intro start, compared against shipInterval.
        /// </summary>
        private TimeSpan shipElapsed = new TimeSpan(0);

        /// <summary>
        ///     Initializes a new instance of the RandomBannerScreen class.
        /// </summary>
        public RandomBannerScreen()
        {
            // Header style: a three-stop gradient fill at 0, 0.8 and 1, a solid stroke, and a drop
            // shadow offset 7 pixels down.
            var statusFont = TextStyle.Default();
            statusFont.Fill = new TextStyle.GradientFill(
                new TextStyle.GradientStop[]
                {
                    new TextStyle.GradientStop(
                        StringTable.fw(),
                        0F),
                    new TextStyle.GradientStop(
                        StringTable.fX(),
                        0.8F),
                    new TextStyle.GradientStop(
                        StringTable.fx(),
                        1F)
                });
            statusFont.Stroke = new TextStyle.SolidFill(StringTable.fY());
            statusFont.Shadow = new TextStyle.DropShadow(
                20F,
                new Vector2(0, 7));

            // The renderer owns this style; Tick measures with it, Tally draws with it, and
            // OnInitialize registers it with the host.
            this.textRenderer = new TextureTextRenderer(statusFont);
            this.shipPosition.X = 900F;
            this.shipPosition.Y = 450F;

            // All four animations live in one group that is added to the host in OnInitialize. The
            // three banners wrap their SpriteAnimation in HoldAnimation and are opened in
            // OnInitialize; the ship animation is opened only by UpdateShip.
            this.animations = new ComponentGroup();
            this.firstBannerAnimation = this.animations.Add(
                new HoldAnimation(new SpriteAnimation(firstBannerFrame, this.firstBannerTexture, 2,
                        new ImageSource2[1]
                        {
                            new ImageSource2(
                                StringTable.TY(),
                                50,
                                8)
                        }
                    )
                )
            );
            this.secondBannerAnimation = this.animations.Add(
                new HoldAnimation(new SpriteAnimation(this.secondBannerFrame, this.secondBannerTexture, 3,
                        new ImageSource2[1]
                        {
                            new ImageSource2(
                                StringTable.Ty(),
                                81,
                                9)
                        }
                    )
                )
            );
            this.thirdBannerAnimation = this.animations.Add(
                new HoldAnimation(new SpriteAnimation(this.thirdBannerFrame, this.thirdBannerTexture, 4,
                        new ImageSource2[1]
                        {
                            new ImageSource2(
                                StringTable.TZ(),
                                100, 10
                                )
                        }
                    )
                )
            );
            this.shipAnimation = this.animations.Add(
                new SpriteAnimation(1.5,
                    new ImageSource2[]
                    {
                        new ImageSource2(
                            StringTable.Tz(),
                            35,
                            5),
                        new ImageSource2(
                            StringTable.tA(),
                            17,
                            5)
                    })
            );

            // The intro is started here, and again each time Tick sees the screen turn from
            // inactive to active.
            this.intro = new TitleIntro(StringTable.Fd());
            this.intro.Start();
        }

        /// <summary>
        ///     Gets the name of this screen.
        /// </summary>
        /// <returns>
        ///     The name of this screen.
        /// </returns>
        public override String ToString()
        {
            return StringTable.ta();
        }

        /// <summary>
        ///     Initializes this instance.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Both services must already be registered with the host, because Tick uses them
            // without null checks.
            levelController = host.GetService<ILevelController>();
            input = host.GetService<KeyboardInput>();
            // Starting from String.Empty makes the first Tick measure any title that differs from
            // it.
            lastTitle = String.Empty;

            // Registered here and removed in Dispose.
            host.AddScreen(textRenderer);
            host.AddScreen(animations);

            // Opened here so the banners animate as soon as the group is ticked.
            firstBannerAnimation.Open();
            secondBannerAnimation.Open();
            thirdBannerAnimation.Open();

            intro.Initialize2(host);
        }

        /// <summary>
        ///     Loads the graphical resources.
        /// </summary>
        /// <param name="content">
        ///     The content manager.
        /// </param>
        public override void LoadContent2(ContentManager content)
        {
            base.LoadContent2(content);

            // Tally draws the background at the origin with no scaling.
            background = content.Load<Texture2D>(StringTable.tB());

            intro.LoadContent2(content);
        }

        /// <summary>
        ///     Releases the graphical resources.
        /// </summary>
        public override void UnloadContent()
        {
            // The intro releases its content before the base class releases its own.
            intro.UnloadContent();

            base.UnloadContent();
        }

        /// <summary>
        ///     Releases the resources consumed by this instance.
        /// </summary>
        public override void Dispose()
        {
            // Unregistering is skipped when no host is set.
            if (null != host)
            {
                host.RemoveScreen(animations);
                host.RemoveScreen(textRenderer);
            }

            if (null != this.intro)
            {
                // The intro is cleared after disposal, so a second Dispose call skips it.
                this.intro.Dispose();
                this.intro = null;
            }

            base.Dispose();
        }

        /// <summary>
        ///     Update the screen.
        /// </summary>
        /// <param name="time">
        ///     The time that has elapsed since the last call to this
        ///     method.
        /// </param>
        public override void Tick(GameTime time)
        {
            base.Tick(time);

            // Active state before this tick's changes, used below to detect the change from
            // inactive to active.
            var wasActive = this.IsCorrect();

            // A complete level forces the screen inactive; otherwise the screen is made active
            // unless F9 has hidden it.
            if (this.levelController.IsComplete())
            {
                this.SetCorrect(false);
            }
            else if (!isHidden)
            {
                this.SetCorrect(true);
            }

            // F9 toggles hiding. Hiding deactivates the screen at once. Unhiding sets nothing
            // here, so the next Tick reactivates the screen and, because it was inactive, queues
            // the intro again.
            if (this.input.IsF9Pressed())
            {
                this.isHidden = !this.isHidden;
                if (this.isHidden)
                {
                    this.SetCorrect(false);
                }
            }

            var value = this.levelController.Title();
            if (value != this.lastTitle)
            {
                this.headerText = value;

                // Centers the header on a 1280-wide screen at Y 345; for example, a title 400 wide
                // gets X = (1280 - 400) / 2 = 440.
                var width = this.textRenderer.Measure(this.headerText);
                this.headerPosition.X = (1280F - width.X)/2;
                this.headerPosition.Y = 345;

                this.lastTitle = value;
            }

            // Queues the intro on each change from inactive to active; if the intro is still
            // running, the request waits until it ends.
            if (!wasActive && this.IsCorrect())
            {
                this.introPending = true;
            }

            if (this.introPending && !this.intro.IsActive())
            {
                // Starting the intro also resets the flight timer, so the sprite next flies
                // shipInterval seconds after the intro starts.
                this.intro.Start();

                this.introPending = false;
                this.shipElapsed = TimeSpan.Zero;
            }

            if (this.intro.IsActive())
            {
                this.intro.Tick(time);
            }
            this.UpdateShip(time);
        }

        /// <summary>
        ///     Updates the flying sprite.
        /// </summary>
        /// <param name="time">
        ///     The duration.
        /// </param>
        private void UpdateShip(GameTime time)
        {
            // A flight starts once the elapsed time exceeds shipInterval: the animation is
            // reopened, a new interval of 15 plus up to 15 seconds is rolled, the timer resets,
            // and a coin flip picks the start side.
            if (this.shipElapsed.TotalSeconds > this.shipInterval)
            {
                this.shipAnimation.Open();

                this.shipInterval =
                    15 + (Single) random.NextDouble()*15;
                this.shipElapsed = new TimeSpan(0);

                if (random.NextDouble() < 0.5)
                {
                    this.shipEffects = SpriteEffects.None;
                    this.shipPosition.X = 900F;
                }
                else
                {
                    this.shipEffects = SpriteEffects.FlipHorizontally;
                    this.shipPosition.X = 0F;
                }
            }

            // Added after the check, so on the tick that starts a flight the timer ends at that
            // tick's elapsed time rather than at zero.
            this.shipElapsed += time.ElapsedGameTime;
        }

        /// <summary>
        ///     Renders this screen.
        /// </summary>
        /// <param name="time">
        ///     The time.
        /// </param>
        public override void Tally(GameTime time)
        {
            // Unlike Tick, this method checks time for null and throws ArgumentNullException.
            if (null == time)
            {
                throw new ArgumentNullException(StringTable.tb());
            }

            // Draw order sets the layering: background, header, banners, intro, and the flying
            // sprite on top.
            this.spriteBatch.Draw(
                this.background,
                Vector2.Zero,
                Color.White);

            ((TextRendererBase)this.textRenderer).Draw(
                this.spriteBatch,
                this.headerText,
                this.headerPosition);

            // Each banner draws only the source rectangle its frame box currently holds.
            this.spriteBatch.Draw(
                this.firstBannerTexture.Texture(),
                FirstBannerPosition,
                this.firstBannerFrame.Bounds(),
                Color.White);
            this.spriteBatch.Draw(
                this.secondBannerTexture.Texture(),
                SecondBannerPosition,
                this.secondBannerFrame.Bounds(),
                Color.White);
            this.spriteBatch.Draw(
                this.thirdBannerTexture.Texture(),
                ThirdBannerPosition,
                this.thirdBannerFrame.Bounds(),
                Color.White);

            if (this.intro.IsActive())
            {
                this.intro.Tally(time);
            }

            // The sprite is drawn only while its animation reports visible, flipped by
            // shipEffects, at scale 1 with no rotation.
            if (this.shipAnimation.IsVisible())
            {
                this.spriteBatch.Draw(
                    this.shipAnimation.CurrentFrame,
                    this.shipPosition,
                    this.shipAnimation.FrameRect,
                    Color.White,
                    0F,
                    Vector2.Zero,
                    1F,
                    this.shipEffects,
                    0F);
            }
        }
    }
}
