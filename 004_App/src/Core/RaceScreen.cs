/*
 * Runs a quiz round as a race: the question sits on a board near the bottom, and up to five
 * racers, each carrying one answer, ease in from below and then hop along short paths. Each frame,
 * two hand positions are read from Input. A hand that stays near a racing racer until its hold
 * animation finishes selects that racer; the correct answer wins the round, and running out of
 * wrong answers fails it. Content and the first question load in work queued on TaskRunner. Later
 * rounds start 1.5 seconds after a result: isTransitioning pauses the racers and keeps the
 * previous question on the board until FinishNextRound has loaded the next item.
 */
using App.Screens2;
using App.Strings;
using Audio;
using Core2;
using Exercises;
using Game;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NumberWords;
using Puzzles;
using System;
using System.Linq;
using System.Threading.Tasks;
using Operation = Audio.Operation;

namespace Core
{
    class RaceScreen : GameScreen2<QuizScreenBase>
    {
        /// <summary>
        /// Text of the current item, set in LoadQuestion and fitted into boardArea by
        /// LayoutQuestion.
        /// </summary>
        private string questionText;
        private Texture2D boardTopTexture;
        private Texture2D boardSourceTexture;
        /// <summary>
        /// Built at runtime by CreateBoardTexture at boardArea's size, so it is disposed in
        /// OnUnloadContent rather than left to the content manager.
        /// </summary>
        private Texture2D boardTexture;
        private Texture2D boardBottomTexture;
        private Vector2 questionPosition;
        /// <summary>
        /// Set by WinRound or FailRound; once finishTimer passes 1.5 seconds, UpdateRoundState
        /// starts the next round and clears it.
        /// </summary>
        private bool roundFinished;
        /// <summary>
        /// Counts up from zero after a round result and also while exiting; WinRound and FailRound
        /// reset it through zeroTime.
        /// </summary>
        private TimeSpan finishTimer;
        private readonly TextureTextRenderer questionRenderer;
        private readonly TextureTextRenderer answerRenderer;
        /// <summary>
        /// Fixed 948 by 86 region at (166, 576). The question text is scaled to fit it, and the
        /// board texture is resampled to exactly its size.
        /// </summary>
        private readonly Rectangle boardArea;
        /// <summary>
        /// Snapshot of the last question's text and layout, drawn by DrawBoard while
        /// isTransitioning so the board keeps showing text while the next item loads.
        /// </summary>
        private string previousQuestionText;
        private Vector2 previousQuestionPosition;
        private float previousQuestionScale;

        /// <summary>
        /// Raised by LoadQuestion and consumed once by UpdateRacers, which resets every racer of
        /// the new round to Idle.
        /// </summary>
        private bool roundStarting;

        /// <summary>
        /// When true, progress positions, progress textures, runner moves and progress drawing are
        /// all skipped.
        /// </summary>
        private bool progressHidden;
        private Texture2D progressBarSource;
        private Texture2D doneMarkerTexture;
        private Texture2D pendingMarkerTexture;
        private Texture2D progressBarTexture;
        private Texture2D runnerTexture;
        /// <summary>
        /// Slot 0 is the runner's start just left of x 0; slots 1 to Model.Count() hold the
        /// progress markers.
        /// </summary>
        private Vector2[] progressPositions;
        private Point2 runnerPosition = new Point2();
        /// <summary>
        /// Eases runnerPosition to the slot chosen in AdvanceRunner; CanExit waits for it to stop.
        /// </summary>
        private VectorEaseTween runnerTween;
        /// <summary>
        /// True from StartNextRound until FinishNextRound; while set, racer and hand updates stop
        /// and DrawRacers draws nothing.
        /// </summary>
        private bool isTransitioning;
        /// <summary>
        /// Size of every per-racer array; racerCount, taken from the current item's answer count,
        /// indexes into these.
        /// </summary>
        private const int MaxRacers = 5;

        /// <summary>
        /// More racer textures than racers are loaded; ShuffleRacerTextures mixes them each round
        /// and racers use the first racerCount entries.
        /// </summary>
        private const int RacerTextureCount = 7;
        /// <summary>
        /// Racers already removed this round. UpdateHandSelection fails the round when it reaches
        /// racerCount - 1 without a correct pick.
        /// </summary>
        private int resolvedCount;
        private int racerCount;
        private Texture2D[] racerTextures = new Texture2D[RacerTextureCount];
        private SpriteAnimation[] racerPopAnimations = new SpriteAnimation[RacerTextureCount];
        /// <summary>
        /// Tilt of each racer in radians, applied to both the racer sprite and its answer text.
        /// </summary>
        private NumberWords.Scalar[] racerRotations = CreateArray(MaxRacers, () => new NumberWords.Scalar());
        private Point2[] racerPositions = CreateArray(MaxRacers, () => new Point2());
        /// <summary>
        /// Target y per row from the outside in, used by LayoutRacerTargets to mirror heights, so
        /// five racers land at y 320, 280, 255, 280, 320.
        /// </summary>
        private float[] racerRowHeights = { 320, 280, 255 };
        private Vector2[] racerStartPositions = new Vector2[MaxRacers];
        private Vector2[] racerTargetPositions = new Vector2[MaxRacers];
        private RacerState[] racerStates = CreateArray(MaxRacers, () => RacerState.Idle);

        /// <summary>
        /// Four-point hop paths that start at (0, 0) and end at (20, 6). UpdateRacers adds them to
        /// a racer's position, reversing and shifting them for Easy so the hop ends 20 px left and
        /// 6 px up instead.
        /// </summary>
        private readonly Vector2[][] hopPaths =
        {
            new[] { new Vector2(0, 0), new Vector2(7, -5), new Vector2(14, 10), new Vector2(20, 6) },
            new[] { new Vector2(0, 0), new Vector2(7, 25), new Vector2(11, 20), new Vector2(20, 6) }
        };

        /// <summary>
        /// Difficulty is used here only as a side marker: Easy offsets a racer's target by (-10,
        /// -3) and reverses its hop, Hard offsets by (+10, +3).
        /// </summary>
        private Difficulty[] racerSides = new Difficulty[MaxRacers];
        /// <summary>
        /// The path tween moves a racer during Racing, and the move tween moves it during Launching
        /// and Ending; both write the same racerPositions entry.
        /// </summary>
        private PathTween[] racerPathTweens = new PathTween[MaxRacers];
        private ScalarEaseTween[] racerRotationTweens = new ScalarEaseTween[MaxRacers];
        private VectorEaseTween[] racerMoveTweens = new VectorEaseTween[MaxRacers];

        /// <summary>
        /// Per-racer four-point buffers, allocated in OnInitialize and refilled each time a racer
        /// starts hopping.
        /// </summary>
        private Vector2[][] racerPaths = new Vector2[MaxRacers][];
        private readonly TimeSpan zeroTime = TimeSpan.Zero;
        private readonly Vector2 popOrigin = new Vector2(121.5f, 157);
        private Random random = new Random();
        /// <summary>
        /// Three clouds drifting across the sky; cloudX is animated by cloudTweens, and cloudY is
        /// re-rolled on each launch.
        /// </summary>
        private Texture2D[] cloudTextures = new Texture2D[3];
        private NumberWords.Scalar[] cloudX = CreateArray(3, () => new NumberWords.Scalar());
        private NumberWords.Scalar[] cloudY = CreateArray(3, () => new NumberWords.Scalar());
        private ScalarTween[] cloudTweens = new ScalarTween[3];
        /// <summary>
        /// Center marks a cloud that is already moving. A direction stays Left or Right only during
        /// the frame the cloud launches, because UpdateClouds then sets it back to Center.
        /// </summary>
        private Alignment[] cloudDirections = new Alignment[3];
        private Texture2D foregroundTexture;
        private Texture2D groundTexture;

        /// <summary>
        /// Whether the racer sprite and its answer are drawn; the Restarting, Restarted and Done
        /// states hide it so the pop animation shows alone.
        /// </summary>
        private bool[] racerVisible = CreateArray(MaxRacers, () => false);
        private readonly Vector2 hintPosition = new Vector2(39, 196);
        private SpriteAnimation hintAnimation;

