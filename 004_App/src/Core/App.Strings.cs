/*
 * Runs a drag-to-basket quiz scene in which up to two tracked hands hover over text items to pick
 * them up, then carry them into baskets labelled with the Model's choices. Update moves through
 * ScenePhase in order. Loading lays out the round and starts the intro, Dealing waits while each
 * basket fades in, Playing spawns items on a timer and handles grabbing and dropping, and
 * Finishing waits for effects to end before showing the replay screen. Per-item state is kept in
 * parallel arrays whose live entries are slots 0..itemCount-1; SpawnItem appends to them and
 * RemoveItem compacts them by swapping. Background animations run on their own elapsed-time
 * counters on every Update, and Draw paints the background before the current phase's layer.
 */
namespace Core {
    using System;

    /// <summary>
    /// Quiz screen whose Model supplies the number of items in a round, the basket choices and, for
    /// each spawned item, its text and the index of the basket it belongs in.
    /// </summary>
    internal class GameScene : Puzzles.GameScreen2<ChoiceQuizBase> {
        private readonly TimeSpan zeroTime;

        private readonly Microsoft.Xna.Framework.Color white;

        private readonly Microsoft.Xna.Framework.Vector2 origin;

        private Microsoft.Xna.Framework.Graphics.Texture2D backgroundTexture;

        private readonly Microsoft.Xna.Framework.Vector2 backgroundPosition;

        private Microsoft.Xna.Framework.Graphics.Texture2D groundTexture;

        private readonly Microsoft.Xna.Framework.Vector2 groundPosition;

        private Microsoft.Xna.Framework.Graphics.Texture2D foregroundTexture;

        private readonly Microsoft.Xna.Framework.Vector2 foregroundPosition;

        private Microsoft.Xna.Framework.Graphics.Texture2D overlayTexture;

        private readonly Microsoft.Xna.Framework.Vector2 overlayPosition;

        private Microsoft.Xna.Framework.Graphics.Texture2D decorTexture;

        private readonly Microsoft.Xna.Framework.Vector2 decorPosition;

        private Microsoft.Xna.Framework.Graphics.Texture2D signTexture;

        private readonly Microsoft.Xna.Framework.Vector2 signPosition;

        private readonly Puzzles.SpriteAnimation blinkAnimation;

        private readonly Microsoft.Xna.Framework.Vector2 blinkPosition;

        private readonly Game.IGameMenu firstLoopAnimation;

        private readonly NumberWords.TextureHolder firstLoopTexture;

        private readonly NumberWords.RectangleBox firstLoopBounds;

        private readonly Microsoft.Xna.Framework.Vector2 firstLoopPosition;

        private readonly Game.IGameMenu secondLoopAnimation;

        private readonly NumberWords.TextureHolder secondLoopTexture;

        private readonly NumberWords.RectangleBox secondLoopBounds;

        private readonly Microsoft.Xna.Framework.Vector2 secondLoopPosition;

        private readonly Game.IGameMenu wheelAnimation;

        private readonly NumberWords.TextureHolder wheelTexture;

        private readonly NumberWords.RectangleBox wheelBounds;

        private readonly float wheelRotation;

        private readonly Microsoft.Xna.Framework.Vector2 wheelPosition;

        private readonly Puzzles.SpriteAnimation jumperAnimation;

        private NumberWords.Point2 jumperPoint;

        private readonly Game.IGameMenu topAnimation;

        private readonly Microsoft.Xna.Framework.Vector2 topPosition;

        private readonly NumberWords.TextureHolder topTexture;

        private readonly NumberWords.RectangleBox topBounds;

        private readonly Game.IGameMenu walkerAnimation;

        private readonly NumberWords.Point2 walkerPoint;

        private readonly NumberWords.TextureHolder walkerTexture;

        private readonly NumberWords.RectangleBox walkerBounds;

        private Microsoft.Xna.Framework.Graphics.SpriteEffects walkerEffects;

        private Microsoft.Xna.Framework.Graphics.Texture2D cloudTexture;

        private readonly NumberWords.PointTween cloudTween;

        private readonly NumberWords.Point2 cloudPoint;

        private Microsoft.Xna.Framework.Graphics.Texture2D secondCloudTexture;

        private readonly NumberWords.PointTween secondCloudTween;

        private readonly NumberWords.Point2 secondCloudPoint;

        private Microsoft.Xna.Framework.Vector2 spawnEffectPosition;

        private readonly Microsoft.Xna.Framework.Vector2 spawnEffectOffset;

        private readonly Puzzles.SpriteAnimation spawnEffect;

        private int totalItems;

        private int itemCount;

        /// <summary>
        /// Time since the last spawn check in Playing; it starts at 4 seconds so the first Playing
        /// frame is already past spawnInterval.
        /// </summary>
        private TimeSpan spawnTimer;

        /// <summary>
        /// Seconds that must pass between spawns; the comparison is strict, so the timer has to
        /// exceed 3, not just reach it.
        /// </summary>
        private float spawnInterval;

        private bool restartRequested;

        private readonly Microsoft.Xna.Framework.Vector2 handOrigin;

        /// <summary>
        /// Screen position of each hand; UpdateHands rewrites these every Playing frame through
        /// ComputeScale.
        /// </summary>
        private Microsoft.Xna.Framework.Vector2[] handPositions;

        /// <summary>
        /// Per-hand dwell animation: hovering restarts it, and a grab happens on the frame it stops
        /// being visible.
        /// </summary>
        private Puzzles.SpriteAnimation[] handAnimations;

        /// <summary>
        /// Snapshot of whether each hand's dwell animation was visible at the end of the previous
        /// Playing update; TryGrab needs it true while the animation is now not visible to detect
        /// that the dwell just finished.
        /// </summary>
        private bool[] handReady;

        private float[] handAlphas;

        /// <summary>
        /// Item slot each hand is currently dwelling on, or -1 for none.
        /// </summary>
        private int[] hoveredItems;

        private bool[] handFlags;

        /// <summary>
        /// Hand objects read from Input each Playing frame; a null entry means that hand is absent,
        /// so it is neither drawn nor able to grab.
        /// </summary>
        private IPositioned[] hands;

        /// <summary>
        /// True while a hand carries an item; it is cleared only when the hand is released over a
        /// basket.
        /// </summary>
        private bool[] holding;

        /// <summary>
        /// Item slot carried by each hand, or -1; RemoveItem remaps it when it moves the last slot.
        /// </summary>
        private int[] heldItems;

        private bool hideProgress;

        private Microsoft.Xna.Framework.Graphics.Texture2D progressTexture;

        private readonly Microsoft.Xna.Framework.Vector2 progressPosition;

        private readonly NumberWords.Point2 progressPoint;

        private readonly Puzzles.SpriteAnimation progressAnimation;

        private readonly NumberWords.PointTween progressTween;

        private Audio.SoundClip ambientSound;

        private Audio.SoundClip introSound1;

        private Audio.SoundClip introSound2;

        private Audio.SoundClip walkerSound;

        private Audio.SoundClip cheerSound;

        private Audio.SoundClip grabSound;

        private Audio.SoundClip correctSound;

        private Audio.SoundClip wrongSound;

        private Audio.SoundClip blinkSound;

        private Audio.SoundClip spawnSound;

		/// <summary>
		/// Spawn positions indexed by item slot, shuffled each round; RemoveItem swaps entries so
		/// that a freed home goes back into the slot the next spawn will use.
		/// </summary>
		private Microsoft.Xna.Framework.Vector2[] itemHomes;

		/// <summary>
		/// Side lengths of the square hit box used when a hand tests an item; the item's point is
		/// treated as the box's top-left corner.
		/// </summary>
		private readonly Microsoft.Xna.Framework.Vector2 itemSize;

		private readonly Microsoft.Xna.Framework.Color textColor;

		/// <summary>
		/// Single scale shared by all basket labels, so every label is drawn at the same size;
		/// LayoutLabels sets it.
		/// </summary>
		private float textScale;

