/*
 * Runs a sorting round in which each question item falls from the top of the screen and, depending
 * on what the content slot reports when it reaches the catch line, either glides onto the left or
 * right pile or tumbles away as a miss. Content loading runs on a background task that also
 * prepares the first item, and later items are prepared the same way; the isPreparingItem and
 * startFall flags hand the result back to Update. Update drives a phase machine through HandleTap
 * and CheckLanding, which share fallTween, the pile counts and the model's current item. Draw
 * paints the scene back to front. Before the replay screen is shown, the progress cursor finishes
 * easing to its marker.
 */
namespace Core
{
    using App.Screens2;
    using App.Strings;
    using Audio;
    using Core2;
    using Game;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using NumberWords;
    using Puzzles;
    using System;
    using System.Threading.Tasks;
    using Operation = Audio.Operation;

    /// <summary>
    /// The falling item is always the model's current item, read through the
    /// Stopwatch&lt;Placement&gt; view of Model, and its Position (Layout.Wide or Layout.Stacked)
    /// decides which pile it belongs to.
    /// </summary>
    internal class GameScreen3 : GameScreen2<Question>
    {
        /// <summary>
        /// Shared by all instances; it drives the falling item's start X, the texture choice, the
        /// drifter lanes and the ambient timing.
        /// </summary>
        private static readonly Random random = new Random();
        private readonly TitleIntro titleIntro;
        private IGameMenu walkerAnimation;
        private IGameMenu sideAnimation;
        private IGameMenu touchIndicatorAnimation;
        private SpriteEffects walkerEffects;
        private string singleTitle;
        private string leftTitle;
        private string rightTitle;
        private Texture2D decorTexture;
        private Texture2D titleBackgroundSource;
        private Texture2D titleBackground;
        private Texture2D decorTexture2;
        private Vector2 singleTitlePosition;
        private Vector2 leftTitlePosition;
        private Vector2 rightTitlePosition;
        private string currentItemText;
        private Vector2 singleTitleBackgroundPosition;
        private Vector2 leftTitleBackgroundPosition;
        private Vector2 rightTitleBackgroundPosition;
        private const float LabelAreaWidth = 180f;
        private Vector2 itemLabelSize;
        private Vector2 itemLabelOffset;
        private const int SheetColumns = 10;
        private Texture2D progressBarSource;
        private Texture2D progressMarkerDone;
        private Texture2D progressMarkerPending;
        private Texture2D progressBar;
        private Texture2D progressCursor;
        private Vector2 progressMarkerDoneOrigin;
        private Vector2 progressMarkerPendingOrigin;
        private Vector2 progressCursorOrigin;
        /// <summary>
        /// Index 0 is the cursor's off-screen start and index i+1 is the marker for item i, so the
        /// array holds Count()+1 entries.
        /// </summary>
        private Vector2[] progressMarkerPositions;
        /// <summary>
        /// Moves the shared progressCursorPosition point; Update waits until it is no longer
        /// visible before showing the replay screen, so the last cursor move finishes first.
        /// </summary>
        private VectorEaseTween progressCursorTween;
        private Texture2D leftFrame;
        private Texture2D rightFrame;
        private Texture2D ground;
        private Texture2D background;
        private Texture2D sceneryTexture1;
        private Texture2D sceneryTexture2;
        private Texture2D sceneryTexture3;
        private Texture2D sceneryTexture4;
        private Vector2 rightCharacterPosition;
        private SpriteAnimation rightCatchAnimation;
        private SpriteAnimation rightReactionAnimation;
        private Vector2 leftCharacterPosition;
        private SpriteAnimation leftCatchAnimation;
        private SpriteAnimation leftReactionAnimation;
        private Vector2 ambientPosition;
        private SpriteAnimation ambientAnimation;
        private SpriteEffects ambientEffects;
        private IGameMenu backgroundAnimation;
        /// <summary>
        /// Set on the first Update so the touch indicator and background animations are opened only
        /// once.
        /// </summary>
        private bool animationsStarted;
        /// <summary>
        /// Size factor for items resting on a pile; the scale tween ends at this value and pile
        /// labels are scaled by it too.
        /// </summary>
        private const float PileScale = 0.2f;
        /// <summary>
        /// True while the next item is prepared on a background task; HandleTap and DrawFallingItem
        /// do nothing until it clears.
        /// </summary>
        private bool isPreparingItem;
        /// <summary>
        /// Items on each pile. Each count is capped by the eight pile positions, so the ten-slot
        /// texture and label arrays are never filled past index 7.
        /// </summary>
        private int leftCount;
        private int rightCount;
        /// <summary>
        /// Y the first fall eases to, and the line the item's lower 80 percent must reach before
        /// CheckLanding runs.
        /// </summary>
        private const float CatchLineY = 110f;
        /// <summary>
        /// Y target for items that fall away or miss, and the right-edge X where the unflipped
        /// ambient sprite starts.
        /// </summary>
        private const float OffscreenCoordinate = 900f;
        /// <summary>
        /// Selects one of the three item textures and the matching label area for the current item.
        /// </summary>
        private int itemTextureIndex;
        /// <summary>
        /// Moves fallPosition; it is retargeted for the first drop, the continued drop, the glide
        /// to a pile and the miss arc.
        /// </summary>
        private VectorEaseTween fallTween;
        private ScalarEaseTween scaleTween;
        private ScalarEaseTween rotationTween;
        /// <summary>
        /// Pile slot the current item glides to if caught, chosen in PrepareNextItem from the
        /// item's Position and the matching count.
        /// </summary>
        private Vector2 fallTarget;
        private GamePhase phase;
        /// <summary>
        /// Set by PrepareNextItem, which may run on a background task, and consumed by Update,
        /// which then starts the fall on the update thread.
        /// </summary>
        private volatile bool startFall;
        /// <summary>
        /// Obtained from Input.Effects(). CheckLanding gives it the item's Position and reads
        /// IsLoaded and IsReady. ResetAndAdvance releases it after every item.
        /// </summary>
        private IContentSlot contentSlot;
        /// <summary>
        /// Needed to create the progress bar and title background textures, so OnInitialize must
        /// run before the background content load.
        /// </summary>
        private IGraphicsDeviceService graphicsService;
        private SoundClip music;
        private SoundClip rightSound;
        private SoundClip extraSound;
        private SoundClip leftSound;
        private SoundClip ambientSound;
        private SoundClip missSound;
        private TextureHolder walkerTexture = new TextureHolder();
        private TextureHolder sideTexture = new TextureHolder();
        private TextureHolder touchIndicatorTexture = new TextureHolder();
        private RectangleBox walkerFrame = new RectangleBox();
        private RectangleBox sideFrame = new RectangleBox();
        private RectangleBox touchIndicatorFrame = new RectangleBox();
        private float titleScale = 1f;
        private readonly TextureTextRenderer titleRenderer = new TextureTextRenderer(Operation.Add);
        /// <summary>
        /// Both renderers are added as child screens in the constructor; itemRenderer draws the
        /// labels on falling and piled items.
        /// </summary>
        private readonly TextureTextRenderer itemRenderer = new TextureTextRenderer(Operation.Fraction);
        private readonly Vector2 sceneryPosition1 = new Vector2(110f, 499f);
        private readonly Vector2 sceneryPosition2 = new Vector2(172f, 403f);
        private readonly Vector2 sceneryPosition3 = new Vector2(1122f, 474f);
        private readonly Vector2 sceneryPosition4 = new Vector2(1084f, 320f);
        /// <summary>
        /// Added on each side of the title text to size its background: 15 by 10 gives 30 extra
        /// pixels of width and 20 of height.
        /// </summary>
        private readonly Vector2 titlePadding = new Vector2(15f, 10f);
        /// <summary>
        /// Regions the title text must fit: one wide area when the model has an Owner, otherwise
        /// two 430-pixel areas, the right one ending at X 1115.
        /// </summary>
        private readonly Rectangle singleTitleArea = new Rectangle(165, 6, 950, 86);
        private readonly Rectangle leftTitleArea = new Rectangle(165, 6, 430, 86);
        private readonly Rectangle rightTitleArea = new Rectangle(685, 6, 430, 86);
        private float itemLabelScale = 1f;
        /// <summary>
        /// Per-slot label scale and position for piled items, stored at catch time so drawing needs
        /// no remeasuring.
        /// </summary>
        private float[] leftLabelScales = new float[10];
        private float[] rightLabelScales = new float[10];
        private Vector2[] leftLabelPositions = new Vector2[10];
        private Vector2[] rightLabelPositions = new Vector2[10];
        private Point2 progressCursorPosition = new Point2();
        /// <summary>
        /// Three background sprites that cross the screen; each tween moves the matching Point2
        /// that DrawBackground reads.
        /// </summary>
        private Texture2D[] drifterTextures = new Texture2D[3];
        private PointTween[] drifterTweens = new PointTween[3];
        private Point2[] drifterPositions = new Point2[3];
        /// <summary>
        /// Center means not yet assigned; UpdateDrifters replaces it with Left or Right on the
        /// first launch.
        /// </summary>
        private Alignment[] drifterDirections = new Alignment[3];
        /// <summary>
        /// Only the first UpdateDrifters pass keeps the constructor start points and uses staggered
        /// 10 to 30 second crossings.
        /// </summary>
        private bool firstDrifterLaunch = true;
        /// <summary>
        /// Seconds until the next ambient appearance: 30 for the first one, then redrawn between 30
        /// and 60.
        /// </summary>
        private float ambientInterval = 30f;
        private TimeSpan ambientElapsed = new TimeSpan(0L);
        private Vector2 backgroundPosition = Vector2.Zero;
        private TextureHolder backgroundTexture = new TextureHolder();
        private RectangleBox backgroundFrame = new RectangleBox();
        /// <summary>
        /// Eight fixed slots per pile in fill order; the pile counts index into these.
        /// </summary>
        private readonly Vector2[] leftPilePositions = new Vector2[] { new Vector2(75f, 104f), new Vector2(134f, 223f), new Vector2(172f, 349f), new Vector2(96f, 444f), new Vector2(28f, 518f), new Vector2(150f, 70f), new Vector2(260f, 187f), new Vector2(28f, 352f) };
        private readonly Vector2[] rightPilePositions = new Vector2[] { new Vector2(1151f, 116f), new Vector2(1070f, 177f), new Vector2(1047f, 315f), new Vector2(1101f, 426f), new Vector2(1176f, 504f), new Vector2(1215f, 177f), new Vector2(1146f, 223f), new Vector2(985f, 289f) };
        private Texture2D[] leftPileTextures = new Texture2D[10];
        private string[] leftPileLabels = new string[10];
        private Texture2D[] rightPileTextures = new Texture2D[10];
        private string[] rightPileLabels = new string[10];
        private Texture2D[] itemTextures = new Texture2D[3];
        /// <summary>
        /// Shared with rotationTween and scaleTween. DrawFallingItem applies both to the item and
        /// its label, and ResetAndAdvance puts them back to 0 and 1.
        /// </summary>
        private NumberWords.Scalar rotation = new NumberWords.Scalar(0f);
        private NumberWords.Scalar scale = new NumberWords.Scalar(1f);
        private Point2 fallPosition = new Point2();
        /// <summary>
        /// Text area inside each item texture, in that texture's own pixels, one entry per item
        /// texture.
        /// </summary>
        private readonly Rectangle[] itemLabelAreas = new Rectangle[] { new Rectangle(12, 116, 271, 219), new Rectangle(61, 113, 253, 231), new Rectangle(24, 122, 268, 210) };
        private static readonly Vector2 sideAnimationPosition = new Vector2(420f, 609f);
        private static readonly Vector2 walkerPosition = new Vector2(594f, 466f);
        private static readonly Vector2 touchIndicatorDrawPosition = new Vector2(857f, 487f);