        private Vector2 crowdPosition = Vector2.Zero;
        private TextureHolder crowdTexture = new TextureHolder();
        private RectangleBox crowdFrame = new RectangleBox();
        private IGameMenu crowdAnimation;
        private readonly Vector2 handOrigin = new Vector2(105, 105);
        /// <summary>
        /// Start values only; UpdateHands overwrites both positions each frame from Input.
        /// </summary>
        private Vector2[] handPositions = { new Vector2(640, 360), new Vector2(640, 360) };
        private SpriteAnimation[] handAnimations = new SpriteAnimation[2];
        /// <summary>
        /// Last frame's hold-animation visibility per hand. A change from true to false is how
        /// UpdateHandSelection notices that a hold finished.
        /// </summary>
        private bool[] handWasHolding = new bool[2];
        private float[] handAlphas = { 1f, 1f };
        /// <summary>
        /// Racer index each hand is holding on, or -1 when none.
        /// </summary>
        private int[] handTargets = { -1, -1 };
        private bool[] handOverRacer = new bool[2];
        private IPositioned[] hands = new IPositioned[2];
        private readonly Vector2 groundPosition = new Vector2(0, 425);
        /// <summary>
        /// Per-racer text scale and origin computed by LayoutAnswers so each answer fits within 160
        /// by 176 and rotates about its center.
        /// </summary>
        private float[] answerScales = new float[MaxRacers];
        private Vector2[] answerOffsets = new Vector2[MaxRacers];
        private readonly Vector2 racerOrigin = new Vector2(95, 119);
        private Vector2[] answerOrigins = new Vector2[MaxRacers];
        /// <summary>
        /// Board edge positions; CreateBoardTexture recomputes all three from boardArea and the top
        /// texture's height.
        /// </summary>
        private Vector2 boardTopPosition = new Vector2(166, 577);
        private Vector2 boardPosition = new Vector2(166, 0);
        private Vector2 boardBottomPosition = new Vector2(166, 0);
        private Vector2 progressBarPosition = new Vector2(0, 690);
        private Vector2 runnerOrigin;
        private Vector2 doneMarkerOrigin;
        private Vector2 pendingMarkerOrigin;
        /// <summary>
        /// True only for the first UpdateClouds pass, which keeps the preset x positions and uses
        /// shorter, staggered durations.
        /// </summary>
        private bool firstCloudLaunch = true;
        /// <summary>
        /// A new random interval of 3.5 to 9.5 seconds is drawn after each ambient sound.
        /// </summary>
        private TimeSpan ambientSoundInterval;
        private TimeSpan ambientSoundTimer;
        private SoundClip musicSound;
        private SoundClip[] popSounds;
        private SoundClip mascotSound;
        private SoundClip failSound;
        private SoundClip successSound;
        private SoundClip ambientSound;
        private SoundClip roundStartSound;
        private SoundClip hintTickSound;

        /// <summary>
        /// Combo sounds picked by PlayComboSound for counts 2 to 5.
        /// </summary>
        private SoundClip comboSound2;

        private SoundClip comboSound3;

        private SoundClip comboSound4;

        private SoundClip comboSound5;
        private readonly Vector2 flagPosition = new Vector2(362, 552);
        private readonly RectangleBox flagFrame = new RectangleBox();
        private readonly TextureHolder flagTexture = new TextureHolder();
        private IGameMenu flagAnimation;
        /// <summary>
        /// Corner spots where the mascot, success and fail animations appear; the right-hand one is
        /// drawn flipped horizontally.
        /// </summary>
        private readonly Vector2 leftCornerPosition = new Vector2(0, 420);
        private readonly Vector2 rightCornerPosition = new Vector2(1080, 420);
        private SpriteEffects mascotEffects;
        private Vector2 mascotPosition;
        private SpriteAnimation mascotAnimation;

        private SpriteAnimation failAnimation;
        private Vector2 failPosition;
        private SpriteEffects failEffects;
        private SpriteAnimation successAnimation;
        private SpriteEffects successEffects;
        private Vector2 successPosition;
        private readonly Vector2 characterPosition = new Vector2(1206, 397);
        private SpriteAnimation blinkAnimation;
        private SpriteAnimation sadAnimation;
        private SpriteAnimation happyAnimation;
        private Texture2D backgroundTexture;
        private IGraphicsDeviceService graphicsService;
        private float questionScale = 1f;

        /// <summary>
        /// LoadQuestion runs in work queued on TaskRunner, so it only raises this flag, and the
        /// next Update plays the round-start sound.
        /// </summary>
        private bool roundStartSoundPending;

        /// <summary>
        /// Hint and blink timers count up each frame and reset only after three plays, giving
        /// bursts of three with a three-second gap.
        /// </summary>
        private TimeSpan hintTimer;

        private TimeSpan blinkTimer;

        /// <summary>
        /// Reset whenever a hand hold or a win or fail animation is visible, so the mascot only
        /// appears after ten seconds without any of them.
        /// </summary>
        private TimeSpan mascotTimer;

        private int blinkCount;

        private int hintCount;

        /// <summary>
        /// Set when ReplayScreen.IsFinished reports completion or when the model has no next item;
        /// it hides the board and leads to ReplayScreen.Show once CanExit passes.
        /// </summary>
        private bool isExiting;

        /// <summary>
        /// Flow per racer: Idle launches into Launching, then Racing. A selected racer goes
        /// Restarting, Restarted, Done. On a fail the others go Ending, Ended, Done; on a win the
        /// others go Restarting.
        /// </summary>
        private enum RacerState
        {
            Idle,
            Launching,
            Racing,
            Ending,
            Ended,
            Restarting,
            Restarted,
            Done
        }

        /// <summary>
        /// Registers both text renderers as child screens and builds every animation before any
        /// content is loaded.
        /// </summary>
        public RaceScreen(IGameDescriptor descriptor)
            : base(StringTable.Text081(), descriptor)
        {
            questionRenderer = new TextureTextRenderer(Operation.Add);
            answerRenderer = new TextureTextRenderer(Operation.Divide);
            // Replaces the field-initialized scalars. It runs before CreateAnimations, which
            // passes each racerRotations entry to a rotation tween.
            for (int i = 0; i < racerRotations.Length; i++)
            {
                racerRotations[i] = new NumberWords.Scalar();
            }
            this.CreateAnimations();
            this.AddScreen(answerRenderer);
            this.AddScreen(questionRenderer);
            boardArea = new Rectangle(166, 576, 948, 86);
        }

        public override string ToString()
        {
            return StringTable.Text082();
        }

        /// <summary>
        /// Calls the factory once per slot, so reference-type factories give every slot its own
        /// instance rather than one shared object.
        /// </summary>
        private static T[] CreateArray<T>(int count, Func<T> factory)
        {
            T[] result = new T[count];
            for (int i = 0; i < count; i++)
            {
                result[i] = factory();
            }
            return result;
        }