		/// <summary>
		/// Area, relative to a basket's top-left, into which each label is fitted and centred.
		/// </summary>
		private readonly Microsoft.Xna.Framework.Rectangle labelArea;

		private Game.IGameMenu introSequence;

		/// <summary>
		/// Per-basket fade value driven by the intro sequence; Draw uses it to fade the basket in
		/// and the burst effect out.
		/// </summary>
		private NumberWords.Scalar[] introAlphas;

		private NumberWords.TextureHolder[] introTextures;

		private NumberWords.RectangleBox[] introBounds;

		private TimeSpan jumperTime;

		/// <summary>
		/// Seconds on the jumper's cycle at which it leaves, starts playing, returns and restarts;
		/// UpdateJumper compares jumperTime against these same values.
		/// </summary>
		private const float JumpStartSeconds = 41f;

		private const float JumpSeconds = 41.5f;

		private const float ReturnSeconds = 45.4f;

		private const float JumpEndSeconds = 46f;

		private NumberWords.PointTween jumperTween;

		private TimelinePhase jumperPhase;

		private TimeSpan walkerTime;

		private const float WalkStartSeconds = 31f;

		private const float WalkEndSeconds = 39f;

		private NumberWords.PointTween walkerTween;

		private BannerPhase walkerPhase;

		private bool walkerFacesLeft;

		private TimeSpan cloudTime;

		private const float CloudSeconds = 52f;

		private TimeSpan secondCloudTime;

		private const float SecondCloudSeconds = 37f;

		private TimeSpan blinkTime;

		/// <summary>
		/// Vertical shift applied to the hand point before the basket drop test; TryDrop subtracts
		/// handOrigin.Y minus this value.
		/// </summary>
		private const float DropOffset = 20f;

		private const int MaxBaskets = 5;

		/// <summary>
		/// Capacity of every per-item array; only slots below itemCount are live.
		/// </summary>
		private const int MaxItems = 10;

		private Microsoft.Xna.Framework.Graphics.Texture2D basketTexture;

		private Microsoft.Xna.Framework.Graphics.Texture2D[] basketIcons;

		private Microsoft.Xna.Framework.Vector2[] basketPositions;

		/// <summary>
		/// Starts at 5 so the constructor can build the intro for five baskets; SetupRound replaces
		/// it with the Model's choice count.
		/// </summary>
		private int basketCount;

		private Microsoft.Xna.Framework.Vector2[] iconPositions;

		private Microsoft.Xna.Framework.Vector2[] labelPositions;

		private string[] labels;

		private Game.TextureTextRenderer labelRenderer;

		private Game.TextureTextRenderer itemRenderer;

		private Random random;

		/// <summary>
		/// Set while SpawnItem fills a slot, so DrawItems skips the slot until its data is
		/// complete.
		/// </summary>
		private bool[] itemHidden;

		private string[] itemTexts;

		private NumberWords.Point2[] itemPoints;

		private float[] itemScales;

		private Microsoft.Xna.Framework.Vector2[] itemOrigins;

		/// <summary>
		/// Item position minus hand position at the moment of the grab; MoveHeldItems adds it back
		/// each frame so the item keeps its place under the hand.
		/// </summary>
		private Microsoft.Xna.Framework.Vector2[] grabOffsets;

		private NumberWords.Scalar[] itemAlphas;

		private ScenePhase phase;

		/// <summary>
		/// Per-slot fade-in tween; SpawnItem rebinds it to the slot's current Scalar before opening
		/// it.
		/// </summary>
		private NumberWords.ScalarTween[] itemFadeTweens;

		/// <summary>
		/// One tween shared by all wrong drops; TryDrop retargets it to the rejected item's point
		/// and sends it back to its home.
		/// </summary>
		private NumberWords.PointTween returnTween;

		/// <summary>
		/// One hit burst per hand, indexed by the hand that made the correct drop.
		/// </summary>
		private Puzzles.SpriteAnimation[] hitEffects;

		private Microsoft.Xna.Framework.Vector2[] hitEffectPositions;

		private readonly Microsoft.Xna.Framework.Vector2 hitEffectOrigin;

		/// <summary>
		/// Index of the basket each item slot belongs in, taken from Model.Model().Index() at
		/// spawn; TryDrop compares it with the basket the item was released over.
		/// </summary>
		private int[] itemTargets;