        /// <summary>
        /// Registers every animation and tween with componentGroup so the base screen updates them;
        /// each one stays idle until something calls Open on it.
        /// </summary>
        public GameScreen3(IGameDescriptor descriptor) : base(StringTable.Text292(), descriptor)
        {
            // Runs first because it reads Model for the title strings and the marker count that
            // later layout depends on.
            this.InitializeTitle();
            this.phase = GamePhase.Idle;
            this.ambientPosition.X = OffscreenCoordinate;
            this.ambientPosition.Y = 450f;
            // Each of these sprite animations is given a RectangleBox and TextureHolder pair, and
            // DrawBackground draws from that pair rather than from the animation.
            this.backgroundAnimation = componentGroup.Add<HoldAnimation>(new HoldAnimation((IGameMenu) new SpriteAnimation(this.backgroundFrame, this.backgroundTexture, 18.0, new ImageSource2[] { new ImageSource2(StringTable.Text090(), 180, SheetColumns), new ImageSource2(StringTable.Text091(), 70, SheetColumns) })));
            this.sideAnimation = componentGroup.Add<HoldAnimation>(new HoldAnimation((IGameMenu) new SpriteAnimation(this.sideFrame, this.sideTexture, 2.0, new ImageSource2[] { new ImageSource2(StringTable.Text293(), 50, 8) })));
            this.walkerAnimation = componentGroup.Add<HoldAnimation>(new HoldAnimation((IGameMenu) new SpriteAnimation(this.walkerFrame, this.walkerTexture, 3.0, new ImageSource2[] { new ImageSource2(StringTable.Text294(), 81, 9) })));
            this.touchIndicatorAnimation = componentGroup.Add<HoldAnimation>(new HoldAnimation((IGameMenu) new SpriteAnimation(this.touchIndicatorFrame, this.touchIndicatorTexture, 4.0, new ImageSource2[] { new ImageSource2(StringTable.Text295(), 100, SheetColumns) })));
            this.ambientPosition.X = OffscreenCoordinate;
            this.ambientPosition.Y = 450f;
            this.ambientAnimation = componentGroup.Add<SpriteAnimation>(new SpriteAnimation(1.5, new ImageSource2[] { new ImageSource2(StringTable.Text296(), 35, 5), new ImageSource2(StringTable.Text297(), 17, 5) }));
            this.rightCharacterPosition.X = 1151f;
            this.rightCharacterPosition.Y = 300f;
            this.rightCatchAnimation = componentGroup.Add<SpriteAnimation>(new SpriteAnimation(0.5, new SheetCell(0, 0), new ImageSource2[] { new ImageSource2(StringTable.Text298(), 21, 6) }));
            this.rightReactionAnimation = componentGroup.Add<SpriteAnimation>(new SpriteAnimation(1.0, new ImageSource2[] { new ImageSource2(StringTable.Text299(), 47, 8) }));
            this.leftCharacterPosition.X = 21f;
            this.leftCharacterPosition.Y = 234f;
            this.leftCatchAnimation = componentGroup.Add<SpriteAnimation>(new SpriteAnimation(0.5, new SheetCell(0, 0), new ImageSource2[] { new ImageSource2(StringTable.Text300(), 21, 6) }));
            this.leftReactionAnimation = componentGroup.Add<SpriteAnimation>(new SpriteAnimation(1.0, new ImageSource2[] { new ImageSource2(StringTable.Text301(), 100, SheetColumns) }));
            // Moves progressCursorPosition, which DrawProgressBar reads, over one second per move.
            VectorEaseTween cursorTween = new VectorEaseTween(this.progressCursorPosition, true, true);
            cursorTween.Duration(1.0);
            this.progressCursorTween = componentGroup.Add<VectorEaseTween>(cursorTween);
            this.drifterPositions[0] = new Point2(1000f, 680f);
            this.drifterPositions[1] = new Point2(280f, LabelAreaWidth);
            this.drifterPositions[2] = new Point2(100f, 320f);
            // Each drifter tween starts with zero duration over its own Point2; UpdateDrifters
            // relaunches any tween that is not visible.
            for (int i = 0; i < this.drifterTweens.Length; i++)
            {
                this.drifterDirections[i] = Alignment.Center;
                this.drifterTweens[i] = componentGroup.Add<PointTween>(new PointTween(this.drifterPositions[i], 0.0, true));
            }
            this.fallTween = componentGroup.Add<VectorEaseTween>(new VectorEaseTween(this.fallPosition, true, true));
            // When opened, eases scale from its current value to 0.2, shrinking a caught or missed
            // item.
            ScalarEaseTween pileScaleTween = new ScalarEaseTween(this.scale);
            pileScaleTween.EndValue(PileScale);
            this.scaleTween = componentGroup.Add<ScalarEaseTween>(pileScaleTween);
            // Turns rotation to pi, half a turn, over 0.8 seconds; only the miss path opens it.
            this.rotationTween = componentGroup.Add<ScalarEaseTween>(new ScalarEaseTween(this.rotation, 3.1415927f, 0.8));
            this.titleIntro = new TitleIntro(StringTable.Text292());
            this.titleIntro.SetEnabled(true);
            this.startFall = false;
            this.AddScreen(this.titleIntro);
            this.AddScreen(this.itemRenderer);
            this.AddScreen(this.titleRenderer);
        }