        /// <summary>
        /// Each tween and animation is added to componentGroup, and the returned instance is kept
        /// so the screen can open, close or query it later.
        /// </summary>
        private void CreateAnimations()
        {
            runnerTween = componentGroup.Add(new VectorEaseTween(runnerPosition, 1, true, false));
            hintAnimation = componentGroup.Add(new SpriteAnimation(1, new SheetCell(0, 0), new[] { new ImageSource2(StringTable.Text083(), 25, 25) }));
            mascotAnimation = componentGroup.Add(new SpriteAnimation(1.8, new[] { new ImageSource2(StringTable.Text084(), 43, 8) }));

            cloudX[0] = new NumberWords.Scalar(1000);
            cloudX[1] = new NumberWords.Scalar(680);
            cloudX[2] = new NumberWords.Scalar(280);

            cloudY[0] = new NumberWords.Scalar(180);
            cloudY[1] = new NumberWords.Scalar(100);
            cloudY[2] = new NumberWords.Scalar(320);

            // All three start as Center, so the first UpdateClouds pass launches every cloud.
            cloudDirections[0] = Alignment.Center;
            cloudDirections[1] = Alignment.Center;
            cloudDirections[2] = Alignment.Center;

            for (int i = 0; i < cloudTweens.Length; i++)
            {
                cloudTweens[i] = componentGroup.Add(new ScalarTween(cloudX[i]));
            }

            for (int i = 0; i < racerPathTweens.Length; i++)
            {
                racerPathTweens[i] = componentGroup.Add(new PathTween(racerPositions[i]));
            }
            // The flag and crowd animations write their current frame into flagFrame/flagTexture
            // and crowdFrame/crowdTexture, which the draw methods read.
            flagAnimation = componentGroup.Add(new HoldAnimation(new SpriteAnimation(flagFrame, flagTexture, 20, new[] { new ImageSource2(StringTable.Text085(), 250, 17) })));
            failAnimation = componentGroup.Add(new SpriteAnimation(1.8, new[] { new ImageSource2(StringTable.Text086(), 60, 10), new ImageSource2(StringTable.Text087(), 15, 10) }));
            successAnimation = componentGroup.Add(new SpriteAnimation(1.8, new[] { new ImageSource2(StringTable.Text088(), 60, 10), new ImageSource2(StringTable.Text089(), 15, 10) }));
            crowdAnimation = componentGroup.Add(new HoldAnimation(new SpriteAnimation(crowdFrame, crowdTexture, 18, new[] { new ImageSource2(StringTable.Text090(), 180, 10), new ImageSource2(StringTable.Text091(), 70, 10) })));
            blinkAnimation = componentGroup.Add(new SpriteAnimation(0.4, new[] { new ImageSource2(StringTable.Text092(), 9, 9) }));
            sadAnimation = componentGroup.Add(new SpriteAnimation(1, new[] { new ImageSource2(StringTable.Text093(), 15, 15) }));
            happyAnimation = componentGroup.Add(new SpriteAnimation(1, new[] { new ImageSource2(StringTable.Text094(), 15, 15) }));
            handAnimations[0] = componentGroup.Add(new SpriteAnimation(1, new SheetCell(0, 0), new[] { new ImageSource2(StringTable.Text095(), 27, 8) }));
            handAnimations[1] = componentGroup.Add(new SpriteAnimation(1, new SheetCell(0, 0), new[] { new ImageSource2(StringTable.Text096(), 27, 8) }));

            for (int i = 0; i < racerPopAnimations.Length; i++)
            {
                // Names get the suffixes 1 to 7, matching the racer texture names in
                // LoadRacerTextures, so texture i and pop animation i belong together.
                racerPopAnimations[i] = componentGroup.Add(new SpriteAnimation(0.5, new[] { new ImageSource2(StringTable.Text097() + (i + 1), 12, 4) }));
            }
            for (int i = 0; i < MaxRacers; i++)
            {
                racerRotationTweens[i] = componentGroup.Add(new ScalarEaseTween(racerRotations[i]));
                racerMoveTweens[i] = componentGroup.Add(new VectorEaseTween(racerPositions[i], true, true));
            }
        }

        /// <summary>
        /// Fills progressPositions and puts the runner at slot 0. Called from OnInitialize, before
        /// any content exists.
        /// </summary>
        private void InitializeProgressPositions()
        {
            if (progressHidden)
            {
                return;
            }

            float x = 0;
            // Positions are spaced evenly across the 1280 px width. For example, if Model.Count()
            // returns 4, step is 256 and the markers sit at x 256, 512, 768 and 1024.
            float step = (1280 - x) / (Model.Count() + 1);

            // One slot more than the marker count: slot 0 is the start at x -66, just off the left
            // edge.
            progressPositions = new Vector2[Model.Count() + 1];
            progressPositions[0] = new Vector2(x - 66, 690 - 0);

            for (int i = 0; i < Model.Count(); i++)
            {
                x += step;
                // Adds onto the zero default of a new array element, so this acts as a plain
                // assignment.
                progressPositions[i + 1] += new Vector2(x, 690 - 0);
            }

            runnerPosition.SetPosition(progressPositions[0]);
        }

        /// <summary>
        /// Sets up sounds, progress slots and hop buffers, then opens the crowd and flag animations
        /// once for the screen's lifetime.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();

            graphicsService = this.GetService<IGraphicsDeviceService>();

            this.LoadSounds();
            this.InitializeProgressPositions();
            for (int i = 0; i < racerPaths.Length; i++)
            {
                racerPaths[i] = new Vector2[4];
            }

            crowdAnimation.Open();
            flagAnimation.Open();
        }

        /// <summary>
        /// Marks the screen as loading and defers the real loading to LoadContentAsync; Draw
        /// returns early while ((TransitionScreen)this).Services() is true.
        /// </summary>
        protected override void OnLoadContent()
        {
            ((TransitionScreen)this).SetIsLoaded(true);
            TaskRunner.Queue(() => this.LoadContentAsync());
        }

        /// <summary>
        /// Only the two textures created at runtime are disposed here; the others come from
        /// content.Load.
        /// </summary>
        protected override void OnUnloadContent()
        {
            boardTexture = (Texture2D)CoreHelpers.DisposeAndClear(boardTexture);
            progressBarTexture = (Texture2D)CoreHelpers.DisposeAndClear(progressBarTexture);

            base.OnUnloadContent();
        }

        /// <summary>
        /// Music is opened with Assets.Open and every effect with Assets.OpenStreamed; the first
        /// ambient delay is drawn here.
        /// </summary>
        private void LoadSounds()
        {
            musicSound = Assets.Open(StringTable.Text098());
            popSounds = new[]
            {
                Assets.OpenStreamed(StringTable.Text099()),
                Assets.OpenStreamed(StringTable.Text100())
            };
            comboSound2 = Assets.OpenStreamed(StringTable.Text101());
            comboSound3 = Assets.OpenStreamed(StringTable.Text102());
            comboSound4 = Assets.OpenStreamed(StringTable.Text103());
            comboSound5 = Assets.OpenStreamed(StringTable.Text104());
            mascotSound = Assets.OpenStreamed(StringTable.Text105());
            failSound = Assets.OpenStreamed(StringTable.Text106());
            successSound = Assets.OpenStreamed(StringTable.Text107());
            ambientSound = Assets.OpenStreamed(StringTable.Text108());
            roundStartSound = Assets.OpenStreamed(StringTable.Text109());
            hintTickSound = Assets.OpenStreamed(StringTable.Text110());
            ambientSoundInterval = this.NextAmbientInterval();
        }

        /// <summary>
        /// random.Next excludes its upper bound, so the delay falls from 3500 to 9499 ms.
        /// </summary>
        private TimeSpan NextAmbientInterval() { return TimeSpan.FromMilliseconds(random.Next(3500, 9500)); }

        /// <summary>
        /// Board textures must be loaded before CreateBoardTexture, which reads boardSourceTexture
        /// and the top texture's height.
        /// </summary>
        private void LoadBoardTextures()
        {
            boardTopTexture = content.Load<Texture2D>(StringTable.Text111());
            boardSourceTexture = content.Load<Texture2D>(StringTable.Text112());
            boardBottomTexture = content.Load<Texture2D>(StringTable.Text113());

            if (!progressHidden)
            {
                progressBarSource = content.Load<Texture2D>(StringTable.Text114());
                doneMarkerTexture = content.Load<Texture2D>(StringTable.Text115());
                pendingMarkerTexture = content.Load<Texture2D>(StringTable.Text116());
                runnerTexture = content.Load<Texture2D>(StringTable.Text117());
                // Half-size origins center the runner and markers on their progressPositions
                // points.
                runnerOrigin.X = runnerTexture.Width / 2f; runnerOrigin.Y = runnerTexture.Height / 2f;
                doneMarkerOrigin.X = doneMarkerTexture.Width / 2f; doneMarkerOrigin.Y = doneMarkerTexture.Height / 2f;
                pendingMarkerOrigin.X = pendingMarkerTexture.Width / 2f; pendingMarkerOrigin.Y = pendingMarkerTexture.Height / 2f;
            }
        }

        private void LoadRacerTextures()
        {
            for (int i = 0; i < racerTextures.Length; i++)
            {
                racerTextures[i] = content.Load<Texture2D>(StringTable.Text118() + (i + 1));
            }
        }

        private void LoadSceneTextures()
        {
            cloudTextures[0] = content.Load<Texture2D>(StringTable.Text119());
            cloudTextures[1] = content.Load<Texture2D>(StringTable.Text120());
            cloudTextures[2] = content.Load<Texture2D>(StringTable.Text121());
            foregroundTexture = content.Load<Texture2D>(StringTable.Text122());
            groundTexture = content.Load<Texture2D>(StringTable.Text123());
            backgroundTexture = content.Load<Texture2D>(StringTable.Text124());
        }

        /// <summary>
        /// Round state is handled before the racers so a round that has just finished, or a
        /// transition that has just begun, takes effect this frame. StartMusic is called every
        /// frame but plays only when its checks pass.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            this.HandleKeyboard(input);
            this.StartMusic();