        public GameScene(Game.IGameDescriptor descriptor) : base(App.Strings.StringTable.Text125(), descriptor)
        {
            // Each background and foreground piece is placed at a fixed screen coordinate; the
            // layout assumes a 1280-wide screen, which LayoutBaskets and the walker and cloud
            // tweens also rely on.
            zeroTime = TimeSpan.Zero;
            white = Microsoft.Xna.Framework.Color.White;
            origin = Microsoft.Xna.Framework.Vector2.Zero;
			itemSize = new Microsoft.Xna.Framework.Vector2(150f, 150f);
            textColor = new Microsoft.Xna.Framework.Color(241, 240, 241);
			textScale = 1f;
			labelArea = new Microsoft.Xna.Framework.Rectangle(44, 113, 185, 89);
            backgroundPosition = origin;
            groundPosition = new Microsoft.Xna.Framework.Vector2(0f, 437f);
            foregroundPosition = new Microsoft.Xna.Framework.Vector2(220f, 600f);
            overlayPosition = origin;
            decorPosition = new Microsoft.Xna.Framework.Vector2(361f, 400f);
            signPosition = new Microsoft.Xna.Framework.Vector2(445f, 160f);
			// The basket arrays are sized for five baskets.
			basketCount = 5;
			basketIcons = new Microsoft.Xna.Framework.Graphics.Texture2D[5];
			basketPositions = new Microsoft.Xna.Framework.Vector2[5];
			iconPositions = new Microsoft.Xna.Framework.Vector2[5];
			labelPositions = new Microsoft.Xna.Framework.Vector2[5];
			labels = new string[5];

			labelRenderer = new Game.TextureTextRenderer(Audio.Operation.Add);
            itemRenderer = new Game.TextureTextRenderer(Audio.Operation.Add);

            random = new Random();
			itemHidden = new bool[MaxItems];
			itemTexts = new string[MaxItems];
			itemScales = new float[MaxItems];
			itemTargets = new int[MaxItems];
			itemOrigins = new Microsoft.Xna.Framework.Vector2[MaxItems];
			grabOffsets = new Microsoft.Xna.Framework.Vector2[MaxItems];
			// Loading makes the first Update call SetupRound and start the intro.
			phase = ScenePhase.Loading;

			holding = new bool[2];
			// -1 marks a hand that carries nothing.
			heldItems = new int[] { -1, -1 };
			// 40,000,000 ticks of 100 ns each is 4 seconds, more than spawnInterval, so the first
			// item spawns on the first Playing update.
			spawnTimer = new TimeSpan(40000000);
			spawnInterval = 3f;
			// Ten homes, one per item slot, matching MaxItems.
			itemHomes = new Microsoft.Xna.Framework.Vector2[] {
							new Microsoft.Xna.Framework.Vector2(100f, 123f),
							new Microsoft.Xna.Framework.Vector2(296f, 106f),
							new Microsoft.Xna.Framework.Vector2(510f, 124f),
							new Microsoft.Xna.Framework.Vector2(719f, 110f),
							new Microsoft.Xna.Framework.Vector2(913f, 125f),
							new Microsoft.Xna.Framework.Vector2(1096f, 150f),
							new Microsoft.Xna.Framework.Vector2(155f, 298f),
							new Microsoft.Xna.Framework.Vector2(348f, 284f),
							new Microsoft.Xna.Framework.Vector2(887f, 296f),
                            new Microsoft.Xna.Framework.Vector2(1066f, 322f)
						};
			jumperPhase = TimelinePhase.Waiting;
			walkerPhase = BannerPhase.Hidden;

			hitEffectOrigin = new Microsoft.Xna.Framework.Vector2(115f, 117.5f);
			spawnEffectOffset = new Microsoft.Xna.Framework.Vector2(0f, -20f);
			handOrigin = new Microsoft.Xna.Framework.Vector2(105f, 105f);

            // Both hands start at the screen centre until UpdateHands writes their tracked
            // positions.
            handPositions = new Microsoft.Xna.Framework.Vector2[] {
                new Microsoft.Xna.Framework.Vector2(640f, 360f),
                new Microsoft.Xna.Framework.Vector2(640f, 360f)
            };
            handAnimations = new Puzzles.SpriteAnimation[2];
            handReady = new bool[2];
            handAlphas = new float[] {
                            1f,
                            1f
						};
            hoveredItems = new int[] {
                            -1,
                            -1
						};
            handFlags = new bool[2];
            hands = new IPositioned[2];

			progressPosition = new Microsoft.Xna.Framework.Vector2(21f, 45f);
            restartRequested = false;
			// Each hand has its own dwell animation from a different sheet; each one is registered
			// in componentGroup, as every animation and tween here is.
			handAnimations[0] = componentGroup.Add<Puzzles.SpriteAnimation>(new Puzzles.SpriteAnimation(0.5, new NumberWords.SheetCell(0, 0), new NumberWords.ImageSource2[] {
						new NumberWords.ImageSource2(App.Strings.StringTable.Text126(), 75, 9)
					}));
			handAnimations[1] = componentGroup.Add<Puzzles.SpriteAnimation>(new Puzzles.SpriteAnimation(0.5, new NumberWords.SheetCell(0, 0), new NumberWords.ImageSource2[] {
						new NumberWords.ImageSource2(App.Strings.StringTable.Text127(), 75, 9)
					}));
            blinkPosition = new Microsoft.Xna.Framework.Vector2(437f, 152f);
            blinkAnimation = componentGroup.Add<Puzzles.SpriteAnimation>(new Puzzles.SpriteAnimation(5d, new NumberWords.ImageSource2[] {
						new NumberWords.ImageSource2(App.Strings.StringTable.Text128(), 123, 12)
					}));
            firstLoopPosition = new Microsoft.Xna.Framework.Vector2(481f, 194f);
            firstLoopBounds = new NumberWords.RectangleBox();
            firstLoopTexture = new NumberWords.TextureHolder();
            // Looping background pieces are wrapped in HoldAnimation and draw through their
            // RectangleBox and TextureHolder, which DrawBackground reads each frame.
            firstLoopAnimation = componentGroup.Add<Puzzles.HoldAnimation>(new Puzzles.HoldAnimation(new Puzzles.SpriteAnimation(firstLoopBounds, firstLoopTexture, 8d, new NumberWords.ImageSource2[] {
				new NumberWords.ImageSource2(App.Strings.StringTable.Text129(), 92, 92)
			})));
            secondLoopPosition = new Microsoft.Xna.Framework.Vector2(768f, 457f);
            secondLoopBounds = new NumberWords.RectangleBox();
            secondLoopTexture = new NumberWords.TextureHolder();
            secondLoopAnimation = componentGroup.Add<Puzzles.HoldAnimation>(new Puzzles.HoldAnimation(new Puzzles.SpriteAnimation(secondLoopBounds, secondLoopTexture, 5d, new NumberWords.ImageSource2[] {
				new NumberWords.ImageSource2(App.Strings.StringTable.Text130(), 126, 12)
			})));
            wheelPosition = new Microsoft.Xna.Framework.Vector2(1225f, 345f);
            wheelBounds = new NumberWords.RectangleBox();
            wheelTexture = new NumberWords.TextureHolder();
            // Rotation in radians passed to SpriteBatch.Draw, applied about the wheel's top-left
            // because DrawBackground uses the zero origin.
            wheelRotation = 0.44879895f;
            wheelAnimation = componentGroup.Add<Puzzles.HoldAnimation>(new Puzzles.HoldAnimation(new Puzzles.SpriteAnimation(wheelBounds, wheelTexture, 1d, new NumberWords.ImageSource2[] {
				new NumberWords.ImageSource2(App.Strings.StringTable.Text131(), 26, 26)
			})));
            jumperPoint = new NumberWords.Point2(470f, 430f);
            jumperAnimation = componentGroup.Add<Puzzles.SpriteAnimation>(new Puzzles.SpriteAnimation(4d, new NumberWords.SheetCell(0, 0), new NumberWords.ImageSource2[] {
				new NumberWords.ImageSource2(App.Strings.StringTable.Text132(), 100, MaxItems)
			}));
            // Duration and destination are set later by StartJump and EndJump; the jumper starts
            // at its rest point (470, 430), which EndJump returns it to.
            jumperTween = componentGroup.Add<NumberWords.PointTween>(new NumberWords.PointTween(jumperPoint, 0d, true));
            topPosition = new Microsoft.Xna.Framework.Vector2(485f, 4f);
            topTexture = new NumberWords.TextureHolder();
            topBounds = new NumberWords.RectangleBox();
            topAnimation = componentGroup.Add<Puzzles.HoldAnimation>(new Puzzles.HoldAnimation(new Puzzles.SpriteAnimation(topBounds, topTexture, 4d, new NumberWords.ImageSource2[] {
				new NumberWords.ImageSource2(App.Strings.StringTable.Text133(), 100, MaxItems)
			})));
            walkerPoint = new NumberWords.Point2(1280f, 490f);
            walkerTexture = new NumberWords.TextureHolder();
            walkerBounds = new NumberWords.RectangleBox();
            walkerFacesLeft = true;
            walkerAnimation = componentGroup.Add<Puzzles.HoldAnimation>(new Puzzles.HoldAnimation(new Puzzles.SpriteAnimation(walkerBounds, walkerTexture, 0.7, new NumberWords.ImageSource2[] {
				new NumberWords.ImageSource2(App.Strings.StringTable.Text134(), 20, MaxItems)
			})));
            // Eight-second walk; StartWalk picks the destination on each pass.
            walkerTween = componentGroup.Add<NumberWords.PointTween>(new NumberWords.PointTween(walkerPoint, 8d, true));
            cloudPoint = new NumberWords.Point2(-642f, 0f);
            // The clouds drift from off-screen left to x = 1280 over 50 and 35 seconds;
            // UpdateClouds closes each tween two seconds after its run length.
            cloudTween = componentGroup.Add<NumberWords.PointTween>(new NumberWords.PointTween(cloudPoint, new Microsoft.Xna.Framework.Vector2(-642f, 0f), new Microsoft.Xna.Framework.Vector2(1280f, 0f), 50d));
            secondCloudPoint = new NumberWords.Point2(-484f, 200f);
            secondCloudTween = componentGroup.Add<NumberWords.PointTween>(new NumberWords.PointTween(secondCloudPoint, new Microsoft.Xna.Framework.Vector2(-484f, 200f), new Microsoft.Xna.Framework.Vector2(1280f, 200f), 35d));
            spawnEffect = componentGroup.Add<Puzzles.SpriteAnimation>(new Puzzles.SpriteAnimation(1.1, new NumberWords.ImageSource2[] {
				new NumberWords.ImageSource2(App.Strings.StringTable.Text135(), 55, 8)
			}));
			hitEffects = new Puzzles.SpriteAnimation[2];
			hitEffectPositions = new Microsoft.Xna.Framework.Vector2[2];
			// One hit burst per hand, built from the same sheet as the spawn burst.
			for (int effect = 0; effect < 2; effect++) {
				hitEffects[effect] = componentGroup.Add<Puzzles.SpriteAnimation>(new Puzzles.SpriteAnimation(1.1, new NumberWords.ImageSource2[] {
					new NumberWords.ImageSource2(App.Strings.StringTable.Text135(), 55, 8)
				}));
			}
            introAlphas = new NumberWords.Scalar[basketCount];
            introTextures = new NumberWords.TextureHolder[basketCount];
            introBounds = new NumberWords.RectangleBox[basketCount];
            // One timeline per basket plus a trailing one-second delay, all handed to a single
            // SequenceAnimation.
            Game.IGameMenu[] steps = new Game.IGameMenu[basketCount + 1];
            for (int basket = 0; basket < basketCount; basket++)
            {
                introTextures[basket] = new NumberWords.TextureHolder();
                introAlphas[basket] = new NumberWords.Scalar();
                introBounds[basket] = new NumberWords.RectangleBox();
                Action sound;
                // Even-numbered baskets play the first intro sound and odd ones the second, so the
                // sounds alternate as the baskets appear.
                if (basket % 2 == 0)
                {
                    sound = PlayIntroSound1;
                }
                else
                {
                    sound = PlayIntroSound2;
                }
                // Each basket's step pairs a 1.1-second burst with its sound and a 1.1-second fade
                // of introAlphas from 0 to 1, so the burst and the fade cover the same time.
                steps[basket] = new Puzzles.TimelineAnimation(new NumberWords.TimedEntry[] {
							new NumberWords.TimedEntry(new Puzzles.SpriteAnimation(introBounds[basket], introTextures[basket], 1.1, new NumberWords.ImageSource2[] {
								new NumberWords.ImageSource2(App.Strings.StringTable.Text135(), 55, 8)
							})),
							new NumberWords.TimedEntry(new Puzzles.ActionTask(sound)),
							new NumberWords.TimedEntry(new NumberWords.ScalarTween(introAlphas[basket], 0f, 1f, 1.1))
					});
            }
            steps[basketCount] = new Puzzles.DelayAnimation(1d);
            introSequence = componentGroup.Add<Puzzles.SequenceAnimation>(new Puzzles.SequenceAnimation(steps));
            // The intro stays visible until its last step ends; Update's Dealing case waits for
            // that.
            introSequence.SetVisible(true);
			progressAnimation = componentGroup.Add<Puzzles.SpriteAnimation>(new Puzzles.SpriteAnimation(1.2, new NumberWords.SheetCell(0, 0), new NumberWords.ImageSource2[] {
				new NumberWords.ImageSource2(App.Strings.StringTable.Text136(), 31, 8)
			}));
			progressPoint = new NumberWords.Point2(0f, 36f);
			// Zero-duration tween whose destination TryDrop sets after each drop to move the
			// progress marker.
			progressTween = componentGroup.Add<NumberWords.PointTween>(new NumberWords.PointTween(progressPoint, 0d, true));
			itemFadeTweens = new NumberWords.ScalarTween[MaxItems];
			itemPoints = new NumberWords.Point2[MaxItems];
			itemAlphas = new NumberWords.Scalar[MaxItems];
			// Every slot gets its own Point2 and Scalar up front; spawns and removals only swap
			// these objects and never allocate new ones here.
			for (int item = 0; item < MaxItems; item++) {
				itemPoints[item] = new NumberWords.Point2();
				itemAlphas[item] = new NumberWords.Scalar();
				itemFadeTweens[item] = componentGroup.Add<NumberWords.ScalarTween>(new NumberWords.ScalarTween(itemAlphas[item], 0f, 1f, 1.1));
			}
			// Starts bound to slot 0 only as a placeholder; TryDrop sets Target before each use.
			returnTween = componentGroup.Add<NumberWords.PointTween>(new NumberWords.PointTween(itemPoints[0], 0d, true));

            // The renderers are added as child screens.
            AddScreen(itemRenderer);
            AddScreen(labelRenderer);
        }
		