        public override string ToString()
        {
            return StringTable.Text302();
        }

        /// <summary>
        /// Fetches the slot and graphics service before OnLoadContent's background task needs them,
        /// then starts the title intro and opens the sounds.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            this.contentSlot = Input.Effects();
            this.graphicsService = this.GetService<IGraphicsDeviceService>();
            this.titleIntro.Start();
            this.LoadSounds();
        }

        /// <summary>
        /// Sets the loading flag and returns at once. LoadContentInBackground produces the
        /// textures, layout and first item on the task runner and clears the flag when it is done.
        /// </summary>
        protected override void OnLoadContent()
        {
            this.SetIsLoaded(true);
            TaskRunner.Queue(new Action(this.LoadContentInBackground));
        }

        private void LoadSounds()
        {
            // Music is opened with Open, while the effects use OpenStreamed.
            this.music = Assets.Open(StringTable.Text303());
            this.rightSound = Assets.OpenStreamed(StringTable.Text304());
            this.extraSound = Assets.OpenStreamed(StringTable.Text305());
            this.leftSound = Assets.OpenStreamed(StringTable.Text306());
            this.ambientSound = Assets.OpenStreamed(StringTable.Text307());
            this.missSound = Assets.OpenStreamed(StringTable.Text308());
        }

        /// <summary>
        /// Loads the board textures, then builds the title background and the stretched progress
        /// bar, which both need the sources just loaded.
        /// </summary>
        private void LoadBoardTextures()
        {
            this.progressBarSource = content.Load<Texture2D>(StringTable.Text114());
            this.progressMarkerDone = content.Load<Texture2D>(StringTable.Text115());
            this.progressMarkerPending = content.Load<Texture2D>(StringTable.Text116());
            this.progressCursor = content.Load<Texture2D>(StringTable.Text309());
            // Origins sit at each texture's centre, so markers and cursor are drawn centred on
            // their positions; a 40 by 40 cursor gets origin (20, 20).
            this.progressCursorOrigin = new Vector2(this.progressCursor.Width / 2f, this.progressCursor.Height / 2f);
            this.progressMarkerDoneOrigin = new Vector2(this.progressMarkerDone.Width / 2f, this.progressMarkerDone.Height / 2f);
            this.progressMarkerPendingOrigin = new Vector2(this.progressMarkerPending.Width / 2f, this.progressMarkerPending.Height / 2f);
            this.decorTexture = content.Load<Texture2D>(StringTable.Text310());
            this.titleBackgroundSource = content.Load<Texture2D>(StringTable.Text311());
            this.decorTexture2 = content.Load<Texture2D>(StringTable.Text312());
            this.Screen();
            this.Descriptor();
        }

        private void LoadSceneTextures()
        {
            this.background = content.Load<Texture2D>(StringTable.Text124());
            this.drifterTextures[0] = content.Load<Texture2D>(StringTable.Text119());
            this.drifterTextures[1] = content.Load<Texture2D>(StringTable.Text120());
            this.drifterTextures[2] = content.Load<Texture2D>(StringTable.Text121());
            this.ground = content.Load<Texture2D>(StringTable.Text123());
            this.leftFrame = content.Load<Texture2D>(StringTable.Text313());
            this.rightFrame = content.Load<Texture2D>(StringTable.Text314());
            this.sceneryTexture1 = content.Load<Texture2D>(StringTable.Text315());
            this.sceneryTexture2 = content.Load<Texture2D>(StringTable.Text316());
            this.sceneryTexture3 = content.Load<Texture2D>(StringTable.Text317());
            this.sceneryTexture4 = content.Load<Texture2D>(StringTable.Text318());
            this.itemTextures[0] = content.Load<Texture2D>(StringTable.Text319());
            this.itemTextures[1] = content.Load<Texture2D>(StringTable.Text320());
            this.itemTextures[2] = content.Load<Texture2D>(StringTable.Text321());
        }