            this.UpdateRoundState(input);
            ambientSoundTimer += gameTime.ElapsedGameTime;

            if (ambientSoundTimer >= ambientSoundInterval)
            {
                this.PlayAmbientSound();
                ambientSoundTimer = TimeSpan.Zero;
                ambientSoundInterval = this.NextAmbientInterval();
            }

            if (roundStartSoundPending)
            {
                this.PlayRoundStartSound();
                roundStartSoundPending = false;
            }

            this.UpdateClouds();

            // During a transition the racers, hands and selection are frozen, so no pick can land
            // on an item that is being replaced.
            if (!isTransitioning)
            {
                // Order matters: UpdateHandSelection reads handWasHolding from the last frame
                // before UpdateHandHover may reset it.
                this.UpdateRacerRotations(gameTime);
                this.UpdateRacers(gameTime);
                this.UpdateHands();
                for (int i = 0; i < handAnimations.Length; i++)
                {
                    this.UpdateHandSelection(i);
                }
                this.UpdateHandHover();
            }
            // Hint, blink and mascot keep running during transitions.
            this.UpdateHint(gameTime);
            this.UpdateBlink(gameTime);
            this.UpdateMascot(gameTime);
        }

        private void HandleKeyboard(KeyboardInput keyboard)
        {
        }

        /// <summary>
        /// Handles exiting and the delay between rounds. It does nothing during a transition, so a
        /// result cannot trigger a second StartNextRound while one is pending.
        /// </summary>
        private void UpdateRoundState(KeyboardInput keyboard)
        {
            if (isTransitioning)
            {
                return;
            }
            if (keyboard != null)
            {
                // Passes Model, cast to IRotatableItem, to ReplayScreen.IsFinished; a true result
                // switches the screen into exiting.
                if (ReplayScreen.IsFinished(keyboard, (IRotatableItem)Model))
                {
                    isExiting = true;
                }
            }

            if (isExiting)
            {
                // ReplayScreen is shown only once CanExit finds no racer or runner still moving.
                if (CanExit())
                {
                    Style = Speed2.Slow;
                    ReplayScreen.Show(screenManager, (TransitionScreen)this);
                }
            }

            if (isExiting)
            {
                finishTimer += keyboard.GetGameTime().ElapsedGameTime;
                return;
            }
            else
            {
                // The result animations play for 1.5 seconds first; at 60 frames per second that
                // is about 90 updates after WinRound or FailRound.
                if (roundFinished && finishTimer.TotalSeconds > 1.5)
                {
                    this.StopRacerTweens();
                    roundFinished = false;
                    this.StartNextRound(keyboard);
                }
                else if (roundFinished)
                {
                    finishTimer += keyboard.GetGameTime().ElapsedGameTime;
                }
            }
        }

        /// <summary>
        /// Keeps idle racers rocking: when a racer's rotation tween is not running, a new target is
        /// chosen opposite to the current tilt. A tilt of -0.087 rad targets +5° (0.087 rad), a
        /// positive tilt targets -5°, and exactly zero picks ±π/36 (also 5°) by random sign.
        /// </summary>
        private void UpdateRacerRotations(GameTime gameTime)
        {
            for (int i = 0; i < racerCount; i++)
            {
                if (!racerRotationTweens[i].IsVisible())
                {
                    float angle = 0;
                    if (racerRotations[i].Value() < 0)
                    {
                        angle = 5 * (float)Math.PI / 180;
                    }
                    else if (racerRotations[i].Value() == 0)
                    {
                        angle = RandomUtil.NextSign() * (float)Math.PI / 36;
                    }
                    else
                    {
                        angle = -5 * (float)Math.PI / 180;
                    }
                    // Each swing lasts a random 2 to 5 seconds.
                    racerRotationTweens[i].Duration(random.NextDouble() * 3 + 2);
                    racerRotationTweens[i].Retarget(angle, true);
                    racerRotationTweens[i].Open();
                }
            }
        }

        /// <summary>
        /// Advances each racer's state machine once per frame. Waiting states poll their tween or
        /// animation and move on when it is no longer visible.
        /// </summary>
        private void UpdateRacers(GameTime gameTime)
        {
            // Consumed here rather than in LoadQuestion, so every racer re-enters Idle on the
            // first frame after the new layout is in place.
            if (roundStarting)
            {
                roundStarting = false;
                resolvedCount = 0;
                for (int i = 0; i < racerCount; i++)
                {
                    racerStates[i] = RacerState.Idle;
                }
            }
            for (int i = 0; i < racerCount; i++)
            {
                switch (racerStates[i])
                {
                    // Launching: a two-second ease from the start position to the target, shifted
                    // (+10, +3) or (-10, -3) by a random side.
                    case RacerState.Idle:
                        racerVisible[i] = true;
                        racerStates[i] = RacerState.Launching;
                        racerMoveTweens[i].Duration(2);
                        if (random.NextDouble() >= 0.5)
                        {
                            racerSides[i] = Difficulty.Hard;
                            racerMoveTweens[i].MoveTo(racerTargetPositions[i] + new Vector2(10, 3));
                        }
                        else
                        {
                            racerSides[i] = Difficulty.Easy;
                            racerMoveTweens[i].MoveTo(racerTargetPositions[i] + new Vector2(-10, -3));
                        }
                        racerMoveTweens[i].Open();
                        break;
                    case RacerState.Launching:
                        racerVisible[i] = true;
                        if (racerMoveTweens[i].IsVisible())
                        {
                            break;
                        }
                        // The side for the hop comes from RandomUtil.Alternate given the current
                        // side, and the path is one of the two hop shapes.
                        racerStates[i] = RacerState.Racing;
                        racerSides[i] = RandomUtil.Alternate(racerSides[i], Difficulty.Easy, Difficulty.Hard);
                        Vector2[] path = RandomUtil.RandomItem(hopPaths);
                        if (racerSides[i] == Difficulty.Easy)
                        {
                            // Reversed path shifted to start at the racer. With the racer at (500,
                            // 300), the points end at (480, 294), because path[3] is (20, 6).
                            for (int j = 0; j < 4; j++)
                            {
                                racerPaths[i][j] = path[3 - j] + racerPositions[i].Position() - path[3];
                            }
                        }
                        else
                        {
                            for (int j = 0; j < 4; j++)
                            {
                                // Forward path starting at the racer, since path[0] is (0, 0).
                                // With the racer at (500, 300), it ends at (520, 306).
                                racerPaths[i][j] = path[j] + racerPositions[i].Position();
                            }
                        }
                        // One hop lasts a random 10 to 15 seconds; Racing only keeps the racer
                        // visible while the path tween runs.
                        racerPathTweens[i].Play(random.NextDouble() * 5 + 10, racerPaths[i]);
                        break;
                    case RacerState.Racing:
                        racerVisible[i] = true;
                        break;
                    // Ending, set by FailRound: the hop and move tweens stop, and the racer eases
                    // in one second to (640, -240), above the top of the screen.
                    case RacerState.Ending:
                        racerVisible[i] = true;
                        racerPathTweens[i].Close();
                        racerMoveTweens[i].Close();
                        racerMoveTweens[i].Duration(1);
                        racerMoveTweens[i].EndPosition(new Vector2(640, -240));
                        racerMoveTweens[i].Open();
                        racerStates[i] = RacerState.Ended;
                        break;
                    case RacerState.Ended:
                        racerVisible[i] = true;
                        if (racerMoveTweens[i].IsVisible())
                        {
                            break;
                        }
                        racerStates[i] = RacerState.Done;
                        break;
                    // Restarting: the sprite hides at once and the pop animation plays in its
                    // place with a random pop sound.
                    case RacerState.Restarting:
                        racerVisible[i] = false;
                        racerStates[i] = RacerState.Restarted;
                        racerPopAnimations[i].Open();
                        this.PlayPopSound();
                        break;
                    case RacerState.Restarted:
                        racerVisible[i] = false;
                        if (racerPopAnimations[i].IsVisible())
                        {
                            break;
                        }
                        racerStates[i] = RacerState.Done;
                        break;
                    case RacerState.Done:
                        racerVisible[i] = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Starts the next trip for every cloud whose tween has finished. A cloud launched in the
        /// same pass as another reuses that cloud's direction, so the three clouds launched
        /// together on the first pass all drift the same way.
        /// </summary>
        private void UpdateClouds()
        {
            for (int i = 0; i < cloudTweens.Length; i++)
            {
                if (!cloudTweens[i].IsVisible())
                {
                    Alignment current = Alignment.Center;
                    for (int j = 0; j < cloudDirections.Length; j++)
                    {
                        if (cloudDirections[j] != Alignment.Center)
                        {
                            current = cloudDirections[j];
                        }
                    }
                    if (current == Alignment.Center)
                    {
                        if ((int)(random.NextDouble() * 2) == 0)
                        {
                            cloudDirections[i] = Alignment.Left;
                        }
                        else
                        {
                            cloudDirections[i] = Alignment.Right;
                        }
                    }
                    else
                    {
                        cloudDirections[i] = current;
                    }

                    // Left-launched clouds cross from -240 to 1280, right-launched ones the other
                    // way.
                    float start, end;
                    if (cloudDirections[i] == Alignment.Left)
                    {
                        start = -240;
                        end = 1280;
                    }
                    else
                    {
                        start = 1280;
                        end = -240;
                    }
                    // The first pass keeps the preset x values (1000, 680, 280) so the sky starts
                    // populated; later trips restart from the off-screen edge.
                    if (!firstCloudLaunch)
                    {
                        cloudX[i].SetValue(start);
                    }
                    double duration;
                    if (!firstCloudLaunch)
                    {
                        duration = random.NextDouble() * 20 + 40;
                    }
                    else
                    {
                        // First-pass durations are staggered by index. Drifting left-launched,
                        // cloud 0 at x 1000 reaches 1280 in 10 s and cloud 2 at x 280 takes 30 s;
                        // right-launched, the order flips to 30, 20, 10 s.
                        if (cloudDirections[i] == Alignment.Left)
                        {
                            duration = 10 * (i + 1);
                        }
                        else
                        {
                            duration = 10 * (3 - i);
                        }
                    }
                    ((TimedAnimation<float>)cloudTweens[i]).Duration = duration;
                    cloudTweens[i].SetEndValue(end);
                    cloudTweens[i].Open();
                    // Each trip gets a new whole-number height from 0 to 239.
                    cloudY[i].SetValue((float)(int)(random.NextDouble() * 240));
                }
                else
                {
                    cloudDirections[i] = Alignment.Center;
                }
            }
            if (firstCloudLaunch)
            {
                firstCloudLaunch = false;
            }
        }

        /// <summary>
        /// A pick happens on the frame this hand's hold animation goes from visible to not visible
        /// while its target is still Racing. Racer i shows Content()[i], so the same index decides
        /// correctness.
        /// </summary>
        private void UpdateHandSelection(int hand)
        {
            int racer = handTargets[hand];
            if (handWasHolding[hand] && !handAnimations[hand].IsVisible())
            {
                if (racerStates[racer] == RacerState.Racing)
                {
                    this.RemoveRacer(racer);
                    if (Model.Model().Content()[racer].IsCorrect())
                    {
                        this.WinRound();
                    }
                    else if (resolvedCount == racerCount - 1)
                    {
                        this.FailRound();
                    }
                    handTargets[hand] = -1;
                }
            }
            // Stored for the edge check on the next frame.
            handWasHolding[hand] = handAnimations[hand].IsVisible();
        }

        private void RemoveRacer(int racer)
        {
            racerStates[racer] = RacerState.Restarting;
            resolvedCount++;
        }

        /// <summary>
        /// Sends every still-racing racer, including the correct one, flying off the top. It plays
        /// the fail cues, calls Model.SetRotation(false), moves the runner, and starts the
        /// 1.5-second delay. AdvanceRunner is called here and not in WinRound.
        /// </summary>
        private void FailRound()
        {
            for (int i = 0; i < racerCount; i++)
            {
                if (racerStates[i] == RacerState.Racing)
                {
                    racerStates[i] = RacerState.Ending;
                }
            }
            this.ClearInput();
            this.PlayFailSound();
            Model.SetRotation(false);
            this.AdvanceRunner();

            // The fail character appears in a random corner, flipped when on the right.
            if (RandomUtil.NextBool())
            {
                failPosition = leftCornerPosition;
                failEffects = SpriteEffects.None;
            }
            else
            {
                failPosition = rightCornerPosition;
                failEffects = SpriteEffects.FlipHorizontally;
            }
            failAnimation.Open();

            sadAnimation.Open();

            roundFinished = true;
            finishTimer = zeroTime;
        }

        /// <summary>
        /// Pops every racer still racing. The racer just picked is already Restarting from
        /// RemoveRacer, so it is not counted.
        /// </summary>
        private void WinRound()
        {
            // Starts at -1, so the value passed to PlayComboSound is one less than the number of
            // racers popped here. With three others still racing the count is 2 and comboSound2
            // plays.
            int remaining = -1;
            for (int i = 0; i < racerCount; i++)
            {
                if (racerStates[i] == RacerState.Racing)
                {
                    racerStates[i] = RacerState.Restarting;
                    remaining++;
                }
            }
            this.ClearInput();

            this.PlayComboSound(remaining);
            // Setting resolvedCount to racerCount keeps the fail check in UpdateHandSelection from
            // firing later this round.
            resolvedCount = racerCount;

            if (RandomUtil.NextBool())
            {
                successPosition = leftCornerPosition;
                successEffects = SpriteEffects.None;
            }
            else
            {
                successPosition = rightCornerPosition;
                successEffects = SpriteEffects.FlipHorizontally;
            }
            successAnimation.Open();

            happyAnimation.Open();

            // Model.SetRotation receives true on a win and false on a fail.
            Model.SetRotation(true);

            roundFinished = true;
            finishTimer = zeroTime;

            this.PlaySuccessSound();
        }

        private void ClearInput()
        {
            Input.AddLabel(StringTable.Text026());
        }

        private void AdvanceRunner()
        {
            if (progressHidden)
            {
                return;
            }
            // The runner moves to the slot indexed by Model.Progress(), which must stay within 0 to
            // Model.Count().
            runnerTween.MoveTo(progressPositions[Model.Progress()]);
            runnerTween.Open();
        }

        /// <summary>
        /// Recomputes, per hand, whether it is near any racing racer. A hand over no racer, or over
        /// a racer that has left Racing, has its hold reset and its target cleared.
        /// </summary>
        private void UpdateHandHover()
        {
            for (int hand = 0; hand < handPositions.Length; hand++)
            {
                handOverRacer[hand] = false;
                for (int racer = 0; racer < racerCount; racer++)
                {
                    if (racerStates[racer] == RacerState.Racing)
                    {
                        if (this.CheckHandNearRacer(racer, hand))
                        {
                            handOverRacer[hand] = true;
                        }
                    }
                }

                if (handOverRacer[hand])
                {
                    // The target is only replaced when the hold animation is idle, so a hand over
                    // two racers keeps holding the one it reached first.
                    if (racerStates[handTargets[hand]] != RacerState.Racing)
                    {

                        // handWasHolding is cleared together with the reset so UpdateHandSelection
                        // does not treat a cancelled hold as a finished one.
                        handAnimations[hand].ResetPlayback();
                        handWasHolding[hand] = false;
                        handTargets[hand] = -1;
                    }
                }
                else
                {
                    handAnimations[hand].ResetPlayback();
                    handWasHolding[hand] = false;
                    handTargets[hand] = -1;
                }
            }
        }

        /// <summary>
        /// Tests the hand against a point 30 px above the racer's position, within a radius of 75.
        /// For a racer at (400, 300), a hand at (400, 210) is 60 px from (400, 270) and counts. It
        /// also starts the hold and records the target when no hold is running.
        /// </summary>
        private bool CheckHandNearRacer(int racer, int hand)
        {
            Vector2 position = racerPositions[racer].Position();
            position.Y -= 30;
            if (Vector2.Distance(handPositions[hand], position) < 75)
            {
                if (!handAnimations[hand].IsVisible())
                {
                    handAnimations[hand].Open();
                    handTargets[hand] = racer;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// After three seconds, the hint plays whenever no hand is holding and the previous hint
        /// has ended. After the third play the timer resets, so hints come in runs of three with at
        /// least three seconds between runs.
        /// </summary>
        private void UpdateHint(GameTime gameTime)
        {
            if (hintTimer.TotalSeconds > 3)
            {
                if (handAnimations.Count(animation => animation.IsVisible()) == 0 && !hintAnimation.IsVisible())
                {
                    hintAnimation.Open();
                    this.PlayHintTicks();
                    hintCount++;
                    if (hintCount == 3)
                    {
                        hintTimer = zeroTime;
                        hintCount = 0;
                    }
                }
            }
            hintTimer += gameTime.ElapsedGameTime;
        }

        /// <summary>
        /// Same three-play pattern as UpdateHint, but the blink also waits for the happy and sad
        /// faces to finish, since all of them are drawn at characterPosition.
        /// </summary>
        private void UpdateBlink(GameTime gameTime)
        {
            if (blinkTimer.TotalSeconds > 3)
            {
                if (handAnimations.Count(animation => animation.IsVisible()) == 0 && !happyAnimation.IsVisible() && !sadAnimation.IsVisible() && !blinkAnimation.IsVisible())
                {
                    blinkAnimation.Open();
                    blinkCount++;
                    if (blinkCount == 3)
                    {
                        blinkTimer = zeroTime;
                        blinkCount = 0;
                    }
                }
            }
            blinkTimer += gameTime.ElapsedGameTime;
        }

        /// <summary>
        /// Once ten seconds pass with no hand hold and no win or fail animation, the mascot sound
        /// plays and the mascot appears in a random corner.
        /// </summary>
        private void UpdateMascot(GameTime gameTime)
        {
            if (mascotTimer.TotalSeconds > 10)
            {
                this.PlayMascotSound();

                if (random.NextDouble() < 0.5f)
                {
                    mascotPosition = leftCornerPosition;
                    mascotEffects = SpriteEffects.None;
                }
                else
                {
                    mascotPosition = rightCornerPosition;
                    mascotEffects = SpriteEffects.FlipHorizontally;
                }
                mascotAnimation.Open();

                mascotTimer = zeroTime;
            }
            if (handAnimations.Any(animation => animation.IsVisible()) || failAnimation.IsVisible() || successAnimation.IsVisible())
            {
                mascotTimer = zeroTime;
            }
            mascotTimer += gameTime.ElapsedGameTime;
        }

        /// <summary>
        /// Input.Hint() and Input.Target() may be null. ComputeScale writes each hand's screen
        /// position and alpha through ref into the arrays DrawHands uses.
        /// </summary>
        private void UpdateHands()
        {
            hands[0] = Input.Hint();
            hands[1] = Input.Target();
            Input.Scoring().ComputeScale(0, hands[0], ref handPositions[0], ref handAlphas[0]);
            Input.Scoring().ComputeScale(1, hands[1], ref handPositions[1], ref handAlphas[1]);
        }

        /// <summary>
        /// Draws back to front: sky and crowd, corner characters, foreground and flag, racers,
        /// board, progress bar, hands, then the banners when focused.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if (((TransitionScreen)this).Services())
            {
                return;
            }

            this.DrawBackground();
            this.DrawCharacters();
            this.DrawForeground();
            this.DrawRacers();

            // The board is hidden while exiting, when there is no question to show.
            if (!isExiting)
            {
                this.DrawBoard();
            }
            this.DrawProgress();

            this.DrawHands();

            if (base.IsVisibleAndFocused())
            {
                screenManager.TopBanner.RenderScreen(spriteBatch);
                screenManager.BottomBanner.RenderScreen(spriteBatch);
            }

            ((Scene)this).DrawComponents(gameTime);
        }

        /// <summary>
        /// The crowd frame is drawn scaled 6.4 times from the top-left corner.
        /// </summary>
        private void DrawBackground()
        {
            spriteBatch.Draw(backgroundTexture, Vector2.Zero, Color.White);

            for (int i = 0; i < cloudTweens.Length; i++)
            {
                if (cloudTweens[i].IsVisible())
                {
                    spriteBatch.Draw(cloudTextures[i], ToVector(cloudX[i], cloudY[i]), Color.White);
                }
            }

            spriteBatch.Draw(crowdTexture.Texture(), crowdPosition, new Rectangle?(crowdFrame.Bounds()), Color.White, 0, Vector2.Zero, 6.4f, SpriteEffects.None, 0);

            spriteBatch.Draw(groundTexture, groundPosition, Color.White);
        }

        private static Vector2 ToVector(NumberWords.Scalar x, NumberWords.Scalar y)
        {
            Vector2 result;
            result.X = x.Value();
            result.Y = y.Value();
            return result;
        }

        /// <summary>
        /// Reads only the first two entries, as X and Y.
        /// </summary>
        private static Vector2 ToVector(NumberWords.Scalar[] values)
        {
            Vector2 result;
            result.X = values[0].Value();
            result.Y = values[1].Value();
            return result;
        }

        private void DrawCharacters()
        {
            if (successAnimation.IsVisible())
            {
                spriteBatch.Draw(successAnimation.CurrentFrame, successPosition, new Rectangle?(successAnimation.FrameRect), Color.White, 0, Vector2.Zero, 1f, successEffects, 0);
            }
            if (failAnimation.IsVisible())
            {
                spriteBatch.Draw(failAnimation.CurrentFrame, new Vector2(failPosition.X, failPosition.Y), new Rectangle?(failAnimation.FrameRect), Color.White, 0, Vector2.Zero, 1f, failEffects, 0);
            }
            if (mascotAnimation.IsVisible())
            {
                spriteBatch.Draw(mascotAnimation.CurrentFrame, mascotPosition, new Rectangle?(mascotAnimation.FrameRect), Color.White, 0, Vector2.Zero, 0, mascotEffects, 0);
            }
        }

        private void DrawForeground()
        {
            spriteBatch.Draw(foregroundTexture, Vector2.Zero, Color.White);
            spriteBatch.Draw(flagTexture.Texture(), flagPosition, new Rectangle?(flagFrame.Bounds()), Color.White);
            if (blinkAnimation.IsVisible())
            {
                spriteBatch.Draw(blinkAnimation.CurrentFrame, characterPosition, new Rectangle?(blinkAnimation.FrameRect), Color.White);
            }
            if (sadAnimation.IsVisible())
            {
                spriteBatch.Draw(sadAnimation.CurrentFrame, characterPosition, new Rectangle?(sadAnimation.FrameRect), Color.White);
            }
            if (happyAnimation.IsVisible())
            {
                spriteBatch.Draw(happyAnimation.CurrentFrame, characterPosition, new Rectangle?(happyAnimation.FrameRect), Color.White);
            }
            spriteBatch.Draw(hintAnimation.CurrentFrame, hintPosition, new Rectangle?(hintAnimation.FrameRect), Color.White);
        }

        /// <summary>
        /// Each answer is drawn with its racer's position and rotation, so the text tilts with the
        /// sprite. The pop animation, scaled 2 times about popOrigin, is drawn even while the racer
        /// itself is hidden.
        /// </summary>
        private void DrawRacers()
        {
            if (isTransitioning)
            {
                return;
            }
            for (int i = 0; i < racerCount; i++)
            {
                if (racerVisible[i])
                {
                    spriteBatch.Draw(racerTextures[i], racerPositions[i].Position(), null, Color.White, racerRotations[i].Value(), racerOrigin, 1, SpriteEffects.None, 0);
                    answerRenderer.Draw(spriteBatch, Model.Model().Content()[i].Text(), racerPositions[i].Position(), answerScales[i], racerRotations[i].Value(), answerOrigins[i]);
                }
                if (racerPopAnimations[i].IsVisible())
                {
                    spriteBatch.Draw(racerPopAnimations[i].CurrentFrame, racerPositions[i].Position(), new Rectangle?(racerPopAnimations[i].FrameRect), Color.White, 0, popOrigin, 2, SpriteEffects.None, 0);
                }
            }
        }

        /// <summary>
        /// Shows the current question normally and the saved previous one during a transition.
        /// </summary>
        private void DrawBoard()
        {
            spriteBatch.Draw(boardTopTexture, boardTopPosition, Color.White);
            spriteBatch.Draw(boardTexture, boardPosition, Color.White);
            spriteBatch.Draw(boardBottomTexture, boardBottomPosition, Color.White);
            if (!isTransitioning)
            {
                questionRenderer.Draw(spriteBatch, questionText, questionPosition, questionScale);
            }
            else if (isTransitioning)
            {
                questionRenderer.Draw(spriteBatch, previousQuestionText, previousQuestionPosition, previousQuestionScale);
            }
        }

        /// <summary>
        /// Draws the stretched bar, one marker per item, then the runner on top.
        /// </summary>
        private void DrawProgress()
        {
            if (progressHidden)
            {
                return;
            }

            spriteBatch.Draw(progressBarTexture, progressBarPosition, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);

            for (int i = 0; i < Model.Count(); i++)
            {
                // Markers for the first Model.Progress() slots draw as done and the rest as pending.
                if (i <= Model.Progress() - 1)
                {
                    spriteBatch.Draw(doneMarkerTexture, progressPositions[i + 1], null, Color.White, 0, doneMarkerOrigin, 1, SpriteEffects.None, 0);
                }
                else
                {
                    spriteBatch.Draw(pendingMarkerTexture, progressPositions[i + 1], null, Color.White, 0, pendingMarkerOrigin, 1, SpriteEffects.None, 0);
                }
            }
            spriteBatch.Draw(runnerTexture, runnerPosition.Position(), null, Color.White, 0, runnerOrigin, 1, SpriteEffects.None, 0);
        }

        /// <summary>
        /// A hand is drawn only when Input returned one this frame, faded by its alpha.
        /// </summary>
        private void DrawHands()
        {
            for (int i = 0; i < handPositions.Length; i++)
            {
                if (hands[i] != null)
                {
                    spriteBatch.Draw(handAnimations[i].CurrentFrame, handPositions[i], new Rectangle?(handAnimations[i].FrameRect), Color.White * handAlphas[i], 0, handOrigin, 1, SpriteEffects.None, 0);
                }
            }
        }

        protected override void Services()
        {
            this.StartMusic();
        }

        protected override void Content()
        {
            this.StopMusic();
        }

        /// <summary>
        /// Playback starts only while sound is enabled and the music's State equals
        /// ScreenMode.Borderless; the music plays looped at volume 0.5.
        /// </summary>
        private void StartMusic()
        {
            if (Settings2.SoundEnabled())
            {
                if (musicSound.State == ScreenMode.Borderless)
                {
                    musicSound.Play(true, 0.5f, 0);
                }
            }
        }

        private void StopMusic()
        {
            musicSound.StopAll();
        }

        private void PlayFailSound()
        {
            if (Settings2.SoundEnabled())
            {
                failSound.Play(false, 0.6f, 0);
            }
        }

        private void PlaySuccessSound()
        {
            if (Settings2.SoundEnabled())
            {
                successSound.Play(false, 1, 0);
            }
        }

        private void PlayMascotSound()
        {
            if (Settings2.SoundEnabled())
            {
                mascotSound.Play(false, 0.5f, 0);
            }
        }

        /// <summary>
        /// Schedules four ticks at 3, 9, 15 and 21 twenty-fifths of the hint animation's duration;
        /// with a Duration of 1 they fall at 0.12, 0.36, 0.6 and 0.84. Each call adds a new
        /// timeline to componentGroup.
        /// </summary>
        private void PlayHintTicks()
        {
            if (Settings2.SoundEnabled())
            {
                double step = (double)hintAnimation.Duration / 25;
                TimelineAnimation timeline = componentGroup.Add(new TimelineAnimation(new[]
                    {
                        new TimedEntry(3 * step, new ActionTask(this.PlayHintTick)),
                        new TimedEntry(9 * step, new ActionTask(this.PlayHintTick)),
                        new TimedEntry(15 * step, new ActionTask(this.PlayHintTick)),
                        new TimedEntry(21 * step, new ActionTask(this.PlayHintTick))
                    }));
                ((IGameMenu)timeline).SetVisible(true);
                ((IGameMenu)timeline).Open();
            }
        }

        /// <summary>
        /// Checks the setting again at tick time, so ticks already scheduled stay silent if sound
        /// has been turned off since.
        /// </summary>
        private void PlayHintTick()
        {
            if (!Settings2.SoundEnabled())
            {
                return;
            }
            hintTickSound.Play(false, 0.08f, 0);
        }

        private void PlayAmbientSound()
        {
            if (Settings2.SoundEnabled())
            {
                ambientSound.Play(false, 0.4f, 0);
            }
        }

        private void PlayRoundStartSound()
        {
            if (Settings2.SoundEnabled())
            {
                roundStartSound.Play(false, 0.2f, 0);
            }
        }

        private void PlayPopSound()
        {
            if (Settings2.SoundEnabled())
            {
                RandomUtil.RandomItem(popSounds).Play(false, 0.2f, 0);
            }
        }

        /// <summary>
        /// Counts outside 2 to 5 play nothing.
        /// </summary>
        private void PlayComboSound(int count)
        {
            if (!Settings2.SoundEnabled())
            {
                return;
            }
            switch (count)
            {
                case 2:
                    comboSound2.Play(false, 0.2f, 0);
                    break;
                case 3:
                    comboSound3.Play(false, 0.2f, 0);
                    break;
                case 4:
                    comboSound4.Play(false, 0.2f, 0);
                    break;
                case 5:
                    comboSound5.Play(false, 0.2f, 0);
                    break;
            }
        }

        /// <summary>
        /// Shrinks the question uniformly, never enlarging it, until it fits boardArea, then
        /// centers it. Text 1200 by 60 gives a scale of 948/1200 = 0.79, a position x of 166, and a
        /// y of 576 + (86 - 47.4) / 2 ≈ 595.3.
        /// </summary>
        private void LayoutQuestion()
        {
            Vector2 size = questionRenderer.Measure(questionText);
            float scaleX = 1;
            if (size.X > boardArea.Width)
            {
                scaleX = boardArea.Width / size.X;
            }
            float scaleY = 1;
            if (size.Y > boardArea.Height)
            {
                scaleY = boardArea.Height / size.Y;
            }
            questionScale = Math.Min(scaleX, scaleY);
            questionPosition.X = boardArea.X + (boardArea.Width - questionScale * size.X) / 2f;
            questionPosition.Y = boardArea.Y + (boardArea.Height - questionScale * size.Y) / 2f;
        }

        /// <summary>
        /// Nearest-neighbour resample of the board source into a boardArea-sized texture; with
        /// force false an existing texture is reused. A 474 px wide source gives a scaleX of 0.5,
        /// so target column 10 reads source column 5.
        /// </summary>
        private void CreateBoardTexture(bool force)
        {
            if (force || boardTexture == null)
            {
                boardTexture = (Texture2D)CoreHelpers.DisposeAndClear(boardTexture);
                boardTexture = new Texture2D(graphicsService.GraphicsDevice, boardArea.Width, boardArea.Height);
                Color[] source = new Color[boardSourceTexture.Width * boardSourceTexture.Height];
                boardSourceTexture.GetData(source);
                Color[] target = new Color[boardTexture.Width * boardTexture.Height];
                float scaleX = (float)boardSourceTexture.Width / boardTexture.Width;
                float scaleY = (float)boardSourceTexture.Height / boardTexture.Height;
                // Each index writes only its own target pixel, so the Parallel.For iterations do
                // not share writes.
                Parallel.For(0, target.Length, (index =>
                {
                    int x = index % boardTexture.Width;
                    int y = index / boardTexture.Width;
                    int sourceX = (int)Math.Floor(scaleX * x);
                    int sourceY = (int)Math.Floor(scaleY * y);
                    target[y * boardTexture.Width + x] = source[sourceY * boardSourceTexture.Width + sourceX];
                }));
                boardTexture.SetData(target);
                boardPosition = new Vector2((float)boardArea.X, (float)boardArea.Y);
                // The top and bottom strips sit 3 px left of the board, directly above and below
                // it.
                boardTopPosition = new Vector2((float)(boardArea.X - 3), (float)(boardArea.Y - boardTopTexture.Height));
                boardBottomPosition = new Vector2((float)(boardArea.X - 3), (float)(boardArea.Y + boardArea.Height));
            }
        }

        /// <summary>
        /// Builds a 1280 by 26 bar in which every pixel of row r copies the first pixel of source
        /// row r, stretching the source's left column across the width. The source must be at least
        /// 26 rows tall.
        /// </summary>
        private void CreateProgressBarTexture()
        {
            if (!progressHidden)
            {
                progressBarTexture = (Texture2D)CoreHelpers.DisposeAndClear(progressBarTexture);
                progressBarTexture = new Texture2D(graphicsService.GraphicsDevice, 1280, 26);
                Color[] source = new Color[progressBarSource.Width * progressBarSource.Height];
                progressBarSource.GetData(source);
                Color[] target = new Color[progressBarTexture.Width * progressBarTexture.Height];
                Parallel.For(0, target.Length, (index =>
                {
                    // Integer division gives the row, and multiplying by the source width gives
                    // the start of that row. Index 1281 is row 1, so it reads
                    // source[progressBarSource.Width].
                    int sourceIndex = index / progressBarTexture.Width * progressBarSource.Width;
                    target[index] = source[sourceIndex];
                }));
                progressBarTexture.SetData(target);
            }
        }

        /// <summary>
        /// Swaps each slot with a random slot, moving the texture and pop animation with the same
        /// index so matching pairs stay together.
        /// </summary>
        private void ShuffleRacerTextures()
        {
            for (int i = 0; i < racerTextures.Length; i++)
            {
                int other = (int)(random.NextDouble() * racerTextures.Length);
                Texture2D texture = racerTextures[i];
                racerTextures[i] = racerTextures[other];
                racerTextures[other] = texture;
                SpriteAnimation animation;
                animation = racerPopAnimations[i];
                racerPopAnimations[i] = racerPopAnimations[other];
                racerPopAnimations[other] = animation;
            }
        }

        private void StopRacerTweens()
        {
            CloseAll(racerRotationTweens);
            CloseAll(racerMoveTweens);
            CloseAll(racerPathTweens);
        }

        /// <summary>
        /// Null arrays and null entries are skipped.
        /// </summary>
        private static void CloseAll<T>(T[] items) where T : class, IGameMenu
        {
            if (items != null)
            {
                for (int i = 0; i < items.Length; i++)
                {
                    if (items[i] != null)
                    {
                        items[i].Close();
                    }
                }
            }
        }

        /// <summary>
        /// Spreads the racers' start points evenly between x 280 and 800 at y 885. Three racers
        /// give a step of 130 and x values of 410, 540 and 670.
        /// </summary>
        private void LayoutRacerStarts()
        {
            float x = 280;
            float step = (800 - x) / (racerCount + 1f);
            float y = 885;
            x += step;
            for (int i = 0; i < racerCount; i++)
            {
                racerStartPositions[i].X = x;
                racerStartPositions[i].Y = y;
                x += step;
            }
        }

        /// <summary>
        /// Spreads targets evenly across 1280 px, with row heights mirrored from both ends. Four
        /// racers get x 256, 512, 768, 1024 and y 320, 280, 280, 320; an odd count puts the middle
        /// racer on the next height inward.
        /// </summary>
        private void LayoutRacerTargets()
        {
            float x = 0;
            float step = (1280 - x) / (racerCount + 1f);
            x += step;
            for (int i = 0; i < racerCount; i++)
            {
                if (i < racerCount / 2)
                {
                    racerTargetPositions[i].X = x + 0;
                    racerTargetPositions[i].Y = racerRowHeights[i] + 0;
                }
                else if (racerCount % 2 == 1 && i == racerCount / 2)
                {
                    racerTargetPositions[i].X = x + 0;
                    racerTargetPositions[i].Y = racerRowHeights[i] + 0;
                }
                else
                {
                    racerTargetPositions[i].X = x + 0;
                    racerTargetPositions[i].Y = racerRowHeights[racerCount - i - 1] + 0;
                }
                x += step;
            }
        }

        /// <summary>
        /// Resets each tilt, centers the text origin, and fits each answer within 160 by 176
        /// without enlarging it; text 320 wide and 88 tall gets a scale of 0.5. It also places the
        /// racer at its start point.
        /// </summary>
        private void LayoutAnswers()
        {
            for (int i = 0; i < racerCount; i++)
            {
                racerRotations[i].SetValue(0);
                Vector2 size = answerRenderer.Measure(Model.Model().Content()[i].Text());
                answerOrigins[i].X = size.X / 2;
                answerOrigins[i].Y = size.Y / 2;
                float scaleX = Math.Min(1, 160 / size.X);
                float scaleY = Math.Min(1, 176 / size.Y);
                answerScales[i] = Math.Min(scaleX, scaleY);
                size *= answerScales[i];
                racerPositions[i].SetPosition(racerStartPositions[i]);
            }
        }

        /// <summary>
        /// Eases every racer over two seconds to its target, shifted (-10, -3) or (+10, +3) by a
        /// random side, as the Idle state does.
        /// </summary>
        private void PlaceRacers()
        {
            for (int i = 0; i < racerCount; i++)
            {
                racerSides[i] = RandomUtil.RandomChoice(new[] { Difficulty.Easy, Difficulty.Hard });
                racerMoveTweens[i].Duration(2);
                if (racerSides[i] == Difficulty.Easy)
                {
                    racerMoveTweens[i].MoveTo(new Vector2(racerTargetPositions[i].X - 10, racerTargetPositions[i].Y - 3));
                }
                else
                {
                    racerMoveTweens[i].MoveTo(new Vector2(racerTargetPositions[i].X + 10, racerTargetPositions[i].Y + 3));
                }

                racerMoveTweens[i].Open();
            }
        }

        /// <summary>
        /// Exit waits until no racer move tween and, when progress is shown, no runner move is
        /// still running.
        /// </summary>
        private bool CanExit()
        {
            bool racersMoving = racerMoveTweens.Any(tween => tween.IsVisible());
            bool runnerMoving = !progressHidden && runnerTween.IsVisible();
            return !(racersMoving | runnerMoving);
        }

        /// <summary>
        /// Freezes racers and the board text, then loads the next question in work queued on
        /// TaskRunner.
        /// </summary>
        private void StartNextRound(KeyboardInput keyboard)
        {
            isTransitioning = true;
            this.SavePreviousQuestion();
            this.StopRacerTweens();
            TaskRunner.Queue(() => this.FinishNextRound());
        }

        /// <summary>
        /// Does nothing when there is no current item, so the last real question remains the saved
        /// one.
        /// </summary>
        private void SavePreviousQuestion()
        {
            if (Model.Model() == null)
            {
                return;
            }
            previousQuestionText = questionText;
            previousQuestionPosition = questionPosition;
            previousQuestionScale = questionScale;
        }

        /// <summary>
        /// Advances the model, then lays out the new round in dependency order: starts and targets
        /// first, since LayoutAnswers moves racers to their starts, then the board and question,
        /// and roundStarting last. No next item switches the screen to exiting instead.
        /// </summary>
        private void LoadQuestion()
        {
            this.NextQuestion();
            roundStartSoundPending = true;

            if (Model.Model() != null)
            {
                questionText = ((ContentItem)Model.Model()).Content();
                // Every per-racer array holds MaxRacers entries, so an item must have at most five
                // answers.
                racerCount = Model.Model().Content().Count;

                // Both renderers are preloaded with the new text before any draw uses it.
                questionRenderer.Preload(questionText);
                foreach (Answer answer in Model.Model().Content())
                {
                    answerRenderer.Preload(answer.Text());
                }

                this.LayoutRacerStarts();
                this.LayoutRacerTargets();
                resolvedCount = 0;

                this.LayoutAnswers();

                this.CreateBoardTexture(false);
                this.LayoutQuestion();
                this.ShuffleRacerTextures();

                roundStarting = true;
            }
            else
            {
                isExiting = true;
            }
        }

        private void NextQuestion()
        {
            Model.Start();
        }

        /// <summary>
        /// Textures are loaded before the runtime board and bar are built from them. The first
        /// question is loaded and saved as the previous one before the loading flag is cleared.
        /// </summary>
        private void LoadContentAsync()
        {
            base.OnLoadContent();

            this.LoadSceneTextures();
            this.LoadBoardTextures();
            this.LoadRacerTextures();

            this.CreateBoardTexture(true);
            this.CreateProgressBarTexture();

            this.LoadQuestion();
            this.SavePreviousQuestion();

            ((TransitionScreen)this).SetIsLoaded(false);
        }

        /// <summary>
        /// isTransitioning is cleared only after LoadQuestion has finished, so Update and Draw
        /// never see a half-built round.
        /// </summary>
        private void FinishNextRound()
        {
            this.LoadQuestion();
            isTransitioning = false;
        }
    }
}