        public override string ToString() {
			return App.Strings.StringTable.Text137();
        }
		
        protected override void OnInitialize() {
            base.OnInitialize();
            LoadSounds();
        }

        /// <summary>
        /// Textures load before SetupRound, and the round is laid out while SetIsLoaded is true.
        /// </summary>
        protected override void OnLoadContent() {
			SetIsLoaded(true);
            base.OnLoadContent();
            LoadTextures();
            SetupRound();
			SetIsLoaded(false);
		}

        private void LoadSounds() {
            ambientSound = Assets.Open(App.Strings.StringTable.Text138());
            introSound1 = Assets.OpenStreamed(App.Strings.StringTable.Text139());
            introSound2 = Assets.OpenStreamed(App.Strings.StringTable.Text140());
            cheerSound = Assets.OpenStreamed(App.Strings.StringTable.Text141());
            walkerSound = Assets.OpenStreamed(App.Strings.StringTable.Text142());
            grabSound = Assets.OpenStreamed(App.Strings.StringTable.Text143());
            correctSound = Assets.OpenStreamed(App.Strings.StringTable.Text144());
            wrongSound = Assets.OpenStreamed(App.Strings.StringTable.Text145());
            blinkSound = Assets.OpenStreamed(App.Strings.StringTable.Text146());
            spawnSound = Assets.OpenStreamed(App.Strings.StringTable.Text147());
        }

		/// <summary>
		/// Asset names come from the string table; all textures are loaded through the shared
		/// content manager.
		/// </summary>
		private void LoadTextures() {
			basketTexture = content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(App.Strings.StringTable.Text148());
			basketIcons[0] = content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(App.Strings.StringTable.Text149());
			basketIcons[1] = content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(App.Strings.StringTable.Text150());
			basketIcons[2] = content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(App.Strings.StringTable.Text151());
			basketIcons[3] = content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(App.Strings.StringTable.Text152());
			basketIcons[4] = content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(App.Strings.StringTable.Text153());
			// Shuffling happens after loading because it permutes the loaded icon textures among
			// the basket slots.
			ShuffleIcons();
            // The progress texture is loaded only when the bar is shown; DrawProgress and
            // AreEffectsFinished check the same flag.
            if (!hideProgress)
            {
                progressTexture = content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(App.Strings.StringTable.Text154());
            }
			backgroundTexture = content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(App.Strings.StringTable.Text155());
			groundTexture = content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(App.Strings.StringTable.Text156());
			foregroundTexture = content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(App.Strings.StringTable.Text157());
			overlayTexture = content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(App.Strings.StringTable.Text158());
			decorTexture = content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(App.Strings.StringTable.Text159());
			signTexture = content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(App.Strings.StringTable.Text160());
			cloudTexture = content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(App.Strings.StringTable.Text161());
			secondCloudTexture = content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(App.Strings.StringTable.Text162());
		}

		/// <summary>
		/// True once the spawn burst, every hit burst and, when shown, the progress animation and
		/// tween have all stopped being visible; Finishing waits on this before leaving.
		/// </summary>
		private bool AreEffectsFinished() {
			bool progressBusy = !hideProgress && (progressAnimation.IsVisible() || progressTween.IsVisible());
			bool effectsBusy = spawnEffect.IsVisible() || System.Linq.Enumerable.Any<Puzzles.SpriteAnimation>(hitEffects, effect => effect.IsVisible());
			return !(progressBusy | effectsBusy);
		}

		/// <summary>
		/// Starts the looping background pieces, the clouds and the basket intro together at the
		/// Loading-to-Dealing switch.
		/// </summary>
		private void StartIntro() {
			firstLoopAnimation.Open();
			secondLoopAnimation.Open();
			wheelAnimation.Open();
			topAnimation.Open();
			cloudTween.Open();
			secondCloudTween.Open();
			introSequence.Open();
		}