        /// <summary>
        /// Builds a 1280 by 26 progress bar by copying, for each row, the left-most pixel of the
        /// same row in the source, so the source needs at least 26 rows. For index 1285 the row is
        /// 1285 / 1280 = 1, and the source index is 1 × source width, the first pixel of row 1.
        /// </summary>
        public void Descriptor()
        {
            this.progressBar = new Texture2D(this.graphicsService.GraphicsDevice, 1280, 26);
            Color[] source = new Color[this.progressBarSource.Width * this.progressBarSource.Height];
            this.progressBarSource.GetData<Color>(source);
            Color[] destination = new Color[this.progressBar.Width * this.progressBar.Height];
            Action<int> copyPixel = index => destination[index] = source[index / this.progressBar.Width * this.progressBarSource.Width];
            // Each index writes only its own destination slot, so the parallel loop needs no
            // locking.
            Parallel.For(0, destination.Length, copyPixel);
            this.progressBar.SetData<Color>(destination);
        }

        /// <summary>
        /// Rebuilds the title background. It disposes any previous texture, lays out one or two
        /// titles depending on whether Model.Owner is set, then fills the new texture from the
        /// source image. Layout must come first because it creates the texture at its final size.
        /// </summary>
        public void Screen()
        {
            if (this.titleBackground != null)
            {
                this.titleBackground.Dispose();
            }
            if (!string.IsNullOrEmpty(this.Model.Owner))
            {
                this.LayoutSingleTitle();
            }
            else
            {
                this.LayoutVersusTitle();
            }
            this.ResampleTitle();
        }

        /// <summary>
        /// Nearest-neighbour scaling of the title background source into titleBackground. With a
        /// 200-pixel-wide source and a 100-pixel-wide target, scaleX is 2 and target column 10
        /// reads source column 20. When the target is larger, neighbouring columns repeat one
        /// source pixel.
        /// </summary>
        private void ResampleTitle()
        {
            Color[] source = new Color[this.titleBackgroundSource.Width * this.titleBackgroundSource.Height];
            this.titleBackgroundSource.GetData<Color>(source);
            Color[] destination = new Color[this.titleBackground.Width * this.titleBackground.Height];
            float scaleX = (float) this.titleBackgroundSource.Width / (float) this.titleBackground.Width;
            float scaleY = (float) this.titleBackgroundSource.Height / (float) this.titleBackground.Height;
            Action<int> resamplePixel = delegate (int index) {
                int x = index % this.titleBackground.Width;
                int y = index / this.titleBackground.Width;
                int sourceX = (int) Math.Floor((double) (scaleX * x));
                int sourceY = (int) Math.Floor((double) (scaleY * y));
                destination[(y * this.titleBackground.Width) + x] = source[(sourceY * this.titleBackgroundSource.Width) + sourceX];
            };
            Parallel.For(0, destination.Length, resamplePixel);
            this.titleBackground.SetData<Color>(destination);
        }

        /// <summary>
        /// Fits both titles with one shared scale and one background size, so the two boxes match.
        /// For example, sizes 500 by 60 and 300 by 60 give width 430 and height 60. The left scale
        /// is 430/500 = 0.86 and the right is 1, so titleScale is 0.86, and the background is 430 +
        /// 30 by 51.6 + 20, truncated to 460 by 71.
        /// </summary>
        private void LayoutVersusTitle()
        {
            Vector2 vector = this.titleRenderer.Measure(this.leftTitle);
            Vector2 vector2 = this.titleRenderer.Measure(this.rightTitle);
            // Each size is clipped to its 430 by 86 area before the larger is taken, so width
            // never exceeds 430 and height never exceeds 86.
            int width = (int) Math.Max(Math.Min(vector.X, (float) this.leftTitleArea.Width), Math.Min(vector2.X, (float) this.rightTitleArea.Width));
            int height = (int) Math.Max(Math.Min(vector.Y, (float) this.leftTitleArea.Height), Math.Min(vector2.Y, (float) this.rightTitleArea.Height));
            float num3 = Math.Min(1f, width / vector.X);
            float num = Math.Min(1f, height / vector.Y);
            float num4 = Math.Min(num3, num);
            float num5 = Math.Min(1f, width / vector2.X);
            num = Math.Min(1f, height / vector2.Y);
            float num6 = Math.Min(num5, num);
            // The smaller of the two fits wins, so both titles are drawn with the same size
            // factor.
            this.titleScale = Math.Min(num4, num6);
            vector *= this.titleScale;
            vector2 *= this.titleScale;
            int backgroundWidth = (int) (Math.Max(vector.X, vector2.X) + (this.titlePadding.X * 2f));
            int backgroundHeight = (int) (Math.Max(vector.Y, vector2.Y) + (this.titlePadding.Y * 2f));
            this.leftTitleBackgroundPosition.X = this.leftTitleArea.X;
            this.leftTitleBackgroundPosition.Y = this.leftTitleArea.Y;
            // The right box is right-aligned to the end of its area: a 460-pixel background starts
            // at 685 + 430 − 460 = 655.
            this.rightTitleBackgroundPosition.X = (this.rightTitleArea.X + this.rightTitleArea.Width) - backgroundWidth;
            this.rightTitleBackgroundPosition.Y = this.rightTitleArea.Y;
            // Each title is centred in its box; in the example the left title starts at 165 + (460
            // − 430) / 2 = 180.
            this.leftTitlePosition.X = this.leftTitleBackgroundPosition.X + ((backgroundWidth - vector.X) / 2f);
            this.leftTitlePosition.Y = this.leftTitleBackgroundPosition.Y + ((backgroundHeight - vector.Y) / 2f);
            this.rightTitlePosition.X = this.rightTitleBackgroundPosition.X + ((backgroundWidth - vector2.X) / 2f);
            this.rightTitlePosition.Y = this.rightTitleBackgroundPosition.Y + ((backgroundHeight - vector2.Y) / 2f);
            this.titleBackground = this.CreateTexture(backgroundWidth, backgroundHeight);
        }

        /// <summary>
        /// Scales a single title into the 950 by 86 area. A 1900 by 60 measurement clips to 950 by
        /// 60, the scale is min(950/1900, 60/60) = 0.5 and the scaled size is 950 by 30. The text
        /// is centred vertically at 6 + (60 − 30) / 2 = 21, and the background starts one padding
        /// step above and left of the area at 980 by 50.
        /// </summary>
        private void LayoutSingleTitle()
        {
            Vector2 vector = this.titleRenderer.Measure(this.singleTitle);
            int width = (int) Math.Min(vector.X, (float) this.singleTitleArea.Width);
            int height = (int) Math.Min(vector.Y, (float) this.singleTitleArea.Height);
            float num3 = Math.Min(1f, width / vector.X);
            float num = Math.Min(1f, height / vector.Y);
            this.titleScale = Math.Min(num3, num);
            vector *= this.titleScale;
            this.singleTitlePosition.X = this.singleTitleArea.X + ((width - vector.X) / 2f);
            this.singleTitlePosition.Y = this.singleTitleArea.Y + ((height - vector.Y) / 2f);
            this.singleTitleBackgroundPosition.X = this.singleTitleArea.X - this.titlePadding.X;
            this.singleTitleBackgroundPosition.Y = this.singleTitleArea.Y - this.titlePadding.Y;
            this.titleBackground = this.CreateTexture((int) (vector.X + (this.titlePadding.X * 2f)), (int) (vector.Y + (this.titlePadding.Y * 2f)));
        }