		/// <summary>
		/// The background timers advance before the phase switch, so they keep running in every
		/// phase, including the frame that leaves Loading.
		/// </summary>
		public override void Update(Microsoft.Xna.Framework.GameTime gameTime) {
			base.Update(gameTime);
            if (restartRequested)
            {
                // A restart clears the live items and spawn timer, lays out the round again and
                // spawns at once.
                itemCount = 0;
                spawnTimer = zeroTime;
                SetupRound();
                SpawnItem(input);
            }
            // Called every frame so that the looping ambient sound starts again whenever its state
            // matches the value PlayAmbient tests.
            PlayAmbient();
			HandleInput(input);
			UpdateClouds(gameTime);
			UpdateJumper(gameTime);
			UpdateWalker(gameTime);
			UpdateBlink(gameTime);
			switch (phase) {
				// Returns after the switch, so Dealing is first tested on the next Update.
				case ScenePhase.Loading:
					SetupRound();
					StartIntro();
					phase = ScenePhase.Dealing;
					return;
				case ScenePhase.Dealing:
					// Play begins only after the whole intro sequence, including its final
					// one-second delay, has finished.
					if (!introSequence.IsVisible()) {
						phase = ScenePhase.Playing;
					}
					break;
				case ScenePhase.Playing:
					UpdateHands();
					// Example: with a 60 fps frame the timer passes 3 seconds about 181 frames
					// after a reset, then resets and spawns if fewer than totalItems items are
					// live.
					if (spawnTimer.TotalSeconds > spawnInterval) {
						spawnTimer = zeroTime;
                        // itemCount counts live items, not spawned ones, so each removal frees
                        // room for another spawn; SpawnItem still ends the round when the Model is
                        // finished.
                        if (totalItems > itemCount)
                        {
                            SpawnItem(input);
                        }
					}
					// The timer advances after the check, so a reset frame still adds its elapsed
					// time.
					spawnTimer += gameTime.ElapsedGameTime;
					// Grab and drop run after the spawn, and held items move after grabbing so a
					// new grab is applied on the same frame.
					UpdateGrabbing();
                    MoveHeldItems();
					// This snapshot is taken last so that the next frame's TryGrab can see that a
					// dwell animation was visible on this frame and has since stopped.
					for (int hand = 0; hand < handReady.Length; hand++) {
						handReady[hand] = handAnimations[hand].IsVisible();
					}
					return;
				// A correct drop that finishes the round, or a spawn attempt after the Model is
				// finished, moves the scene here.
				case ScenePhase.Finishing:
					if (AreEffectsFinished()) {
						Style = Core2.Speed2.Slow;
						App.Screens2.ReplayScreen.Show(screenManager, this);
						return;
					}
					break;
			} 
		}

		private void HandleInput(Audio.KeyboardInput keyboard) {
		}

		/// <summary>
		/// Background first, then the phase layer, then the banners when focused, and registered
		/// components last, so later draws cover earlier ones.
		/// </summary>
		public override void Draw(Microsoft.Xna.Framework.GameTime gameTime) {
			DrawBackground();
			switch (phase) {
				// Baskets fade in with their intro alpha while the burst over each basket fades
				// out as 1 minus that alpha; a basket whose alpha is still 0 is drawn fully
				// transparent.
				case ScenePhase.Dealing:
					Microsoft.Xna.Framework.Vector2 introPosition;
					int basket = 0;
					for (; basket < basketCount; basket++) {
						if (introAlphas[basket].Value() > 0f) {
							introPosition.X = basketPositions[basket].X + 13f;
							introPosition.Y = basketPositions[basket].Y + 0f;
							spriteBatch.Draw(introTextures[basket].Texture(), introPosition, new Microsoft.Xna.Framework.Rectangle?(introBounds[basket].Bounds()), white * (1f - introAlphas[basket].Value()));
						}
						spriteBatch.Draw(basketTexture, basketPositions[basket], white * introAlphas[basket].Value());
						spriteBatch.Draw(basketIcons[basket], iconPositions[basket], white * introAlphas[basket].Value());
						labelRenderer.Draw(spriteBatch, labels[basket], labelPositions[basket], Microsoft.Xna.Framework.Color.White * introAlphas[basket].Value(), textScale);
					}
					break;
				// The burst frames are drawn about hitEffectOrigin, so their positions mark the
				// burst centre.
				case ScenePhase.Playing:
					DrawBaskets();
					spriteBatch.Draw(spawnEffect.CurrentFrame, spawnEffectPosition, new Microsoft.Xna.Framework.Rectangle?(spawnEffect.FrameRect), white, 0f, hitEffectOrigin, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0f);
					for (int effect = 0; effect < hitEffects.Length; effect++) {
						spriteBatch.Draw(hitEffects[effect].CurrentFrame, hitEffectPositions[effect], new Microsoft.Xna.Framework.Rectangle?(hitEffects[effect].FrameRect), white, 0f, hitEffectOrigin, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0f);
					}
					// Items are drawn after the baskets and hands after the items, so a carried
					// item stays above the baskets and below the hand.
					DrawProgress();
					DrawItems();
					DrawHands();
					break;
				default:
					break;
			} 
			if (base.IsVisibleAndFocused()) {
				screenManager.TopBanner.RenderScreen(spriteBatch);
				screenManager.BottomBanner.RenderScreen(spriteBatch);
			}
			DrawComponents(gameTime);
		}

        /// <summary>
        /// Painter's order: sky and clouds, then the looping pieces, ground, walker, overlay,
        /// jumper, then decor and top pieces, so each later sprite covers the earlier ones.
        /// </summary>
        private void DrawBackground()
        {
            spriteBatch.Draw(backgroundTexture, backgroundPosition, white);
            spriteBatch.Draw(cloudTexture, cloudPoint.Position(), white);
            spriteBatch.Draw(secondCloudTexture, secondCloudPoint.Position(), white);
            spriteBatch.Draw(secondLoopTexture.Texture(), secondLoopPosition, new Microsoft.Xna.Framework.Rectangle?(secondLoopBounds.Bounds()), white);
            spriteBatch.Draw(wheelTexture.Texture(), wheelPosition, new Microsoft.Xna.Framework.Rectangle?(wheelBounds.Bounds()), white, wheelRotation, origin, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0f);
            spriteBatch.Draw(groundTexture, groundPosition, white);
            spriteBatch.Draw(foregroundTexture, foregroundPosition, white);
            // walkerEffects flips the walker on passes to the right, set by StartWalk.
            spriteBatch.Draw(walkerTexture.Texture(), walkerPoint.Position(), new Microsoft.Xna.Framework.Rectangle?(walkerBounds.Bounds()), white, 0f, origin, 1f, walkerEffects, 0f);
            spriteBatch.Draw(overlayTexture, overlayPosition, white);
            spriteBatch.Draw(jumperAnimation.CurrentFrame, jumperPoint.Position(), new Microsoft.Xna.Framework.Rectangle?(jumperAnimation.FrameRect), white);
            spriteBatch.Draw(decorTexture, decorPosition, white);
            spriteBatch.Draw(signTexture, signPosition, white);
            spriteBatch.Draw(topTexture.Texture(), topPosition, new Microsoft.Xna.Framework.Rectangle?(topBounds.Bounds()), white);
            spriteBatch.Draw(blinkAnimation.CurrentFrame, blinkPosition, new Microsoft.Xna.Framework.Rectangle?(blinkAnimation.FrameRect), white);
            spriteBatch.Draw(firstLoopTexture.Texture(), firstLoopPosition, new Microsoft.Xna.Framework.Rectangle?(firstLoopBounds.Bounds()), white);
        }

        private void DrawHands()
        {
            // A hand with no tracked object this frame is skipped; its alpha comes from
            // ComputeScale.
            for (int i = 0; i < handPositions.Length; i++)
            {
                if (hands[i] != null)
                {
                    // handOrigin (105, 105) makes handPositions the point the sprite is drawn
                    // about, not its top-left corner.
                    spriteBatch.Draw(handAnimations[i].CurrentFrame, handPositions[i], new Microsoft.Xna.Framework.Rectangle?
                                (handAnimations[i].FrameRect), Microsoft.Xna.Framework.Color.White * handAlphas[i], 0f, handOrigin, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0f);
                }
            }
        }

        private void DrawBaskets()
        {
            for (int i = 0; i < basketCount; i++)
            {
                spriteBatch.Draw(basketTexture, basketPositions[i], white);
                spriteBatch.Draw(basketIcons[i], iconPositions[i], white);
                labelRenderer.Draw(spriteBatch, labels[i], labelPositions[i], textColor, textScale);
            }
        }

        private void DrawItems()
        {
            // Only live slots below itemCount are drawn, and a slot is skipped while SpawnItem is
            // still filling it.
            for (int i = 0; i < itemCount; i++)
            {
                if (!itemHidden[i])
                {
                    // Items are drawn about itemOrigins, which is half the measured text size,
                    // scaled by itemScales and faded by their alpha Scalar.
                    itemRenderer.Draw(spriteBatch, itemTexts[i], itemPoints[i].Position(), textColor * itemAlphas[i].Value(), 0f, itemOrigins[i], itemScales[i], Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0f);
                }
            }
        }

        private void DrawProgress()
        {
            // With the bar hidden its texture is never loaded, so this early return is required.
            if (hideProgress) return;

            spriteBatch.Draw(progressTexture, progressPosition, white);
            spriteBatch.Draw(progressAnimation.CurrentFrame, progressPoint.Position(), new Microsoft.Xna.Framework.Rectangle?(progressAnimation.FrameRect), white);
        }

		/// <summary>
		/// Restarts the looping ambient sound.
		/// </summary>
		protected override void Services() {
			PlayAmbient();
		}
		
		/// <summary>
		/// Stops every instance of the ambient sound.
		/// </summary>
		protected override void Content() {
			StopAmbient();
		}
		
		/// <summary>
		/// The two intro sounds are played by the per-basket intro steps; like the other Play
		/// methods they do nothing when sound is disabled in settings.
		/// </summary>
		private void PlayIntroSound1() {
			if (!Audio.Settings2.SoundEnabled()) {
				return;
			}
			introSound1.Play(false, 0.2f, 0f);
		}
		
		private void PlayIntroSound2() {
			if (!Audio.Settings2.SoundEnabled()) {
				return;
			}
			introSound2.Play(false, 0.2f, 0f);
		}
		
		private void PlayGrabSound() {
			if (Audio.Settings2.SoundEnabled()) {
				grabSound.Play(false, 0.6f, 0f);
			}
		}
		
		/// <summary>
		/// Starts the ambient sound looped at half volume, only when sound is enabled and its State
		/// equals the value compared here, so calling it every frame does not stack instances.
		/// </summary>
		private void PlayAmbient() {
			if (Audio.Settings2.SoundEnabled() && ambientSound.State == Audio.ScreenMode.Borderless) {
				ambientSound.Play(true, 0.5f, 0f);
			}
		}
		
		private void StopAmbient() {
			ambientSound.StopAll();
		}
		
		private void PlayBlinkSound() {
			if (Audio.Settings2.SoundEnabled()) {
				blinkSound.Play(false, 0.5f, 0f);
			}
		}
		
		private void PlaySpawnSound() {
			if (Audio.Settings2.SoundEnabled()) {
				spawnSound.Play(false, 0.3f, 0f);
			}
		}
		
		/// <summary>
		/// A correct drop plays the correct sound and the cheer together; PlayWrongSound also plays
		/// the cheer.
		/// </summary>
		private void PlayCorrectSound() {
			if (Audio.Settings2.SoundEnabled()) {
				correctSound.Play(false, 1f, 0f);
				cheerSound.Play(false, 1f, 0f);
			}
		}
		
		private void PlayWrongSound() {
			if (Audio.Settings2.SoundEnabled()) {
				wrongSound.Play(false, 0.8f, 0f);
				cheerSound.Play(false, 1f, 0f);
			}
		}
		
		private void PlayWalkerSound() {
			if (Audio.Settings2.SoundEnabled()) {
				walkerSound.Play(false, 0.6f, 0f);
			}
		}

        /// <summary>
        /// Each Playing frame takes hand i from Input.Tiles() and lets ComputeScale write that
        /// hand's position and alpha through the ref arguments.
        /// </summary>
        private void UpdateHands()
        {
            for (int i = 0; i < hands.Length; i++)
            {
                hands[i] = Input.Tiles()[i];
                Input.Scoring().ComputeScale(i, hands[i], ref handPositions[i], ref handAlphas[i]);
            }
        }