        /// <summary>
        /// Texture2D needs positive dimensions, so a zero-size measurement, such as an empty title,
        /// still yields a 1 by 1 texture.
        /// </summary>
        private Texture2D CreateTexture(int width, int height)
        {
            int num = Math.Max(width, 1);
            int num2 = Math.Max(height, 1);
            return new Texture2D(this.graphicsService.GraphicsDevice, num, num2);
        }

        /// <summary>
        /// Per-frame step. It starts a fall that a background preparation asked for, advances the
        /// phase machine through HandleTap and, once the item is low enough, resolves its landing
        /// with CheckLanding.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            if (!this.animationsStarted)
            {
                this.touchIndicatorAnimation.Open();
                this.backgroundAnimation.Open();
                this.animationsStarted = true;
            }
            // Exiting waits for the progress cursor to finish its last move before handing over to
            // the replay screen.
            if ((this.phase == GamePhase.Exiting) && !this.progressCursorTween.IsVisible())
            {
                Style = Speed2.Slow;
                ReplayScreen.Show(screenManager, this);
            }
            // The flag is cleared before the tween opens, so each prepared item starts its first
            // fall once. The fall takes half the model's time limit and stops with the item's top
            // at Y 110.
            if (this.startFall)
            {
                this.startFall = false;
                this.fallTween.Duration(this.Model.GetTimeLimit().TotalSeconds / 2.0);
                this.fallTween.EndY(CatchLineY);
                this.fallTween.Open();
            }
            screenManager.DeactivateMenus();
            this.PlayMusic();
            this.UpdateDrifters();
            this.HandleTap(input);
            // Landing is tested once 80 percent of the item's height has passed the catch line;
            // for a 300-pixel texture that happens when the top reaches Y −130. CheckLanding acts
            // only in Ready or Started, so later frames below the line have no effect.
            if ((this.fallPosition.Y() + (this.itemTextures[this.itemTextureIndex].Height * 0.8)) >= 110.0)
            {
                this.CheckLanding();
            }
            this.UpdateAmbientAnimation(gameTime);
        }

        /// <summary>
        /// Every 30 to 60 seconds, plays the ambient sound and runs the ambient animation once,
        /// entering unflipped at X 900 or mirrored at X 0 with equal odds. Elapsed time is added
        /// after the check, so the first appearance comes on the first frame past 30 seconds.
        /// </summary>
        private void UpdateAmbientAnimation(GameTime gameTime)
        {
            if (this.ambientElapsed.TotalSeconds > this.ambientInterval)
            {
                this.PlayAmbientSound();
                this.ambientAnimation.Open();
                this.ambientInterval = 30f + (((float) random.NextDouble()) * 30f);
                this.ambientElapsed = new TimeSpan(0L);
                if (random.NextDouble() < 0.5)
                {
                    this.ambientEffects = SpriteEffects.None;
                    this.ambientPosition.X = OffscreenCoordinate;
                }
                else
                {
                    this.ambientEffects = SpriteEffects.FlipHorizontally;
                    this.ambientPosition.X = 0f;
                }
            }
            this.ambientElapsed += gameTime.ElapsedGameTime;
        }

        /// <summary>
        /// Relaunches each drifter whose tween is no longer visible. The direction loop keeps the
        /// last non-Center entry, so once one drifter has a direction every later launch copies it
        /// and all three cross the same way. Left starts at −240 and moves to 1280; Right is the
        /// reverse.
        /// </summary>
        private void UpdateDrifters()
        {
            for (int num3 = 0; num3 < this.drifterTweens.Length; num3++)
            {
                if (!this.drifterTweens[num3].IsVisible())
                {
                    Alignment direction = Alignment.Center;
                    for (int num = 0; num < this.drifterDirections.Length; num++)
                    {
                        if (this.drifterDirections[num] != Alignment.Center)
                        {
                            direction = this.drifterDirections[num];
                        }
                    }
                    if (direction == Alignment.Center)
                    {
                        if (((int) (random.NextDouble() * 2.0)) == 0)
                        {
                            this.drifterDirections[num3] = Alignment.Left;
                        }
                        else
                        {
                            this.drifterDirections[num3] = Alignment.Right;
                        }
                    }
                    else
                    {
                        this.drifterDirections[num3] = direction;
                    }
                    float x = (this.drifterDirections[num3] == Alignment.Left) ? -240f : 1280f;
                    float num6 = (this.drifterDirections[num3] == Alignment.Left) ? 1280f : -240f;
                    // On the first pass the drifters keep their constructor start points instead
                    // of jumping to the edge, so the scene begins already populated.
                    if (!this.firstDrifterLaunch)
                    {
                        this.drifterPositions[num3].SetX(x);
                    }
                    this.drifterTweens[num3].DestinationX = num6;
                    if (!this.firstDrifterLaunch)
                    {
                        // Later crossings take 40 to 60 seconds.
                        this.drifterTweens[num3].Duration = random.NextDouble() * 20.0 + 40.0;
                    }
                    else if (this.drifterDirections[num3] == Alignment.Left)
                    {
                        this.drifterTweens[num3].Duration = (double) (10f * (num3 + 1));
                    }
                    else
                    {
                        this.drifterTweens[num3].Duration = (double) (10f * (3 - num3));
                    }
                    this.drifterTweens[num3].Open();
                    // A new lane between 0 and 239 is picked on every launch.
                    this.drifterPositions[num3].SetY((float) ((int) (random.NextDouble() * 240.0)));
                }
            }
            if (this.firstDrifterLaunch)
            {
                this.firstDrifterLaunch = false;
            }
        }

        /// <summary>
        /// Called every frame with that frame's input, which it only passes on to NextOrExit. Each
        /// branch waits until fallTween is no longer visible, so a phase changes only after the
        /// current movement ends, and nothing happens while the next item is being prepared.
        /// </summary>
        public void HandleTap(KeyboardInput keyboard)
        {
            if (!this.isPreparingItem)
            {
                // The first fall ended at the catch line without CheckLanding resolving it, so the
                // item keeps falling toward Y 900 and the phase becomes Started.
                if ((this.phase == GamePhase.Ready) && !this.fallTween.IsVisible())
                {
                    this.fallTween.Duration(this.Model.GetTimeLimit().TotalSeconds / 2.0);
                    this.fallTween.EndY(OffscreenCoordinate);
                    this.fallTween.Open();
                    this.phase = GamePhase.Started;
                }
                // A caught item has finished gliding to its slot. It is copied onto the pile its
                // Position names, its label is scaled down with it, and the matching character
                // plays its catch animation.
                if ((this.phase == GamePhase.Playing) && !this.fallTween.IsVisible())
                {
                    if (((Stopwatch<Placement>) this.Model).Model().Position == Layout.Wide)
                    {
                        // When the pile is full, the item is not added, but the rest of this
                        // branch still runs and the round moves on.
                        if (this.leftCount < this.leftPilePositions.Length)
                        {
                            this.leftPileTextures[this.leftCount] = this.itemTextures[this.itemTextureIndex];
                            this.leftPileLabels[this.leftCount] = this.currentItemText;
                            this.leftLabelPositions[this.leftCount] = this.leftPilePositions[this.leftCount] + (this.itemLabelOffset * PileScale);
                            this.leftLabelScales[this.leftCount] = this.itemLabelScale * PileScale;
                            this.leftCount++;
                            this.leftCatchAnimation.Open();
                            this.PlayLeftSound();
                        }
                    }
                    else if ((((Stopwatch<Placement>) this.Model).Model().Position == Layout.Stacked) && (this.rightCount < this.rightPilePositions.Length))
                    {
                        this.rightPileTextures[this.rightCount] = this.itemTextures[this.itemTextureIndex];
                        this.rightPileLabels[this.rightCount] = this.currentItemText;
                        this.rightLabelPositions[this.rightCount] = this.rightPilePositions[this.rightCount] + (this.itemLabelOffset * PileScale);
                        this.rightLabelScales[this.rightCount] = this.itemLabelScale * PileScale;
                        this.rightCount++;
                        this.rightCatchAnimation.Open();
                        this.PlayRightSound();
                    }
                    // A caught item passes true to SetRotation, and the miss branch below passes
                    // false. The cursor then eases to the marker at index Progress(), where index
                    // k is the k-th item's marker.
                    this.Model.SetRotation(true);
                    this.progressCursorTween.EndX(this.progressMarkerPositions[((CountedActivity<Placement>) this.Model).Progress()].X);
                    this.progressCursorTween.Open();
                    this.ResetAndAdvance(keyboard);
                }
                // Started means the item fell away without a landing result, and Finished means it
                // missed. Either way false goes to SetRotation, both characters react and the
                // round advances.
                if (((this.phase == GamePhase.Started) || (this.phase == GamePhase.Finished)) && !this.fallTween.IsVisible())
                {
                    this.Model.SetRotation(false);
                    this.rightReactionAnimation.Open();
                    this.leftReactionAnimation.Open();
                    this.ResetAndAdvance(keyboard);
                }
            }
        }

        /// <summary>
        /// Restores full size and no rotation for the next item, chooses the next item or exit, and
        /// releases the content slot after either choice.
        /// </summary>
        private void ResetAndAdvance(KeyboardInput keyboard)
        {
            this.scale.SetValue(1f);
            this.rotation.SetValue(0f);
            this.NextOrExit(keyboard);
            this.contentSlot.Release();
        }

        /// <summary>
        /// Resolves where a falling item goes once it reaches the catch line. The slot gets the
        /// item's Position, and while it is not loaded the fall simply continues. Once it is
        /// loaded, IsReady picks a 0.4-second glide and shrink to fallTarget (phase Playing).
        /// Otherwise the item takes a 0.8-second miss arc that shrinks it, turns it half over and
        /// ends off-screen (phase Finished).
        /// </summary>
        private void CheckLanding()
        {
            this.contentSlot.SetState(((Stopwatch<Placement>) this.Model).Model().Position);
            if (this.contentSlot.IsLoaded())
            {
                if ((this.phase == GamePhase.Ready) || (this.phase == GamePhase.Started))
                {
                    if (this.contentSlot.IsReady())
                    {
                        this.fallTween.Close();
                        this.fallTween.Duration(0.4);
                        this.fallTween.EndPosition(this.fallTarget);
                        this.fallTween.Open();
                        this.scaleTween.Duration(0.4);
                        this.scaleTween.Open();
                        this.phase = GamePhase.Playing;
                        return;
                    }
                    this.fallTween.Close();
                    this.fallTween.Duration(0.8);
                    // The miss arc mirrors the target horizontally: a target at X 75 sends the
                    // item toward X 1205, below the screen at Y 900.
                    this.fallTween.EndPosition(new Vector2(1280f - this.fallTarget.X, OffscreenCoordinate));
                    this.fallTween.Open();
                    this.scaleTween.Duration(0.8);
                    this.scaleTween.Open();
                    this.rotationTween.Open();
                    this.phase = GamePhase.Finished;
                    this.PlayMissSound();
                }
            }
        }

        /// <summary>
        /// Paints back to front: scenery, components, characters, piles, ambient sprite and falling
        /// item, then title and progress bar on top. Banners come last, and only while this screen
        /// is visible and focused.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            this.DrawBackground();
            base.DrawComponents(gameTime);
            this.DrawCharacters();
            this.DrawSortedPiles();
            this.DrawAmbientSprite();
            this.DrawFallingItem();
            this.DrawTitle();
            this.DrawProgressBar();
            if (base.IsVisibleAndFocused())
            {
                screenManager.TopBanner.RenderScreen(spriteBatch);
                screenManager.BottomBanner.RenderScreen(spriteBatch);
            }
        }

        private void DrawBackground()
        {
            spriteBatch.Draw(this.background, Vector2.Zero, null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
            for (int i = 0; i < this.drifterTweens.Length; i++)
            {
                spriteBatch.Draw(this.drifterTextures[i], this.drifterPositions[i].Position(), Color.White);
            }
            // The background animation frame is drawn at 6.4 times its size.
            spriteBatch.Draw(this.backgroundTexture.Texture(), this.backgroundPosition, new Rectangle?(this.backgroundFrame.Bounds()), Color.White, 0f, Vector2.Zero, 6.4f, SpriteEffects.None, 0f);
            spriteBatch.Draw(this.touchIndicatorTexture.Texture(), touchIndicatorDrawPosition, new Rectangle?(this.touchIndicatorFrame.Bounds()), Color.White);
            spriteBatch.Draw(this.ground, new Vector2(0f, 534f), Color.White);
            if (this.sideAnimation.IsVisible())
            {
                spriteBatch.Draw(this.sideTexture.Texture(), sideAnimationPosition, new Rectangle?(this.sideFrame.Bounds()), Color.White);
            }
            if (this.walkerAnimation.IsVisible())
            {
                // The walker faces along the drifters' shared direction, read from drifter 0.
                if (this.drifterDirections[0] == Alignment.Right)
                {
                    this.walkerEffects = SpriteEffects.FlipHorizontally;
                }
                else
                {
                    this.walkerEffects = SpriteEffects.None;
                }
                spriteBatch.Draw(this.walkerTexture.Texture(), walkerPosition, new Rectangle?(this.walkerFrame.Bounds()), Color.White, 0f, Vector2.Zero, 1f, this.walkerEffects, 0f);
            }
            spriteBatch.Draw(this.leftFrame, Vector2.Zero, Color.White);
            spriteBatch.Draw(this.rightFrame, new Vector2(930f, 0f), Color.White);
        }

        /// <summary>
        /// Each character shows its reaction animation while that is visible and otherwise the
        /// current frame of its catch animation, so one of the two is always drawn.
        /// </summary>
        private void DrawCharacters()
        {
            if (this.rightReactionAnimation.IsVisible())
            {
                spriteBatch.Draw(this.rightReactionAnimation.CurrentFrame, this.rightCharacterPosition, new Rectangle?(this.rightReactionAnimation.FrameRect), Color.White);
            }
            else
            {
                spriteBatch.Draw(this.rightCatchAnimation.CurrentFrame, this.rightCharacterPosition, new Rectangle?(this.rightCatchAnimation.FrameRect), Color.White);
            }
            if (this.leftReactionAnimation.IsVisible())
            {
                spriteBatch.Draw(this.leftReactionAnimation.CurrentFrame, this.leftCharacterPosition, new Rectangle?(this.leftReactionAnimation.FrameRect), Color.White);
            }
            else
            {
                spriteBatch.Draw(this.leftCatchAnimation.CurrentFrame, this.leftCharacterPosition, new Rectangle?(this.leftCatchAnimation.FrameRect), Color.White);
            }
        }

        /// <summary>
        /// Piled items and their labels are drawn at PileScale from their stored slots. The scenery
        /// pieces come afterwards, so they overlap the piles.
        /// </summary>
        private void DrawSortedPiles()
        {
            for (int i = 0; i < this.leftCount; i++)
            {
                spriteBatch.Draw(this.leftPileTextures[i], this.leftPilePositions[i], null, Color.White, 0f, Vector2.Zero, PileScale, SpriteEffects.None, 0f);
                this.itemRenderer.Draw(spriteBatch, this.leftPileLabels[i], this.leftLabelPositions[i], this.leftLabelScales[i]);
            }
            for (int j = 0; j < this.rightCount; j++)
            {
                spriteBatch.Draw(this.rightPileTextures[j], this.rightPilePositions[j], null, Color.White, 0f, Vector2.Zero, PileScale, SpriteEffects.None, 0f);
                this.itemRenderer.Draw(spriteBatch, this.rightPileLabels[j], this.rightLabelPositions[j], this.rightLabelScales[j]);
            }
            spriteBatch.Draw(this.sceneryTexture1, this.sceneryPosition1, Color.White);
            spriteBatch.Draw(this.sceneryTexture2, this.sceneryPosition2, Color.White);
            spriteBatch.Draw(this.sceneryTexture3, this.sceneryPosition3, Color.White);
            spriteBatch.Draw(this.sceneryTexture4, this.sceneryPosition4, Color.White);
        }

        /// <summary>
        /// Uses the same Owner test as InitializeTitle and Screen, so it draws the layout that was
        /// built; in the two-title case one background texture serves both boxes.
        /// </summary>
        private void DrawTitle()
        {
            if (!string.IsNullOrEmpty(this.Model.Owner))
            {
                spriteBatch.Draw(this.titleBackground, this.singleTitleBackgroundPosition, Color.White);
                this.titleRenderer.Draw(spriteBatch, this.singleTitle, this.singleTitlePosition, Color.White, this.titleScale);
            }
            else
            {
                spriteBatch.Draw(this.titleBackground, this.leftTitleBackgroundPosition, Color.White);
                spriteBatch.Draw(this.titleBackground, this.rightTitleBackgroundPosition, Color.White);
                this.titleRenderer.Draw(spriteBatch, this.leftTitle, this.leftTitlePosition, Color.White, this.titleScale);
                this.titleRenderer.Draw(spriteBatch, this.rightTitle, this.rightTitlePosition, Color.White, this.titleScale);
            }
        }

        private void DrawAmbientSprite()
        {
            if (this.ambientAnimation.IsVisible())
            {
                spriteBatch.Draw(this.ambientAnimation.CurrentFrame, this.ambientPosition, new Rectangle?(this.ambientAnimation.FrameRect), Color.White, 0f, Vector2.Zero, 1f, this.ambientEffects, 0f);
            }
        }

        /// <summary>
        /// Draws the stretched bar at Y 690 and one marker per item: done for indices below
        /// Progress(), pending for the rest. The cursor is drawn last at its eased position. Item i
        /// uses marker i + 1 because index 0 is the cursor's off-screen start.
        /// </summary>
        private void DrawProgressBar()
        {
            spriteBatch.Draw(this.progressBar, new Vector2(0f, 690f), null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
            for (int num3 = 0; num3 < this.Model.Count(); num3++)
            {
                if (num3 < ((CountedActivity<Placement>) this.Model).Progress())
                {
                    spriteBatch.Draw(this.progressMarkerDone, this.progressMarkerPositions[num3 + 1], null, Color.White, 0f, this.progressMarkerDoneOrigin, 1f, SpriteEffects.None, 0f);
                }
                else
                {
                    spriteBatch.Draw(this.progressMarkerPending, this.progressMarkerPositions[num3 + 1], null, Color.White, 0f, this.progressMarkerPendingOrigin, 1f, SpriteEffects.None, 0f);
                }
            }
            spriteBatch.Draw(this.progressCursor, this.progressCursorPosition.Position(), null, Color.White, 0f, this.progressCursorOrigin, 1f, SpriteEffects.None, 0f);
        }

        /// <summary>
        /// Hidden while the next item is prepared and once exiting begins. The item turns and
        /// scales around its top-left corner, so the label offset is scaled and turned by the same
        /// amounts before it is added. With offset (100, 150), scale 0.5 and rotation 0, the label
        /// sits at position + (50, 75).
        /// </summary>
        private void DrawFallingItem()
        {
            if (!(this.isPreparingItem || (this.phase == GamePhase.Exiting)))
            {
                Vector2 position = this.fallPosition.Position();
                spriteBatch.Draw(this.itemTextures[this.itemTextureIndex], position, null, Color.White, this.rotation.Value(), Vector2.Zero, this.scale.Value(), SpriteEffects.None, 0f);
                Matrix matrix = Matrix.CreateRotationZ(this.rotation.Value());
                Vector2 vector2 = this.itemLabelOffset * this.scale.Value();
                Vector2 vector = Vector2.Transform(vector2, matrix);
                position += vector;
                this.itemRenderer.Draw(spriteBatch, this.currentItemText, position, this.scale.Value() * this.itemLabelScale, this.rotation.Value(), Vector2.Zero);
            }
        }

        /// <summary>
        /// These two overrides start and stop the background music.
        /// </summary>
        protected override void Services()
        {
            this.PlayMusic();
        }

        protected override void Content()
        {
            this.StopMusic();
        }

        /// <summary>
        /// Update calls this every frame. Play is issued only when sound is enabled and the music
        /// clip's State equals ScreenMode.Borderless.
        /// </summary>
        private void PlayMusic()
        {
            if (Settings2.SoundEnabled() && (this.music.State == ScreenMode.Borderless))
            {
                this.music.Play(true, 0.5f, 0f);
            }
        }

        private void StopMusic()
        {
            this.music.StopAll();
        }

        /// <summary>
        /// Each effect plays once per call and only while sound is enabled.
        /// </summary>
        private void PlayMissSound()
        {
            if (Settings2.SoundEnabled())
            {
                this.missSound.Play(false, 1f, 0f);
            }
        }

        private void PlayRightSound()
        {
            if (Settings2.SoundEnabled())
            {
                this.rightSound.Play(false, 1f, 0f);
            }
        }

        private void PlayLeftSound()
        {
            if (Settings2.SoundEnabled())
            {
                this.leftSound.Play(false, 1f, 0f);
            }
        }

        private void PlayAmbientSound()
        {
            if (Settings2.SoundEnabled())
            {
                this.ambientSound.Play(false, 1f, 0f);
            }
        }

        /// <summary>
        /// Also lays out the progress markers, which need the item count. An Owner string selects
        /// the single title; otherwise Hint and Explanation become the left and right titles.
        /// </summary>
        private void InitializeTitle()
        {
            this.InitializeProgressMarkers();
            if (!string.IsNullOrEmpty(this.Model.Owner))
            {
                this.singleTitle = this.Model.Owner;
            }
            else
            {
                this.leftTitle = this.Model.Hint;
                this.rightTitle = this.Model.Explanation;
            }
        }

        /// <summary>
        /// Spreads Count() markers evenly across 1280 pixels with equal gaps at both ends. For 4
        /// items the step is 1280 / 5 = 256, giving markers at 256, 512, 768 and 1024. The cursor
        /// starts at index 0, which lies 66 pixels left of the screen.
        /// </summary>
        private void InitializeProgressMarkers()
        {
            float x = 0f;
            float step = (1280f - x) / (this.Model.Count() + 1);
            this.progressMarkerPositions = new Vector2[this.Model.Count() + 1];
            this.progressMarkerPositions[0] = new Vector2(x - 66f, 690f);
            for (int i = 0; i < this.Model.Count(); i++)
            {
                x += step;
                // Adding to the zero-filled new array entry has the same effect as assigning it.
                this.progressMarkerPositions[i + 1] += new Vector2(x, 690f);
            }
            this.progressCursorPosition.SetPosition(this.progressMarkerPositions[0]);
        }

        /// <summary>
        /// Exits when there is input and no current item, or when ReplayScreen.IsFinished reports
        /// the round over. Otherwise, if an item exists, it blocks HandleTap and hides the falling
        /// item while the next one is prepared on the task runner. With no item and no exit
        /// condition, nothing changes.
        /// </summary>
        private void NextOrExit(KeyboardInput keyboard)
        {
            if (((keyboard != null) && (((Stopwatch<Placement>) this.Model).Model() == null)) || ReplayScreen.IsFinished(keyboard, (IRotatableItem) this.Model))
            {
                this.phase = GamePhase.Exiting;
            }
            else if (((Stopwatch<Placement>) this.Model).Model() != null)
            {
                this.isPreparingItem = true;
                TaskRunner.Queue(new Action(this.PrepareNextItemInBackground));
            }
        }

        /// <summary>
        /// Sets up the model's next item: its text, a random start X between 410 and 710 above the
        /// screen, its pile target, a random texture and a label fitted into that texture's text
        /// area. It ends by setting startFall and phase Ready, which Update and HandleTap pick up.
        /// </summary>
        private void PrepareNextItem()
        {
            this.Model.Start();
            this.currentItemText = ((ContentItem) ((Stopwatch<Placement>) this.Model).Model()).Content();
            this.itemRenderer.Preload(this.currentItemText);
            this.fallPosition.SetX(410f + (((float) random.NextDouble()) * 300f));
            this.fallPosition.SetY((float) -this.itemTextures[this.itemTextureIndex].Height);
            if (((Stopwatch<Placement>) this.Model).Model().Position == Layout.Wide)
            {
                // If the pile is full, the target stays on its last slot, index 7.
                this.fallTarget = this.leftPilePositions[Math.Min(this.leftCount, this.leftPilePositions.Length - 1)];
            }
            else if (((Stopwatch<Placement>) this.Model).Model().Position == Layout.Stacked)
            {
                this.fallTarget = this.rightPilePositions[Math.Min(this.rightCount, this.rightPilePositions.Length - 1)];
            }
            // Yields 0, 1 or 2, one index per item texture.
            this.itemTextureIndex = (int) (random.NextDouble() * 3.0);
            this.itemLabelSize = this.itemRenderer.Measure(this.currentItemText);
            // The label fills its area in the tighter dimension and is centred in the other. A 100
            // by 50 label in area 0 (271 by 219) scales by min(2.71, 4.38) = 2.71 and becomes 271
            // by 135.5. It is placed at (12, 116 + (219 − 135.5) / 2) = (12, 157.75).
            float num = this.itemLabelAreas[this.itemTextureIndex].Width / this.itemLabelSize.X;
            float num2 = this.itemLabelAreas[this.itemTextureIndex].Height / this.itemLabelSize.Y;
            this.itemLabelScale = Math.Min(num, num2);
            this.itemLabelSize *= this.itemLabelScale;
            this.itemLabelOffset = new Vector2(this.itemLabelAreas[this.itemTextureIndex].X + ((this.itemLabelAreas[this.itemTextureIndex].Width - this.itemLabelSize.X) / 2f), this.itemLabelAreas[this.itemTextureIndex].Y + ((this.itemLabelAreas[this.itemTextureIndex].Height - this.itemLabelSize.Y) / 2f));
            this.startFall = true;
            this.phase = GamePhase.Ready;
        }

        /// <summary>
        /// Runs on the task runner: base loading, then board and scene textures, then the first
        /// item, after which the loading flag is cleared.
        /// </summary>
        private void LoadContentInBackground()
        {
            base.OnLoadContent();
            this.LoadBoardTextures();
            this.LoadSceneTextures();
            this.PrepareNextItem();
            this.SetIsLoaded(false);
        }

        /// <summary>
        /// Clears isPreparingItem only after PrepareNextItem finishes, so the new item is complete
        /// before HandleTap and DrawFallingItem use it.
        /// </summary>
        private void PrepareNextItemInBackground()
        {
            this.PrepareNextItem();
            this.isPreparingItem = false;
        }

        /// <summary>
        /// Idle holds until the first item is prepared. Each item starts in Ready and may move to
        /// Started when it keeps falling. It ends in Playing when caught or Finished when missed,
        /// or leaves Started unresolved if it falls away. Exiting ends the round.
        /// </summary>
        private enum GamePhase
        {
            Ready,
            Started,
            Idle,
            Playing,
            Finished,
            Exiting
        }
    }
}