        /// <summary>
        /// Lets TryGrab refuse an item that the other hand is already carrying.
        /// </summary>
        private bool IsHeldByOtherHand(int hand, int item)
        {
            for (int i = 0; i < heldItems.Length; i++)
            {
                if (i != hand && heldItems[i] == item)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Strict comparisons, so a point exactly on the box edge is outside; example: position
        /// (100, 123), size (150, 150) contains (101, 124) but not (250, 200).
        /// </summary>
        private static bool Contains(Microsoft.Xna.Framework.Vector2 position, Microsoft.Xna.Framework.Vector2 size, Microsoft.Xna.Framework.Vector2 point)
        {
            return position.X < point.X && point.X < position.X + size.X && position.Y < point.Y && point.Y < position.Y + size.Y;
        }

        /// <summary>
        /// For each hand, grab runs before drop, so an item grabbed this frame is tested against
        /// the baskets at once.
        /// </summary>
        private void UpdateGrabbing()
        {
            for (int i = 0; i < hands.Length; i++)
            {
                TryGrab(i);
                TryDrop(i);
            }
        }

        /// <summary>
        /// Dwell to grab: entering an item's box starts the hand's dwell animation and records the
        /// item as hovered; the grab happens on the first frame after the animation stops, provided
        /// the hand stayed on the same item and the other hand is not carrying it.
        /// </summary>
        private void TryGrab(int hand)
        {
            // A carrying hand and a hand that is not tracked do nothing here.
            if (holding[hand] || hands[hand] == null)
            {
                return;
            }
            for (int item = 0; item < itemCount; item++)
            {
                if (Contains(itemPoints[item].Position(), itemSize, handPositions[hand]))
                {
                    // handReady true with the animation now not visible means the dwell ended
                    // since the last frame.
                    if (handReady[hand] && !handAnimations[hand].IsVisible() && hoveredItems[hand] == item && !IsHeldByOtherHand(hand, item))
                    {
                        PlayGrabSound();
                        holding[hand] = true;
                        heldItems[hand] = item;
                        // Storing the offset keeps the item's corner where it was relative to the
                        // hand, so it does not jump under the hand's point.
                        grabOffsets[item] = itemPoints[item].Position() - handPositions[hand];
                    }
                    else if (!handAnimations[hand].IsVisible() || hoveredItems[hand] != item)
                    {
                        // The dwell restarts if it is not running or the hand moved to a different
                        // item; hoveredItems then points at the new item.
                        handAnimations[hand].Open();
                        hoveredItems[hand] = item;
                    }
                }
                else
                {
                    // Leaving the hovered item's box resets the dwell, but hoveredItems keeps the
                    // item index until a drop clears it.
                    if (hoveredItems[hand] == item)
                    {
                        handAnimations[hand].ResetPlayback();
                    }
                }
            }
        }

        /// <summary>
        /// Tests the carrying hand against each basket's drop zone; release happens only over a
        /// basket, so a hand that stops elsewhere keeps carrying its item.
        /// </summary>
        private void TryDrop(int hand)
        {
            if (!holding[hand])
            {
                return;
            }
            // Worked zone: 280 x 216 minus 10 on each side gives 260 x 216, and then X shrinks by
            // 105 - 30 = 75 to 185; the zone starts 10 pixels right of the basket's corner.
            Microsoft.Xna.Framework.Vector2 basketSize = new Microsoft.Xna.Framework.Vector2(280f, 216f);
            Microsoft.Xna.Framework.Vector2 margin = new Microsoft.Xna.Framework.Vector2(10f, 0f);
            Microsoft.Xna.Framework.Vector2 dropSize = basketSize - margin * 2f;
            dropSize.X -= handOrigin.X - 30f;
            // The hand point is shifted by (-105, -85), the handOrigin with DropOffset taken from
            // Y; example: a hand at (500, 600) tests point (395, 515).
            Microsoft.Xna.Framework.Vector2 dropPoint = handPositions[hand];
            dropPoint.X -= handOrigin.X;
            dropPoint.Y -= handOrigin.Y - DropOffset;
            for (int basket = 0; basket < basketCount; basket++)
            {
                if (Contains(basketPositions[basket] + margin, dropSize, dropPoint))
                {
                    // Release happens for a correct or a wrong basket alike.
                    holding[hand] = false;
                    if (heldItems[hand] != -1 && itemTargets[heldItems[hand]] == basket)
                    {
                        PlayCorrectSound();
                        Model.SetRotation(true);
                        ShowFeedback();
                        // ReplayScreen.IsFinished reports whether the round is complete; once it is, Update
                        // waits in Finishing until the effects stop.
                        if (App.Screens2.ReplayScreen.IsFinished(input, Model))
                        {
                            phase = ScenePhase.Finishing;
                        }
                        // The burst is centred on the basket: its corner plus (140, 108).
                        hitEffectPositions[hand] = basketPositions[basket] + basketSize / 2f;
                        hitEffects[hand].Open();
                        // RemoveItem may move the last live item into this slot and remap
                        // heldItems, so it runs after every use of heldItems[hand] in this branch.
                        RemoveItem(heldItems[hand]);
                    }
                    else if (heldItems[hand] != -1 && itemTargets[heldItems[hand]] != basket)
                    {
                        PlayWrongSound();
                        Model.SetRotation(false);
                        // A wrong drop sends the item back to its home over half a second; the
                        // item stays live and can be grabbed again.
                        returnTween.Target = itemPoints[heldItems[hand]];
                        returnTween.Duration = 0.5;
                        returnTween.Destination = itemHomes[heldItems[hand]];
                        returnTween.Open();
                    }
                    if (!hideProgress)
                    {
                        if (progressTween.IsVisible())
                        {
                            progressTween.Close();
                        }
                        progressTween.Duration = 1.2;
                        // The marker's X is 1100 times the Model's progress fraction; example:
                        // progress 3 of 10 moves it to x = 330, keeping its current Y.
                        progressTween.Destination = new Microsoft.Xna.Framework.Vector2(1100f * ((float)Model.Progress() / (float)Model.Count()), progressPoint.Y());
                        progressTween.Open();
                    }
                    // Clearing both values lets this hand start a fresh dwell on its next hover.
                    heldItems[hand] = -1;
                    hoveredItems[hand] = -1;
                }
            }
        }

        /// <summary>
        /// Removes a placed item by swapping its slot with the last live slot (itemCount after the
        /// decrement), so the live items always occupy slots 0..itemCount-1. Every per-item array
        /// must be swapped here, or an item's text, position, target and fade would come apart;
        /// heldItems is remapped too, so another hand holding the moved last item follows it to
        /// its new slot.
        /// </summary>
        private void RemoveItem(int item)
        {
            // Precondition: item is a live slot below the old itemCount; after the decrement
            // itemCount names the slot being vacated.
            itemCount--;
            Core2.RandomUtil.Swap<string>(ref itemTexts[itemCount], ref itemTexts[item]);
            Core2.RandomUtil.Swap<NumberWords.Point2>(ref itemPoints[itemCount], ref itemPoints[item]);
            Core2.RandomUtil.Swap<float>(ref itemScales[itemCount], ref itemScales[item]);
            Core2.RandomUtil.Swap<NumberWords.ScalarTween>(ref itemFadeTweens[itemCount], ref itemFadeTweens[item]);
            Core2.RandomUtil.Swap<NumberWords.Scalar>(ref itemAlphas[itemCount], ref itemAlphas[item]);
            // Homes are swapped too, so the removed item's home lands in the slot the next
            // SpawnItem uses, and the next item appears where this one was.
            Core2.RandomUtil.Swap<Microsoft.Xna.Framework.Vector2>(ref itemHomes[itemCount], ref itemHomes[item]);
            Core2.RandomUtil.Swap<int>(ref itemTargets[itemCount], ref itemTargets[item]);
            Core2.RandomUtil.Swap<Microsoft.Xna.Framework.Vector2>(ref itemOrigins[itemCount], ref itemOrigins[item]);
            Core2.RandomUtil.Swap<Microsoft.Xna.Framework.Vector2>(ref grabOffsets[itemCount], ref grabOffsets[item]);
            for (int hand = 0; hand < heldItems.Length; hand++)
            {
                if (heldItems[hand] == itemCount)
                {
                    heldItems[hand] = item;
                }
            }
        }

        /// <summary>
        /// Each carried item is pinned to its hand plus the offset captured at the grab, so it
        /// follows the hand frame by frame.
        /// </summary>
        private void MoveHeldItems()
        {
            for (int i = 0; i < hands.Length; i++)
            {
                if (holding[i])
                {
                    itemPoints[heldItems[i]].SetPosition(handPositions[i] + grabOffsets[heldItems[i]]);
                }
            }
        }

		/// <summary>
		/// Every 20 seconds of game time it plays the blink sound and restarts the blink animation.
		/// </summary>
		private void UpdateBlink(Microsoft.Xna.Framework.GameTime gameTime) {
			blinkTime += gameTime.ElapsedGameTime;
			if (blinkTime.TotalSeconds > 20.0) {
				PlayBlinkSound();
				blinkAnimation.Open();
				blinkTime = zeroTime;
			}
		}
		
		/// <summary>
		/// The two cloud counters run on their own; each closes its tween after 52 or 37 seconds,
		/// two seconds past its 50- or 35-second drift.
		/// </summary>
		private void UpdateClouds(Microsoft.Xna.Framework.GameTime gameTime) {
			cloudTime += gameTime.ElapsedGameTime;
			secondCloudTime += gameTime.ElapsedGameTime;
			if (cloudTime.TotalSeconds > 52.0) {
				cloudTween.Close();
				cloudTime = zeroTime;
			}
			if (secondCloudTime.TotalSeconds > 37.0) {
				secondCloudTween.Close();
				secondCloudTime = zeroTime;
			}
		}

		/// <summary>
		/// A four-step cycle gated by jumperPhase, so each step fires once per cycle: at 41 s the
		/// jumper moves to (340, 380), at 41.5 s its sheet plays, at 45.4 s it moves back, and at
		/// 46 s the counter and phase reset.
		/// </summary>
		private void UpdateJumper(Microsoft.Xna.Framework.GameTime gameTime) {
			jumperTime += gameTime.ElapsedGameTime;
			if (jumperTime.TotalSeconds > 41.0 && jumperPhase == TimelinePhase.Waiting) {
				StartJump();
				jumperPhase = TimelinePhase.Step1;
			}
			if (jumperTime.TotalSeconds > 41.5 && jumperPhase == TimelinePhase.Step1) {
				jumperAnimation.Open();
				jumperTween.Close();
				jumperPhase = TimelinePhase.Step2;
			}
			if (jumperTime.TotalSeconds > 45.400001525878906 && jumperPhase == TimelinePhase.Step2) {
				EndJump();
				jumperPhase = TimelinePhase.Step3;
			}
			if (jumperTime.TotalSeconds > 46.0 && jumperPhase == TimelinePhase.Step3) {
				jumperTime = zeroTime;
				jumperTween.Close();
				jumperPhase = TimelinePhase.Waiting;
			}
		}

        /// <summary>
        /// Steps of the jumper cycle; each value is set once the matching time threshold passes.
        /// </summary>
        private enum TimelinePhase
        {
            Waiting = 0,

            Step1 = 1,

            Step2 = 2,

            Step3 = 3,
        }

		/// <summary>
		/// Half-second move out to the jump point; EndJump mirrors it back to the rest point.
		/// </summary>
		private void StartJump() {
			jumperTween.Duration = 0.5;
			jumperTween.Destination = new Microsoft.Xna.Framework.Vector2(340f, 380f);
			jumperTween.Open();
		}

		private void EndJump() {
			jumperTween.Duration = 0.5;
			jumperTween.Destination = new Microsoft.Xna.Framework.Vector2(470f, 430f);
			jumperTween.Open();
		}

		/// <summary>
		/// At 31 s the walker starts an eight-second walk with its sound; at 39 s the animation is
		/// closed and the counter resets, so walks repeat every 39 seconds.
		/// </summary>
		private void UpdateWalker(Microsoft.Xna.Framework.GameTime gameTime) {
			walkerTime += gameTime.ElapsedGameTime;
			if (walkerTime.TotalSeconds > 31.0 && walkerPhase == BannerPhase.Hidden) {
				StartWalk();
				walkerPhase = BannerPhase.Shown;
				walkerAnimation.Open();
				PlayWalkerSound();
			}
			if (walkerTime.TotalSeconds > 39.0 && walkerPhase == BannerPhase.Shown) {
				walkerTime = zeroTime;
				walkerPhase = BannerPhase.Hidden;
				walkerAnimation.Close();
			}
		}

        /// <summary>
        /// Whether the walker is on its walk in the current cycle.
        /// </summary>
        private enum BannerPhase
        {
            Hidden = 0,

            Shown = 1,
        }

		/// <summary>
		/// Directions alternate: the first walk heads left to x = -150 unflipped, the next goes
		/// right to x = 1280 flipped horizontally, and so on; Y is kept from the walker's current
		/// point.
		/// </summary>
		private void StartWalk() {
			if (walkerFacesLeft) {
				walkerTween.Destination = new Microsoft.Xna.Framework.Vector2(-150f, walkerPoint.Y());
				walkerTween.Open();
				walkerEffects = Microsoft.Xna.Framework.Graphics.SpriteEffects.None;
			} else {
				walkerTween.Destination = new Microsoft.Xna.Framework.Vector2(1280f, walkerPoint.Y());
				walkerTween.Open();
				walkerEffects = Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipHorizontally;
			}
			walkerFacesLeft = !walkerFacesLeft;
		}

        /// <summary>
        /// Adds the string-table label through Input after each correct drop.
        /// </summary>
        private void ShowFeedback()
        {
            Input.AddLabel(App.Strings.StringTable.Text031());
        }

        /// <summary>
        /// Fills the next free slot from the Model's current item, scaling its text to fit the item
        /// box and fading it in at its home with a spawn burst; if the Model has no item or the
        /// round is finished, it switches to Finishing instead.
        /// </summary>
        private void SpawnItem(Audio.KeyboardInput keyboard)
        {
            PlaySpawnSound();
            Model.Start();
            if (Model.Model() == null || App.Screens2.ReplayScreen.IsFinished(keyboard, Model))
            {
                phase = ScenePhase.Finishing;
                return;
            }
            // The slot is hidden while its fields are filled and shown again at the end of the
            // method.
            itemHidden[itemCount] = true;
            int item = itemCount;
            itemCount++;
            itemTexts[item] = ((ContentItem)Model.Model()).Content();
            itemRenderer.Preload(itemTexts[item]);
            Microsoft.Xna.Framework.Vector2 size = itemRenderer.Measure(itemTexts[item]);
            // The scale never enlarges text and shrinks it to fit the larger overflow; example:
            // text measuring 300 x 120 against 150 x 150 gives max(1, 0.8) and max(1, 2), so the
            // scale is 1 / 2 = 0.5.
            itemScales[item] = 1f / Math.Max(Math.Max(1f, size.Y / itemSize.Y), Math.Max(1f, size.X / itemSize.X));
            itemOrigins[item] = size / 2f;
            itemPoints[item].SetPosition(itemHomes[item]);
            itemAlphas[item].SetValue(0f);
            // The burst is drawn 20 pixels above the item's home.
            spawnEffectPosition = itemHomes[item] + spawnEffectOffset;
            // ResetAlphas may have replaced this slot's Scalar, so the fade tween is pointed at
            // the current one before opening.
            itemFadeTweens[item].SetScalar(itemAlphas[item]);
            itemFadeTweens[item].Open();
            spawnEffect.Open();
            // The target basket index is stored here and compared with the drop basket in TryDrop.
            itemTargets[item] = Model.Model().Index();
            itemHidden[item] = false;
        }

        /// <summary>
        /// Counts come first because layout uses basketCount, and labels after baskets because
        /// label positions are offsets from basketPositions.
        /// </summary>
        private void SetupRound()
        {
            totalItems = Model.Count();
            basketCount = Model.Choices().Count;
            LayoutBaskets();
            LayoutLabels();
            ResetAlphas();
            ShuffleHomes();
        }

        private void ShuffleHomes()
        {
            Core2.RandomUtil.Shuffle<Microsoft.Xna.Framework.Vector2>(itemHomes);
        }

        /// <summary>
        /// Gives the first totalItems slots new zero Scalars, so items start invisible until their
        /// fade runs; SpawnItem rebinds the fade tweens to these objects.
        /// </summary>
        private void ResetAlphas()
        {
            for (int i = 0; i < totalItems; i++)
            {
                itemAlphas[i] = new NumberWords.Scalar(0f);
            }
        }

        /// <summary>
        /// Spaces baskets evenly across 1280 pixels using integer division; example: 5 baskets give
        /// step 1280 / 6 = 213, centres at 213, 426, 639, 852 and 1065, and X positions 140 less
        /// than each centre.
        /// </summary>
        private void LayoutBaskets()
        {
            float x = 0f;
            float step = 1280 / (basketCount + 1);
            x += step;
            for (int i = 0; i < basketCount; i++)
            {
                basketPositions[i].X = x - 140f;
                basketPositions[i].Y = 504f;
                iconPositions[i].X = basketPositions[i].X + 48f;
                iconPositions[i].Y = 575f;
                x += step;
            }
        }

        /// <summary>
        /// Fits each label into labelArea, takes the smallest fit as the shared scale, then centres
        /// each scaled label; example: labels 370 x 40 and 100 x 30 fit at 0.5 and 1.85, so
        /// textScale is 0.5, and the second label becomes 50 x 15, placed at basket + (111.5, 150).
        /// </summary>
        private void LayoutLabels()
        {
            Microsoft.Xna.Framework.Vector2[] sizes = new Microsoft.Xna.Framework.Vector2[basketCount];
            float[] scales = new float[basketCount];
            for (int i = 0; i < basketCount; i++)
            {
                labels[i] = Model.Choices()[i].Text();
                sizes[i] = labelRenderer.Measure(labels[i]);
                float widthScale = labelArea.Width / sizes[i].X;
                float heightScale = labelArea.Height / sizes[i].Y;
                scales[i] = Math.Min(widthScale, heightScale);
            }
            textScale = System.Linq.Enumerable.Min(scales);
            for (int i = 0; i < basketCount; i++)
            {
                sizes[i] = sizes[i] * textScale;
                labelPositions[i].X = basketPositions[i].X + labelArea.X + (labelArea.Width - sizes[i].X) / 2f;
                labelPositions[i].Y = basketPositions[i].Y + labelArea.Y + (labelArea.Height - sizes[i].Y) / 2f;
            }
        }

        /// <summary>
        /// Swaps each of the five icon slots with a randomly chosen slot, which may be the same
        /// slot, so the icons end up in a random order.
        /// </summary>
        private void ShuffleIcons()
        {
            for (int i = 0; i < 5; i++)
            {
                int other = random.Next(0, 5);
                Core2.RandomUtil.Swap<Microsoft.Xna.Framework.Graphics.Texture2D>(ref basketIcons[i], ref basketIcons[other]);
            }
        }

        /// <summary>
        /// Scene states in the order Update moves through them.
        /// </summary>
        private enum ScenePhase
        {
            Loading = 0,

            Dealing = 1,

            Playing = 2,

            Finishing = 3,
        }

    }
}
