/*
 * Runs a timed sorting screen: items spawn on a lane at the left, ride across a tilting left plank
 * and a tilting right plank, and then either travel along the row of their answer box or fall off
 * the bottom. Update advances the scenery timers and reads the two input angles. It then eases
 * each plank toward the centre of the sector its angle lies in, moves every item through its
 * RowState legs, and spawns the next model item once its delay has passed. Per-item data lives in
 * parallel lists indexed by item slot, which SpawnItem and RemoveItem keep aligned, and Draw reads
 * the same lists back to front. Content loads on a queued task that loads textures, lays out the
 * choices and lane sectors from the model, and then queues the first item, so laneCount and the
 * sector tables are set before any item exists.
 */
#region --- using ---

using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using App.Screens2;
using App.Strings;
using Audio;
using Core2;
using Game;
using NumberWords;
using Puzzles;
using Operation = Audio.Operation;

#endregion

namespace Core
{
	/// <summary>
	/// Model, from the base class, supplies the lane count, the choices, the item count, the item
	/// queue and the answer results used throughout this screen.
	/// </summary>
	internal class GameScreen2 : global::Puzzles.GameScreen2<ChoiceGroup>
	{

		#region --- constant

		/// <summary>
		/// π radians. The left plank is drawn with rotation -angle + HalfTurn, so its resting angle
		/// of π draws unrotated.
		/// </summary>
		private const Single HalfTurn          = MathHelper.Pi;
		/// <summary>
		/// Seconds into the actor cycle after which the actor slides in. UpdateActor sends it back
		/// out once the cycle passes 34 seconds and then restarts the cycle.
		/// </summary>
		private const Single ActorSlideStart   = 33f;
		/// <summary>
		/// Seconds between restarts of the cloud flyover in UpdateFlyovers.
		/// </summary>
		private const Single CloudInterval     = 108f;
		/// <summary>
		/// Seconds between restarts of the bird flyover in UpdateFlyovers.
		/// </summary>
		private const Single BirdInterval      = 74f;
		/// <summary>
		/// Seconds between restarts of the character animation in UpdateCharacter.
		/// </summary>
		private const Single CharacterInterval = 5f;
		/// <summary>
		/// Items ride 15 pixels above a lane's Y, both when they spawn and when they exit or fall
		/// along a row.
		/// </summary>
		private const Single LaneOffset        = 15f;
		/// <summary>
		/// Half-width in radians (about 15 degrees) of the window around a sector centre within
		/// which a plank counts as pointing at that sector. Both ends of the window are exclusive.
		/// </summary>
		private const Single SectorTolerance   = 0.2617994f;

		/// <summary>
		/// Update only reads input, eases the planks, moves items and spawns new ones while the
		/// phase is Running.
		/// </summary>
		private enum GamePhase
		{
			Running,
			Paused,
		}

		/// <summary>
		/// Legs of an item's path: Entering along its lane, Carrying across the left plank,
		/// Returning across the gap, Sliding across the right plank, then Exiting along the answer
		/// row on success or Leaving downward on a miss.
		/// </summary>
		private enum RowState
		{
			Entering,
			Carrying,
			Returning,
			Sliding,
			Exiting,
			Leaving,
		}

		private readonly TimeSpan zero = TimeSpan.Zero;
		private readonly Color    tint = Color.White;
		/// <summary>
		/// Lane draw positions, with index 0 as the top lane. Exit and fall rows always take their
		/// Y from this three-lane table, whatever laneCount is.
		/// </summary>
		private Vector2[] threeLanes = new Vector2[]
							 {
								new Vector2( 0f, 227f ),
								new Vector2( 0f, 442f ),
								new Vector2( 0f, 659f ),
							 };
		/// <summary>
		/// The two-lane layout reuses the first two Y values of the three-lane layout.
		/// </summary>
		private Vector2[] twoLanes = new Vector2[]
							 {
								new Vector2( 0f, 227f ),
								new Vector2( 0f, 442f ),
							 };
		/// <summary>
		/// The single lane sits at the middle Y of the three-lane layout.
		/// </summary>
		private Vector2 oneLane = new Vector2( 0f, 442f );

		private readonly Color choiceTextColor = new Color( 241, 240, 241 );

		/// <summary>
		/// Both renderers are added as sub screens in the constructor. itemText draws each item's
		/// label and choiceText draws the box labels.
		/// </summary>
		private readonly TextureTextRenderer itemText   = new TextureTextRenderer( Operation.Compare );
		private readonly TextureTextRenderer choiceText = new TextureTextRenderer( Operation.Compare );

		private readonly Random random = new Random();

		/// <summary>
		/// Box centres, drawn with boxOrigin or emptyBoxOrigin as the origin. Indices match
		/// choiceAreas, boxSequences and the exit rows.
		/// </summary>
		private Vector2[] boxPositions = new Vector2[]
							 {
								new Vector2( 1124f, 140f ),
								new Vector2( 1088f, 353f ),
								new Vector2( 1068f, 573f ),
							 };
		private Vector2 boxOrigin = new Vector2( 148.5f, 72.5f );
		/// <summary>
		/// Set by SetupChoices: true for each box index that holds a choice.
		/// </summary>
		private Boolean[] boxVisible = new Boolean[ 3 ];

		private Vector2           emptyBoxOrigin      = new Vector2( 127.5f,  96f );
		/// <summary>
		/// Rectangles that each choice label is scaled to fit and centred in, indexed by
		/// Choice.Index.
		/// </summary>
		private Rectangle[]       choiceAreas         = new Rectangle[]
										{
											new Rectangle( 1000, 107, 232, 99 ),
											new Rectangle(  963, 320, 232, 99 ),
											new Rectangle(  943, 541, 232, 99 ),
										};
		/// <summary>
		/// True for box indices with no choice. SetupChoices resets all three to true and clears
		/// the ones that get a choice.
		/// </summary>
		private Boolean[]         boxEmpty            = new Boolean[ 3 ];
		private String[]          choiceTexts         = new String[] { StringTable.Text163(), StringTable.Text163(), StringTable.Text163(), };
		private Vector2[]         choiceTextPositions = new Vector2[] { Vector2.Zero, Vector2.Zero, Vector2.Zero, };
		private Single            choiceTextScale     = 1f;
		private Boolean[]         choiceTextVisible   = new Boolean[ 3 ];

		/// <summary>
		/// Points the planks turn about. Items on a plank are rotated about the same point, so they
		/// stay on the drawn plank.
		/// </summary>
		private Vector2 leftPivot  = new Vector2( 470f, 472f );
		private Vector2 rightPivot = new Vector2( 690f, 472f );
		/// <summary>
		/// Number of lanes and plank sectors, replaced from Model.Value in SetupChoices. DrawLanes
		/// and SpawnItem handle 1, 2 or 3, and the sector arrays hold laneCount + 1 boundaries.
		/// </summary>
		private Int32   laneCount  = 3;

		/// <summary>
		/// Unrotated plank centres. Item legs run from 166 pixels before to 166 pixels past these
		/// points, which is the same half length used as the plank texture origin.
		/// </summary>
		private Vector2 leftPlankPosition  = new Vector2( 314f, 477.5f );
		private Vector2 rightPlankPosition = new Vector2( 846f, 477.5f );

		/// <summary>
		/// Current plank angles in radians, eased toward the input each frame. The left plank rests
		/// at π and the right plank at 0.
		/// </summary>
		private Single leftPlankAngle = MathHelper.Pi;
		private Single rightPlankAngle;

		/// <summary>
		/// Raw angles written by offsetAdjuster in ReadInput. The left one starts at π to match the
		/// left plank's rest angle.
		/// </summary>
		private Single leftInputAngle = MathHelper.Pi;
		private Single rightInputAngle;

		/// <summary>
		/// Ascending sector boundaries built by SetupChoices. Sector k spans from entry k to entry
		/// k + 1, and the left boundaries are the right ones shifted by π.
		/// </summary>
		private Single[] leftSectors  = new Single[ 4 ];
		private Single[] rightSectors = new Single[ 4 ];

		/// <summary>
		/// Fraction of the remaining gap to the target sector centre that OnDispose closes on each
		/// call.
		/// </summary>
		private Single snapFactor = 0.1f;

		/// <summary>
		/// Where the splash animation is drawn for the top, middle and bottom rows.
		/// </summary>
		private readonly Vector2 splashPositionTop    = new Vector2( 969f,  87f );
		private readonly Vector2 splashPositionMiddle = new Vector2( 961f, 302f );
		private readonly Vector2 splashPositionBottom = new Vector2( 937f, 522f );

		#endregion


		#region --- variable

		/// <summary>
		/// Lets the first Update start the looping scenery exactly once.
		/// </summary>
		private Boolean animationsStarted;

		private Sprite background;
		private Sprite foreground;
		private Sprite pivotSprite;

		private ActionSequence characterSequence;
		private ActionSequence bubbleSequence;
		private ActionSequence idleSequence;
		private ActionSequence upperFlagSequence;
		private ActionSequence lowerFlagSequence;
		private ActionSequence decorSequence;
		private ActionSequence[] boxSequences;

		private Icon cloudIcon;
		private Icon birdIcon;
		private Icon[] driftIcons;

		private Actor actor;

		private Texture2D laneTexture;
		private Texture2D lastLaneTexture;
		private Texture2D sittingTexture;
		private Texture2D crouchingTexture;
		private Texture2D lyingTexture;
		private Texture2D jumpingTexture;
		private Texture2D fallingTexture;
		private Texture2D emptyBoxTexture;
		private Texture2D boxTexture;
		private Texture2D leftPlankTexture;
		private Texture2D rightPlankTexture;
		private Texture2D carrierTexture;

		private GamePhase phase;

		/// <summary>
		/// Obtained from Input.Bounds() in OnInitialize and used by ReadInput to fill both input
		/// angles.
		/// </summary>
		private IOffsetAdjustable offsetAdjuster;

		/// <summary>
		/// Per drift icon: time since its last turn, seconds between turns, the direction of the
		/// last motion started, the duration of each crossing after the first, and the X targets at
		/// the right and left edges.
		/// </summary>
		private TimeSpan[] driftElapsed;
		private Single[]   driftIntervals;
		private Boolean[]  driftHeadingRight;
		private Double[]   driftDurations;
		private Single[]   driftRightX;
		private Single[]   driftLeftX;

		/// <summary>
		/// Number of live items. Every per-item list holds exactly this many entries.
		/// </summary>
		private Int32 itemCount;
		/// <summary>
		/// Seconds to wait before spawning the queued item, taken from that item's Scale() in
		/// PrepareNextItem.
		/// </summary>
		private Single nextItemDelay;

		/// <summary>
		/// Chosen from the three splash positions when an item misses on the right plank.
		/// </summary>
		private Vector2 splashPosition;
		private IGameMenu splashAnimation;
		private TextureHolder splashTexture = new TextureHolder();
		private RectangleBox splashFrame = new RectangleBox();

		/// <summary>
		/// Per pose, the offset applied when placing the label on an item.
		/// </summary>
		private readonly Dictionary<Pose, Vector2> textOffsets;
		/// <summary>
		/// Per pose, the width and height of the box the item label is scaled to fit.
		/// </summary>
		private readonly Dictionary<Pose, Vector2> textBounds;

		/// <summary>
		/// Shared shrink and spin tweens for the item that most recently failed on each side. Each
		/// failure restarts them.
		/// </summary>
		private ScalarTween leftShrinkTween;
		private ScalarTween leftSpinTween;
		private ScalarTween rightShrinkTween;
		private ScalarTween rightSpinTween;

		/// <summary>
		/// Values written by the fail tweens and read by DrawItem when drawing the failed items.
		/// </summary>
		private global::NumberWords.Scalar leftFailRotation  = new global::NumberWords.Scalar( 0f );
		private global::NumberWords.Scalar rightFailRotation = new global::NumberWords.Scalar( 0f );
		private global::NumberWords.Scalar leftFailScale     = new global::NumberWords.Scalar( 1f );
		private global::NumberWords.Scalar rightFailScale    = new global::NumberWords.Scalar( 1f );

		private Texture2D progressStartTexture;
		private Texture2D progressStepTexture;
		private Texture2D progressEndTexture;
		private Texture2D progressMarkerTexture;
		/// <summary>
		/// Marker stops for the progress bar: Model.Count() step points plus one end point, filled
		/// by LayoutProgress.
		/// </summary>
		private Vector2[] progressPositions;
		private Point2 progressMarker;
		/// <summary>
		/// Moves progressMarker to a new stop over 0.25 seconds after each correct answer.
		/// </summary>
		private PointTween progressTween;
		private Vector2 progressMarkerOrigin = Vector2.Zero;
		private Vector2 progressStartOrigin  = Vector2.Zero;
		private Vector2 progressStepOrigin   = Vector2.Zero;
		private Vector2 progressEndOrigin    = Vector2.Zero;

		private SoundClip   backgroundMusic;
		private SoundClip   boxSound;
		private SoundClip[] failSounds;
		private SoundClip   characterSound;
		private SoundClip   triggerSound;
		private SoundClip[] splashSounds;

		/// <summary>
		/// Per-item carrier data: its position, its current frame rectangle and its animation. The
		/// shared texture target is written by every carrier animation.
		/// </summary>
		private List<Vector2>      carrierPositions     = new List<Vector2>();
		private TextureHolder      carrierTextureTarget = new TextureHolder();
		private List<RectangleBox> carrierFrames        = new List<RectangleBox>();
		private List<IGameMenu>    carrierAnimations    = new List<IGameMenu>();
		private Vector2            carrierOrigin        = new Vector2( 95f, 45f );

		/// <summary>
		/// Parallel per-item lists, indexed the same way as the carrier lists above. Adding to or
		/// removing from one of them out of step with the others shifts every later item's data.
		/// </summary>
		private List<Single>   itemRotations       = new List<Single>();
		private List<Vector2>  itemStarts          = new List<Vector2>();
		private List<Vector2>  itemTargets         = new List<Vector2>();
		private List<TimeSpan> itemElapsed         = new List<TimeSpan>();
		private List<RowState> itemStates          = new List<RowState>();
		private List<Int32>    itemLanes           = new List<Int32>();
		private List<Int32>    itemAnswers         = new List<Int32>();
		private List<Single>   itemDurations       = new List<Single>();
		private List<Single>   itemAlphas          = new List<Single>();
		private List<Boolean>  itemSucceeded       = new List<Boolean>();
		private List<Pose>     itemPoses           = new List<Pose>();
		private List<Vector2>  itemPositions       = new List<Vector2>();
		private List<String>   itemTexts           = new List<String>();
		private List<Vector2>  itemTextOrigins     = new List<Vector2>();
		private List<Single>   itemTextScales      = new List<Single>();
		private List<Boolean>  itemFailSoundPlayed = new List<Boolean>();

		/// <summary>
		/// Scratch vectors used when rotating item positions about a plank pivot.
		/// </summary>
		private Vector2 rotated = Vector2.Zero;
		private Vector2 pivot   = Vector2.Zero;

		private TimeSpan spawnElapsed = TimeSpan.Zero;
		/// <summary>
		/// True while no next item has been taken from the model. PrepareNextItem clears it when
		/// the model yields one, and SpawnItem sets it again after spawning.
		/// </summary>
		private Boolean noPendingItem = true;

		/// <summary>
		/// Scratch rotation applied to itemOffset for the item being updated. UpdateItems resets it
		/// to identity for each item.
		/// </summary>
		private Matrix rotation = Matrix.CreateRotationZ( MathHelper.PiOver2 );

		/// <summary>
		/// Offset from the carrier to the item: 105 pixels up, turned with the plank while the item
		/// is on one.
		/// </summary>
		private Vector2 itemOffset = new Vector2( 0f, -105f );

		private Vector2 sittingOrigin   = new Vector2( 106.5f, 93f );
		private Vector2 crouchingOrigin = new Vector2( 142.5f, 86f );
		private Vector2 lyingOrigin     = new Vector2( 124f, 79.5f );
		private Vector2 fallingOrigin   = new Vector2( 131.5f, 96f );

		/// <summary>
		/// Index of the box whose animation is playing, or -1. Draw skips that box's static art and
		/// label meanwhile, and UpdateItems resets this to -1 once no box animation is visible.
		/// </summary>
		private Int32 activeBox = -1;

		/// <summary>
		/// Item slots drawn with the left or right fail tweens, or -1 for none. RemoveItem remaps
		/// these when slots move.
		/// </summary>
		private Int32 leftFailedItem  = -1;
		private Int32 rightFailedItem = -1;

		/// <summary>
		/// Timers for the actor, flyover, character and bubble cycles. Each is reset to zero when
		/// its cycle restarts.
		/// </summary>
		private TimeSpan actorElapsed     = TimeSpan.Zero;
		private TimeSpan cloudElapsed     = TimeSpan.Zero;
		private TimeSpan birdElapsed      = TimeSpan.Zero;
		private TimeSpan characterElapsed = TimeSpan.Zero;
		private TimeSpan bubbleElapsed    = TimeSpan.Zero;

		#endregion


		#region --- initialize

		/// <summary>
		/// Builds every animation, icon and tween once and registers them with componentGroup. The
		/// item lists start empty and are filled later by SpawnItem.
		/// </summary>
		public GameScreen2( IGameDescriptor descriptor ) : base( StringTable.Text253(), descriptor )
		{
			IsActive = false;

			// Every pose SpawnItem may meet needs an entry in both dictionaries, since a missing
			// key throws KeyNotFoundException. Lying and Jumping share their values.
			textBounds  = new Dictionary<Pose, Vector2>(); textBounds[ Pose.Sitting ]   = new Vector2( 140f, 124f );
													   textBounds[ Pose.Lying ]     = new Vector2( 170f, 124f );
													   textBounds[ Pose.Jumping ]   = new Vector2( 170f, 124f );
													   textBounds[ Pose.Crouching ] = new Vector2( 200f, 109f );
													   textBounds[ Pose.Falling ]   = new Vector2( 175f, 110f );

			textOffsets = new Dictionary<Pose, Vector2>(); textOffsets[ Pose.Sitting ]   = new Vector2( -35f, -15f );
													   textOffsets[ Pose.Lying ]     = new Vector2( -28f,  10f );
													   textOffsets[ Pose.Jumping ]   = new Vector2( -28f,  10f );
													   textOffsets[ Pose.Crouching ] = new Vector2( -28f,  -5f );
													   textOffsets[ Pose.Falling ]   = new Vector2( -25f,  10f );

			background  = new Sprite( 0f, 0f, StringTable.Text155() );
			foreground  = new Sprite( 0f, 0f, StringTable.Text123() );
			pivotSprite = new Sprite( 460f, 442f, StringTable.Text254() );

			// Passes PlayCharacterSound as a callback to the character animation.
			characterSequence = new ActionSequence( 575f, 593f, componentGroup, false, 1.4, PlayCharacterSound, StringTable.Text255(), 36, 6 );
			bubbleSequence    = new ActionSequence( 720f, 580f, componentGroup, false, 2.3, new SheetCell( 0, 0 ),
														new ImageSource2[] { new ImageSource2( StringTable.Text256(), 63, 8 ) } );
			idleSequence      = new ActionSequence( 496f, 612f, componentGroup, true,  2d, StringTable.Text257(), 50, 7 );

			cloudIcon = new Icon( componentGroup, StringTable.Text258(), -642f, 0f, 1280f, 0f, 100d );
			birdIcon  = new Icon( componentGroup, StringTable.Text162(), -484f, 200f, 1280f, 200f, 70d );

			upperFlagSequence = new ActionSequence( 955f,  125f, componentGroup, true, 1d, StringTable.Text259(), 26, 9 );
			lowerFlagSequence = new ActionSequence( 1200f, 305f, componentGroup, true, 1d, StringTable.Text259(), 26, 9 );

			decorSequence = new ActionSequence( 885f, 584f, componentGroup, true, 2d, StringTable.Text260(), 51, 8 );

			// One animation per answer box, each with its own origin. UpdateItems opens the box's
			// animation when an item reaches its row.
			boxSequences    = new ActionSequence[ 3 ];
			boxSequences[ 0 ] = new ActionSequence( 1014f,  40f, componentGroup, false, 2d, new SheetCell( 0, 0 ),
										  new ImageSource2[] { new ImageSource2( StringTable.Text261(), 36, 6 ) } );
			boxSequences[ 1 ] = new ActionSequence(  978f, 253f, componentGroup, false, 2d, new SheetCell( 0, 0 ),
										  new ImageSource2[] { new ImageSource2( StringTable.Text261(), 36, 6 ) } );
			boxSequences[ 2 ] = new ActionSequence(  958f, 473f, componentGroup, false, 2d, new SheetCell( 0, 0 ),
										  new ImageSource2[] { new ImageSource2( StringTable.Text261(), 36, 6 ) } );
			// Pairs each box's action with a timeline that calls PlayTriggerSound at the start and
			// PlayBoxSound at 1.75 seconds.
			for ( Int32 i = 0; i < boxSequences.Length; i++ )
			{
				componentGroup.Add<TriggeredAnimation>( new TriggeredAnimation( boxSequences[ i ].Action,
								 new TimelineAnimation( new TimedEntry[]
										 {
											new TimedEntry( (IGameMenu)( new ActionTask( PlayTriggerSound ) ) ),
											new TimedEntry( 1.75, (IGameMenu)( new ActionTask( PlayBoxSound ) ) ),
										 } ) ) ).Open();
			}

			// Icon 0 starts heading left and the other two start heading right. StartDrift sets
			// the first positions and durations, and UpdateDrift sets the later ones.
			driftIcons        = new Icon[ 3 ];
			driftHeadingRight = new Boolean[] { false, true, true, };
			driftIntervals    = new Single[] { 45f, 60f, 75f, };
			driftElapsed      = new TimeSpan[] { zero, zero, zero, };
			driftDurations    = new Double[] { 20d, 25d, 30d, };
			driftRightX       = new Single[] { 1280f, 1280f, 1280f, };
			driftLeftX        = new Single[] { -63f, -51f, -41f, };
			driftIcons[ 0 ] = new Icon( componentGroup, StringTable.Text262(), null, null, null, null, null );
			driftIcons[ 1 ] = new Icon( componentGroup, StringTable.Text263(), null, null, null, null, null );
			driftIcons[ 2 ] = new Icon( componentGroup, StringTable.Text264(), null, null, null, null, null );

			// Each fail tween takes 1 second: the scale runs from 1 to 0 and the rotation runs
			// through one full turn.
			leftShrinkTween  = componentGroup.Add<ScalarTween>( new ScalarTween( leftFailScale, 1f, 0f, 1d ) );
			leftSpinTween    = componentGroup.Add<ScalarTween>( new ScalarTween( leftFailRotation, 0f, MathHelper.TwoPi, 1d ) );
			rightShrinkTween = componentGroup.Add<ScalarTween>( new ScalarTween( rightFailScale, 1f, 0f, 1d ) );
			rightSpinTween   = componentGroup.Add<ScalarTween>( new ScalarTween( rightFailRotation, 0f, MathHelper.TwoPi, 1d ) );

			// The actor starts off screen at x 1280 and each move takes 1 second. UpdateActor
			// drives when it enters and leaves.
			actor = new Actor.ActorBuilder( componentGroup ).Configure()
									 .WithDelay( 2d )
									 .AddFrame( StringTable.Text265(), 25, 5 )
									 .Finish()
									 .SetPosition( 1280f, 170f )
									 .MoveFor( 1d )
									 .Build();

			progressMarker = new Point2();
			// The marker tween is registered here but only opened after a correct answer.
			progressTween  = componentGroup.Add<PointTween>( new PointTween( progressMarker, 0.25, true ) );

			// The splash timeline plays the splash sheet and, at 0.1 seconds, calls one of the two
			// splash sounds, picked by RandomSwitch.
			splashPosition  = splashPositionTop;
			splashAnimation = componentGroup.Add<TimelineAnimation>( new TimelineAnimation( new TimedEntry[]
										 {
											new TimedEntry( (IGameMenu)( new SpriteAnimation( splashFrame, splashTexture, 1.6,
																  new ImageSource2[] { new ImageSource2( StringTable.Text266(), 37, 7 ) } ) ) ),
											new TimedEntry( 0.1, (IGameMenu)( new RandomSwitch( new IGameMenu[]
																  {
																	new ActionTask( PlaySplashSound ),
																	new ActionTask( PlaySecondSplashSound ),
																  } ) ) ),
										 } ) );

			// Runs in the constructor, so Model.Count() must already be valid here.
			LayoutProgress();

			base.AddScreen( itemText );
			base.AddScreen( choiceText );
		}

		#endregion


		#region --- general method

		public override String ToString()
		{
			return StringTable.Text267();
		}

		#endregion


		#region --- private method

		/// <summary>
		/// Spreads Model.Count() stops from x 450 toward 850 and places the end point one step
		/// further plus 45 pixels. For example, with a count of 4 the step is 400 / 5 = 80, giving
		/// stops at 450, 530, 610 and 690 at y 50 and an end point at 770 + 45 = 815 at y 55. The
		/// marker starts on the first stop.
		/// </summary>
		private void LayoutProgress()
		{
			Single x    = 450f;
			Single step = ( 850f - x ) / ( Model.Count() + 1 );
			progressPositions = new Vector2[ Model.Count() + 1 ];
			for ( Int32 i = 0; i < Model.Count(); i++ )
			{
				progressPositions[ i ] = new Vector2( x, 50f );
				x += step;
			}
			progressPositions[ Model.Count() ] = new Vector2( x + 45f, 55f );
			progressMarker.SetPosition( progressPositions[ 0 ] );
		}

		/// <summary>
		/// Sets up the input source and sounds before the first Update, which needs offsetAdjuster
		/// for ReadInput and backgroundMusic for PlayMusic.
		/// </summary>
		protected override void OnInitialize()
		{
			base.OnInitialize();
			offsetAdjuster = Input.Bounds();
			LoadSounds();
			phase = GamePhase.Running;
		}

		/// <summary>
		/// Sets the loaded flag, then queues LoadContentAsync, which clears the flag once all
		/// content and choices are ready.
		/// </summary>
		protected override void OnLoadContent()
		{
			SetIsLoaded( true );
			TaskRunner.Queue( LoadContentAsync );
		}

		/// <summary>
		/// Opens the looping scenery animations and starts the drift icons. Update calls this on
		/// its first frame only.
		/// </summary>
		private void StartAnimations()
		{
			characterSequence.Action.Open();
			bubbleSequence.Action.Open();
			idleSequence.Action.Open();
			cloudIcon.MotionPlan.Open();
			birdIcon.MotionPlan.Open();
			upperFlagSequence.Action.Open();
			lowerFlagSequence.Action.Open();
			decorSequence.Action.Open();
			StartDrift();
		}

		/// <summary>
		/// Sends each drift icon on its first crossing from a fixed start, taking 40, 50 and 60
		/// seconds. Each icon keeps its Y and heads to the edge named by driftHeadingRight.
		/// </summary>
		private void StartDrift()
		{
			Double[] durations = new Double[] { 40d, 50d, 60d, };
			Vector2[] starts   = new Vector2[]
								 {
									new Vector2( 1280f, 100f ),
									new Vector2( -51f, 30f ),
									new Vector2( -41f, 190f ),
								 };
			for ( Int32 i = 0; i < driftIcons.Length; i++ )
			{
				driftIcons[ i ].MotionPlan.Duration = durations[ i ];
				driftIcons[ i ].Layout.SetPosition( starts[ i ] );
				if ( driftHeadingRight[ i ] )
				{
					driftIcons[ i ].MotionPlan.Destination = new Vector2( driftRightX[ i ], driftIcons[ i ].Layout.Y() );
				}
				else
				{
					driftIcons[ i ].MotionPlan.Destination = new Vector2( driftLeftX[ i ], driftIcons[ i ].Layout.Y() );
				}
				driftIcons[ i ].MotionPlan.Open();
			}
		}

		/// <summary>
		/// Loads every texture and sprite used by Draw, the progress textures included.
		/// LoadContentAsync runs this before any item can be drawn.
		/// </summary>
		private void LoadTextures()
		{
			carrierTexture    = content.Load<Texture2D>( StringTable.Text268() );
			sittingTexture    = content.Load<Texture2D>( StringTable.Text269() );
			crouchingTexture  = content.Load<Texture2D>( StringTable.Text270() );
			lyingTexture      = content.Load<Texture2D>( StringTable.Text271() );
			jumpingTexture    = content.Load<Texture2D>( StringTable.Text272() );
			fallingTexture    = content.Load<Texture2D>( StringTable.Text273() );
			leftPlankTexture  = content.Load<Texture2D>( StringTable.Text274() );
			rightPlankTexture = content.Load<Texture2D>( StringTable.Text275() );
			emptyBoxTexture   = content.Load<Texture2D>( StringTable.Text276() );
			boxTexture        = content.Load<Texture2D>( StringTable.Text277() );
			laneTexture       = content.Load<Texture2D>( StringTable.Text278() );
			lastLaneTexture   = content.Load<Texture2D>( StringTable.Text279() );
			cloudIcon.LoadTexture( content );
			birdIcon.LoadTexture( content );

			background.Load( content, false );
			foreground.Load( content, false );
			pivotSprite.Load( content, false );
			for ( Int32 i = 0; i < driftIcons.Length; i++ )
			{
				driftIcons[ i ].LoadTexture( content );
			}

			LoadProgressTextures();
		}

		/// <summary>
		/// Each progress origin is its texture's centre, so the bar pieces and the marker are drawn
		/// centred on their stops.
		/// </summary>
		private void LoadProgressTextures()
		{
			progressStartTexture  = content.Load<Texture2D>( StringTable.Text280() );
			progressStepTexture   = content.Load<Texture2D>( StringTable.Text281() );
			progressEndTexture    = content.Load<Texture2D>( StringTable.Text282() );
			progressMarkerTexture = content.Load<Texture2D>( StringTable.Text283() );
			progressMarkerOrigin.X = progressMarkerTexture.Width / 2f;
			progressMarkerOrigin.Y = progressMarkerTexture.Height / 2f;
			progressStartOrigin.X  = progressStartTexture.Width / 2f;
			progressStartOrigin.Y  = progressStartTexture.Height / 2f;
			progressStepOrigin.X   = progressStepTexture.Width / 2f;
			progressStepOrigin.Y   = progressStepTexture.Height / 2f;
			progressEndOrigin.X    = progressEndTexture.Width / 2f;
			progressEndOrigin.Y    = progressEndTexture.Height / 2f;
		}

		/// <summary>
		/// Runs the scenery timers every frame, but input, plank easing, item movement and spawning
		/// only while Running. The character, bubble and finish check follow in any phase.
		/// </summary>
		public override void Update( GameTime gameTime )
		{
			base.Update( gameTime );
			if ( !animationsStarted )
			{
				animationsStarted = true;
				StartAnimations();
			}
			UpdateMusic( gameTime );
			UpdateFlyovers( gameTime );
			UpdateActor( gameTime );
			UpdateDrift( gameTime );
			if ( phase == GamePhase.Running )
			{
				// Input is read before the easing step so the planks chase this frame's angles.
				ReadInput();
				OnDispose();
				UpdateItems( gameTime );
				// Spawns once an item is queued and its delay has elapsed. On the spawn frame
				// spawnElapsed is not advanced, because PrepareNextItem resets it for the next
				// item.
				if ( !noPendingItem && spawnElapsed.TotalSeconds > nextItemDelay )
				{
					SpawnItem();
				}
				else
				{
					spawnElapsed += gameTime.ElapsedGameTime;
				}
			}
			UpdateCharacter( gameTime );
			UpdateBubble( gameTime );
			// When the replay screen reports the round finished, the screen switches to the slow
			// style and shows it.
			if ( ReplayScreen.IsFinished( input, (IRotatableItem)Model ) )
			{
				Style = Speed2.Slow;
				ReplayScreen.Show( screenManager, (TransitionScreen)this );
			}
		}

		private void ReportAnswer()
		{
			Input.AddLabel( StringTable.Text030() );
		}

		/// <summary>
		/// Fills both input angles from offsetAdjuster. A negative left angle is lifted by 2π so it
		/// can be compared with leftSectors, which lie between about 2.09 and 4.19 radians.
		/// </summary>
		private void ReadInput()
		{
			offsetAdjuster.Adjust( ref leftInputAngle, ref rightInputAngle );
			if ( leftInputAngle < 0f )
			{
				leftInputAngle += MathHelper.TwoPi;
			}
		}

		/// <summary>
		/// Once an icon's interval passes, it restarts its motion toward the opposite edge with its
		/// shorter crossing time, flips its heading and resets its timer. For example, icon 0 turns
		/// every 45 seconds, and each crossing after the first takes 20 seconds.
		/// </summary>
		private void UpdateDrift( GameTime gameTime )
		{
			for ( Int32 i = 0; i < driftIcons.Length; i++ )
			{
				driftElapsed[ i ] += gameTime.ElapsedGameTime;
				if ( driftElapsed[ i ].TotalSeconds <= driftIntervals[ i ] )
				{
					continue;
				}
				driftIcons[ i ].MotionPlan.Close();
				driftIcons[ i ].MotionPlan.Duration = driftDurations[ i ];
				if ( !driftHeadingRight[ i ] )
				{
					driftIcons[ i ].MotionPlan.Destination = new Vector2( driftRightX[ i ], driftIcons[ i ].Layout.Y() );
				}
				else
				{
					driftIcons[ i ].MotionPlan.Destination = new Vector2( driftLeftX[ i ], driftIcons[ i ].Layout.Y() );
				}
				driftIcons[ i ].MotionPlan.Open();
				driftHeadingRight[ i ] = !driftHeadingRight[ i ];
				driftElapsed[ i ] = zero;
			}
		}

		/// <summary>
		/// When the cycle passes 33 seconds the actor slides in to x 1190 if it is not already
		/// shown. Once it passes 34 seconds the actor's motion is closed, it slides back to x 1280
		/// and the cycle restarts.
		/// </summary>
		private void UpdateActor( GameTime gameTime )
		{
			actorElapsed += gameTime.ElapsedGameTime;
			if ( actorElapsed.TotalSeconds > ActorSlideStart && !actor.Action.IsVisible() )
			{
				actor.Action.Open();
				actor.Slide( 1190f, null );
			}
			if ( actorElapsed.TotalSeconds > 34d )
			{
				actor.MotionPlan.Close();
				actor.Slide( 1280f, null );
				actorElapsed = zero;
			}
		}

		/// <summary>
		/// Restarts each flyover when its interval elapses, closing a still-running motion first so
		/// that Open starts it again from the beginning.
		/// </summary>
		private void UpdateFlyovers( GameTime gameTime )
		{
			cloudElapsed += gameTime.ElapsedGameTime;
			birdElapsed  += gameTime.ElapsedGameTime;
			if ( cloudElapsed.TotalSeconds > CloudInterval )
			{
				if ( cloudIcon.MotionPlan.IsVisible() )
				{
					cloudIcon.MotionPlan.Close();
				}
				cloudIcon.MotionPlan.Open();
				cloudElapsed = zero;
			}
			if ( birdElapsed.TotalSeconds > BirdInterval )
			{
				if ( birdIcon.MotionPlan.IsVisible() )
				{
					birdIcon.MotionPlan.Close();
				}
				birdIcon.MotionPlan.Open();
				birdElapsed = zero;
			}
		}

		/// <summary>
		/// Eases each plank toward the centre of the sector holding its input angle by snapFactor
		/// of the gap per call. For example, with three lanes the right centres are about -42.5, 0
		/// and 42.5 degrees. An input of 30 degrees targets 42.5, so a plank at 0 moves 4.25
		/// degrees on the first frame and then ever smaller steps.
		/// </summary>
		public void OnDispose()
		{
			// An input below the first boundary targets the centre of sector 0, and an input above
			// the last boundary targets the centre of the last sector.
			if ( rightInputAngle < rightSectors[ 0 ] )
			{
				rightPlankAngle += snapFactor * ( ( rightSectors[ 1 ] - rightSectors[ 0 ] ) / 2f + rightSectors[ 0 ] - rightPlankAngle );
			}
			else if ( rightInputAngle > rightSectors[ laneCount ] )
			{
				rightPlankAngle += snapFactor * ( ( rightSectors[ laneCount ] - rightSectors[ laneCount - 1 ] ) / 2f
																		  + rightSectors[ laneCount - 1 ] - rightPlankAngle );
			}

			if ( leftInputAngle < leftSectors[ 0 ] )
			{
				leftPlankAngle += snapFactor * ( ( leftSectors[ 1 ] - leftSectors[ 0 ] ) / 2f + leftSectors[ 0 ] - leftPlankAngle );
			}
			else if ( leftInputAngle > leftSectors[ laneCount ] )
			{
				leftPlankAngle += snapFactor * ( ( leftSectors[ laneCount ] - leftSectors[ laneCount - 1 ] ) / 2f
																		  + leftSectors[ laneCount - 1 ] - leftPlankAngle );
			}

			// The in-range checks are strict, so an input exactly on a boundary leaves that plank
			// where it is for the frame.
			for ( Int32 i = 0; i < laneCount; i++ )
			{
				if ( rightSectors[ i ] < rightInputAngle && rightInputAngle < rightSectors[ i + 1 ] )
				{
					rightPlankAngle += snapFactor * ( ( rightSectors[ i + 1 ] - rightSectors[ i ] ) / 2f + rightSectors[ i ] - rightPlankAngle );
				}

				if ( leftSectors[ i ] < leftInputAngle && leftInputAngle < leftSectors[ i + 1 ] )
				{
					leftPlankAngle += snapFactor * ( ( leftSectors[ i + 1 ] - leftSectors[ i ] ) / 2f + leftSectors[ i ] - leftPlankAngle );
				}
			}
		}


		#region items

		/// <summary>
		/// Moves each item along its current leg and changes leg when the item's duration elapses.
		/// Every leg of an item uses the same duration. After a removal the loop returns at once,
		/// since the swapped-in item now occupies slot i.
		/// </summary>
		private void UpdateItems( GameTime gameTime )
		{
			for ( Int32 i = 0; i < itemCount; i++ )
			{
				// Progress and step are computed from the elapsed time before this frame is added,
				// so positions trail the timer by one frame.
				TimeSpan elapsed = itemElapsed[ i ];
				Single progress  = (Single)elapsed.TotalSeconds / itemDurations[ i ];
				Single dx        = itemTargets[ i ].X - itemStarts[ i ].X;
				Single dy        = itemTargets[ i ].Y - itemStarts[ i ].Y;
				Single stepX     = progress * dx;
				Single stepY     = progress * dy;
				Vector2 step     = new Vector2( stepX, stepY );
				Vector2 distance = new Vector2( dx, dy );

				// Reset per item so that only items on a plank get a turned offset.
				rotation = Matrix.CreateRotationZ( 0f );

				itemAlphas[ i ] = 1f;

				itemElapsed[ i ] += gameTime.ElapsedGameTime;

				if ( itemStates[ i ] == RowState.Entering )
				{
					itemRotations[ i ] = 0f;
					carrierPositions[ i ] = itemStarts[ i ] + step;

					elapsed = itemElapsed[ i ];
					if ( elapsed.TotalSeconds >= itemDurations[ i ] )
					{
						// The lane index must line up with the left plank's sector: lane k needs
						// the plank within 15 degrees of the centre of left sector k.
						if ( IsInLeftSector( leftPlankAngle, itemLanes[ i ] ) )
						{
							itemElapsed[ i ] = zero;
							itemStates[ i ]  = RowState.Carrying;
							carrierPositions[ i ] = itemTargets[ i ];

							// Sets up the Carrying leg along the unrotated left plank line, from x
							// 148 to x 480 at y 427.5. The turn is applied each frame.
							itemStarts[ i ]  = new Vector2( itemTargets[ i ].X, leftPlankPosition.Y - 50f );
							itemTargets[ i ] = new Vector2( leftPlankPosition.X + 166f, leftPlankPosition.Y - 50f );
						}
						else
						{
							itemElapsed[ i ] = zero;
							// A miss on the left sends the item from the end of its lane down
							// toward (540, 1200) and starts the left shrink and spin.
							itemStates[ i ]  = RowState.Leaving;
							carrierPositions[ i ] = itemStarts[ i ] + distance;

							itemStarts[ i ]  = new Vector2( itemTargets[ i ].X, itemStarts[ i ].Y );
							itemTargets[ i ] = new Vector2( 540f, 1200f );

							itemSucceeded[ i ] = false;
							leftFailedItem     = i;

							leftShrinkTween.Open();
							leftSpinTween.Open();
						}
					}
				}
				else if ( itemStates[ i ] == RowState.Carrying )
				{
					// The carrier moves along the flat plank line and is then turned about
					// leftPivot by the same rotation that DrawPlanks uses for the left plank.
					itemRotations[ i ] = -leftPlankAngle + HalfTurn;
					Matrix leftRotation = Matrix.CreateRotationZ( -leftPlankAngle + HalfTurn );
					rotation = leftRotation;

					rotated.X = itemStarts[ i ].X + stepX;
					rotated.Y = itemStarts[ i ].Y + stepY;
					pivot = leftPivot;
					rotated = pivot + Vector2.Transform( rotated - pivot, leftRotation );
					carrierPositions[ i ] = rotated;

					elapsed = itemElapsed[ i ];
					if ( elapsed.TotalSeconds >= itemDurations[ i ] )
					{
						itemElapsed[ i ] = zero;
						itemStates[ i ]  = RowState.Returning;

						rotated = itemStarts[ i ] + distance;
						rotated = itemTargets[ i ] + Vector2.Transform( rotated - itemTargets[ i ], leftRotation );
						carrierPositions[ i ] = rotated;

						// The Returning leg runs flat from x 480 to x 680, which is the right
						// plank's start at 846 - 166.
						itemStarts[ i ]  = new Vector2( itemTargets[ i ].X, rightPlankPosition.Y - 50f );
						itemTargets[ i ] = new Vector2( rightPlankPosition.X - 166f, rightPlankPosition.Y - 50f );
					}
				}
				else if ( itemStates[ i ] == RowState.Returning )
				{
					itemRotations[ i ] = 0f;
					carrierPositions[ i ] = itemStarts[ i ] + step;

					elapsed = itemElapsed[ i ];
					if ( elapsed.TotalSeconds >= itemDurations[ i ] )
					{
						itemElapsed[ i ] = zero;
						itemStates[ i ]  = RowState.Sliding;
						carrierPositions[ i ] = itemTargets[ i ];

						// The Sliding leg runs from x 680 to x 1012 along the unrotated right
						// plank line.
						itemStarts[ i ]  = new Vector2( itemTargets[ i ].X, rightPlankPosition.Y - 50f );
						itemTargets[ i ] = new Vector2( rightPlankPosition.X + 166f, rightPlankPosition.Y - 50f );
					}
				}
				else if ( itemStates[ i ] == RowState.Sliding )
				{
					// Turned about rightPivot by the right plank's draw rotation.
					itemRotations[ i ] = -rightPlankAngle;
					Matrix rightRotation = Matrix.CreateRotationZ( -rightPlankAngle );
					rotation = rightRotation;

					rotated.X = itemStarts[ i ].X + stepX;
					rotated.Y = itemStarts[ i ].Y + stepY;
					pivot = rightPivot;
					rotated = pivot + Vector2.Transform( rotated - pivot, rightRotation );
					carrierPositions[ i ] = rotated;

					elapsed = itemElapsed[ i ];
					if ( elapsed.TotalSeconds >= itemDurations[ i ] )
					{
						// Right sector indices run opposite to the rows: answer 0, the top row,
						// needs sector 2. With three lanes that means a right angle near 42.5
						// degrees, and answer 2 needs one near -42.5 degrees.
						if ( IsInRightSector( rightPlankAngle, 2 - itemAnswers[ i ] ) )
						{
							itemElapsed[ i ] = zero;
							itemStates[ i ]  = RowState.Exiting;

							rotated = itemStarts[ i ] + distance;
							rotated = itemStarts[ i ] + Vector2.Transform( rotated - itemStarts[ i ], rightRotation );
							carrierPositions[ i ] = rotated;

							// The exit leg runs along the answer's row to x 1095, and the box for
							// that row starts its animation.
							itemStarts[ i ]  = new Vector2( itemTargets[ i ].X, threeLanes[ itemAnswers[ i ] ].Y - LaneOffset );
							itemTargets[ i ] = new Vector2( 1095f, threeLanes[ itemAnswers[ i ] ].Y - LaneOffset );

							itemSucceeded[ i ] = true;

							if ( itemAnswers[ i ] == 0 )
							{
								boxSequences[ 0 ].Action.Open();
								activeBox = 0;
							}
							else if ( itemAnswers[ i ] == 1 )
							{
								boxSequences[ 1 ].Action.Open();
								activeBox = 1;
							}
							else if ( itemAnswers[ i ] == 2 )
							{
								boxSequences[ 2 ].Action.Open();
								activeBox = 2;
							}
						}
						else
						{
							itemElapsed[ i ] = zero;
							itemStates[ i ]  = RowState.Leaving;

							rotated = itemStarts[ i ] + distance;
							rotated = itemStarts[ i ] + Vector2.Transform( rotated - itemStarts[ i ], rightRotation );
							carrierPositions[ i ] = rotated;

							// The plank's sector picks the row the item falls along, with the same
							// reversed mapping as above. If the angle lies in none of the three
							// windows, the slide's start and target are kept.
							if ( IsInRightSector( rightPlankAngle, 2 ) )
							{
								itemStarts[ i ]  = new Vector2( itemTargets[ i ].X, threeLanes[ 0 ].Y - LaneOffset );
								itemTargets[ i ] = new Vector2( 740f, 1200f );
								splashPosition   = splashPositionTop;
								boxSequences[ 0 ].Action.Open();
								activeBox = 0;
							}
							else if ( IsInRightSector( rightPlankAngle, 1 ) )
							{
								itemStarts[ i ]  = new Vector2( itemTargets[ i ].X, threeLanes[ 1 ].Y - LaneOffset );
								itemTargets[ i ] = new Vector2( 740f, 1200f );
								splashPosition   = splashPositionMiddle;
								boxSequences[ 1 ].Action.Open();
								activeBox = 1;
							}
							else if ( IsInRightSector( rightPlankAngle, 0 ) )
							{
								itemStarts[ i ]  = new Vector2( itemTargets[ i ].X, threeLanes[ 2 ].Y - LaneOffset );
								itemTargets[ i ] = new Vector2( 740f, 1200f );
								splashPosition   = splashPositionBottom;
								boxSequences[ 2 ].Action.Open();
								activeBox = 2;
							}

							// The splash plays at the row picked above. Exiting items hold still
							// while it is shown.
							splashAnimation.Open();

							itemSucceeded[ i ] = false;
							rightFailedItem    = i;

							rightShrinkTween.Open();
							rightSpinTween.Open();
						}
					}
				}
				else if ( itemStates[ i ] == RowState.Exiting )
				{
					// Taking the frame time back out cancels the earlier increment, so the exit
					// pauses while the splash plays.
					if ( splashAnimation.IsVisible() )
					{
						itemElapsed[ i ] -= gameTime.ElapsedGameTime;
					}
					itemRotations[ i ] = 0f;
					carrierPositions[ i ] = itemStarts[ i ] + step;

					// Fades out over the exit leg: for example, at progress 0.25 the alpha is
					// 0.75.
					itemAlphas[ i ] = 1f - progress;

					elapsed = itemElapsed[ i ];
					if ( elapsed.TotalSeconds >= itemDurations[ i ] )
					{
						// Records a correct answer and moves the progress marker to the stop given
						// by the model's progress count. That count must not exceed Model.Count().
						Model.SetRotation( true );
						ReportAnswer();
						progressTween.Destination = progressPositions[ ( (CountedActivity<TweenSettings>)Model ).Progress() ];
						progressTween.Open();

						RemoveItem( i );
						return;
					}
				}
				else if ( itemStates[ i ] == RowState.Leaving )
				{
					itemRotations[ i ] = 0f;
					carrierPositions[ i ] = itemStarts[ i ] + step;

					// Plays one fail sound per item, on the first frame of its Leaving leg.
					if ( !itemFailSoundPlayed[ i ] )
					{
						PlayFailSound();
						itemFailSoundPlayed[ i ] = true;
					}

					elapsed = itemElapsed[ i ];
					if ( elapsed.TotalSeconds >= itemDurations[ i ] )
					{
						// Records a wrong answer when the fall finishes, then removes the item.
						Model.SetRotation( false );
						ReportAnswer();

						RemoveItem( i );
						return;
					}
				}

				// The item is drawn 105 pixels from its carrier, turned by this item's plank
				// rotation, or unturned off the planks.
				itemPositions[ i ] = carrierPositions[ i ] + Vector2.Transform( itemOffset, rotation );
			}

			// activeBox is cleared only after every box animation has stopped.
			if ( boxSequences.All( box => !box.Action.IsVisible() ) )
			{
				activeBox = -1;
			}
		}

		/// <summary>
		/// Finds the sector centre as the midpoint of its two boundaries. For example, with three
		/// lanes left sector 1 spans 155 to 205 degrees, its centre is 180, and any angle strictly
		/// between 165 and 195 degrees counts.
		/// </summary>
		private Boolean IsInLeftSector( Single angle, Int32 sector )
		{
			Single center = ( leftSectors[ sector + 1 ] - leftSectors[ sector ] ) / 2f + leftSectors[ sector ];

			if ( center - SectorTolerance < angle && angle < center + SectorTolerance )
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Same test against the right boundaries. For example, with three lanes sector 2 spans 25
		/// to 60 degrees, its centre is 42.5, and angles strictly between 27.5 and 57.5 degrees
		/// count.
		/// </summary>
		private Boolean IsInRightSector( Single angle, Int32 sector )
		{
			Single center = ( rightSectors[ sector + 1 ] - rightSectors[ sector ] ) / 2f + rightSectors[ sector ];

			if ( center - SectorTolerance < angle && angle < center + SectorTolerance )
			{
				return true;
			}

			return false;
		}

		#endregion


		#region list

		/// <summary>
		/// Removes in constant time by moving the last entry into the freed slot, so the list order
		/// is not preserved. When index equals last, the entry is simply removed.
		/// </summary>
		private static T SwapRemove<T>( List<T> list, Int32 index, Int32 last )
		{
			T removed = list[ index ];
			list[ index ] = list[ last ];
			list.RemoveAt( last );
			return removed;
		}

		/// <summary>
		/// Swap-removes the same slot from every per-item list so they stay aligned. The last item
		/// moves into the freed slot.
		/// </summary>
		private void RemoveItem( Int32 index )
		{
			Int32 last = itemCount - 1;

			// Must run before itemCount is decremented, because it reads itemCount - 1 as the last
			// slot.
			RemoveFailSoundFlag( index );

			SwapRemove( itemDurations, index, last );
			SwapRemove( itemStarts, index, last );
			SwapRemove( itemTargets, index, last );
			SwapRemove( itemElapsed, index, last );
			SwapRemove( itemStates, index, last );
			// The removed carrier animation is passed to componentGroup.Add.
			componentGroup.Add( SwapRemove( carrierAnimations, index, last ) );
			SwapRemove( itemRotations, index, last );
			SwapRemove( carrierFrames, index, last );
			SwapRemove( itemLanes, index, last );
			SwapRemove( carrierPositions, index, last );
			SwapRemove( itemAnswers, index, last );
			SwapRemove( itemPoses, index, last );
			SwapRemove( itemPositions, index, last );
			SwapRemove( itemTexts, index, last );
			SwapRemove( itemTextOrigins, index, last );
			SwapRemove( itemTextScales, index, last );
			SwapRemove( itemAlphas, index, last );
			SwapRemove( itemSucceeded, index, last );

			// A failed item pointing at the removed slot is cleared first. One pointing at the
			// last slot then follows that item to its new slot. For example, with 3 items,
			// removing slot 0 while rightFailedItem is 2 sets rightFailedItem to 0.
			if ( leftFailedItem == index )
			{
				leftFailedItem = -1;
			}
			if ( rightFailedItem == index )
			{
				rightFailedItem = -1;
			}
			if ( leftFailedItem == last )
			{
				leftFailedItem = index;
			}
			if ( rightFailedItem == last )
			{
				rightFailedItem = index;
			}
			--itemCount;
		}

		/// <summary>
		/// Restarts the character animation every CharacterInterval seconds.
		/// </summary>
		private void UpdateCharacter( GameTime gameTime )
		{
			characterElapsed += gameTime.ElapsedGameTime;
			if ( characterElapsed.TotalSeconds > CharacterInterval )
			{
				characterSequence.Action.Open();
				characterElapsed = zero;
			}
		}

		/// <summary>
		/// Restarts the bubble animation every 15 seconds.
		/// </summary>
		private void UpdateBubble( GameTime gameTime )
		{
			bubbleElapsed += gameTime.ElapsedGameTime;
			if ( bubbleElapsed.TotalSeconds > 15d )
			{
				bubbleSequence.Action.Open();
				bubbleElapsed = zero;
			}
		}

		#endregion

		#endregion


		#region --- draw

		/// <summary>
		/// Draws back to front: sky and scenery, planks, then the pivot over them, lanes,
		/// animations, the splash, boxes, flags, box art, items, the progress bar, the banners, and
		/// finally the registered components.
		/// </summary>
		public override void Draw( GameTime gameTime )
		{
			spriteBatch.Draw( background.Texture, background.Offset, tint );
			// Drift icons 1 and 2 sit behind the cloud and the bird, and icon 0 is drawn in front
			// of them.
			for ( Int32 i = 1; i < driftIcons.Length; i++ )
			{
				spriteBatch.Draw( driftIcons[ i ].Texture, driftIcons[ i ].Layout.Position(), tint );
			}

			spriteBatch.Draw( cloudIcon.Texture, cloudIcon.Layout.Position(), tint );
			spriteBatch.Draw( birdIcon.Texture, birdIcon.Layout.Position(), tint );
			spriteBatch.Draw( driftIcons[ 0 ].Texture, driftIcons[ 0 ].Layout.Position(), tint );
			spriteBatch.Draw( foreground.Texture, foreground.Offset, tint );
			spriteBatch.Draw( decorSequence.Timeline.Texture(), decorSequence.Origin, new Rectangle?( decorSequence.Surface.Bounds() ), tint );
			spriteBatch.Draw( actor.Timeline.Texture(), actor.Position.Position(), new Rectangle?( actor.Surface.Bounds() ), tint );

			DrawPlanks();

			spriteBatch.Draw( pivotSprite.Texture, pivotSprite.Offset, tint );

			DrawLanes();

			spriteBatch.Draw( characterSequence.Timeline.Texture(), characterSequence.Origin, new Rectangle?( characterSequence.Surface.Bounds() ), tint );
			spriteBatch.Draw( bubbleSequence.Timeline.Texture(), bubbleSequence.Origin, new Rectangle?( bubbleSequence.Surface.Bounds() ), tint );
			spriteBatch.Draw( idleSequence.Timeline.Texture(), idleSequence.Origin, new Rectangle?( idleSequence.Surface.Bounds() ), tint );

			if ( splashAnimation.IsVisible() )
			{
				spriteBatch.Draw( splashTexture.Texture(), splashPosition, new Rectangle?( splashFrame.Bounds() ), tint );
			}

			for ( Int32 i = 0; i < boxSequences.Length; i++ )
			{
				spriteBatch.Draw( boxSequences[ i ].Timeline.Texture(), boxSequences[ i ].Origin, new Rectangle?( boxSequences[ i ].Surface.Bounds() ), tint );
			}

			spriteBatch.Draw( upperFlagSequence.Timeline.Texture(), upperFlagSequence.Origin, new Rectangle?( upperFlagSequence.Surface.Bounds() ), tint );
			spriteBatch.Draw( lowerFlagSequence.Timeline.Texture(), lowerFlagSequence.Origin, new Rectangle?( lowerFlagSequence.Surface.Bounds() ), tint );

			// The static box art and label for the box in activeBox are skipped so that only its
			// animation shows.
			for ( Int32 i = 0; i < 3; i++ )
			{
				if ( activeBox != i )
				{
					if ( boxEmpty[ i ] )
					{
						spriteBatch.Draw( emptyBoxTexture, boxPositions[ i ], null, tint, 0f, emptyBoxOrigin, 1f, SpriteEffects.None, 0f );
					}
					if ( boxVisible[ i ] )
					{
						spriteBatch.Draw( boxTexture, boxPositions[ i ], null, tint, 0f, boxOrigin, 1f, SpriteEffects.None, 0f );
					}
					if ( choiceTextVisible[ i ] )
					{
						choiceText.Draw( spriteBatch, choiceTexts[ i ], choiceTextPositions[ i ], choiceTextColor, choiceTextScale );
					}
				}
			}

			// Drawn in reverse so that lower slots end up on top.
			for ( Int32 i = itemCount - 1; i >= 0; i-- )
			{
				DrawItem( i );
			}

			DrawProgress();

			if ( base.IsVisibleAndFocused() )
			{
				screenManager.TopBanner.RenderScreen( spriteBatch );
				screenManager.BottomBanner.RenderScreen( spriteBatch );
			}

			DrawComponents( gameTime );
		}


		/// <summary>
		/// Only 1, 2 or 3 lanes draw anything. The third lane of the three-lane layout uses its own
		/// texture.
		/// </summary>
		private void DrawLanes()
		{
			if ( laneCount == 1 )
			{
				spriteBatch.Draw( laneTexture, oneLane, tint );
				return;
			}

			if ( laneCount == 2 )
			{
				spriteBatch.Draw( laneTexture, twoLanes[ 0 ], tint );
				spriteBatch.Draw( laneTexture, twoLanes[ 1 ], tint );
				return;
			}

			if ( laneCount == 3 )
			{
				spriteBatch.Draw( laneTexture, threeLanes[ 0 ], tint );
				spriteBatch.Draw( laneTexture, threeLanes[ 1 ], tint );
				spriteBatch.Draw( lastLaneTexture, threeLanes[ 2 ], tint );
			}
		}

		/// <summary>
		/// Draws the item body, its label and its carrier with one shared alpha. An item marked as
		/// a left or right failure takes the rotation and scale of that side's fail tweens in place
		/// of its own rotation.
		/// </summary>
		private void DrawItem( Int32 index )
		{
			Color color = tint * itemAlphas[ index ];

			Texture2D texture = GetTexture( itemPoses[ index ] );

			Vector2 origin    = GetOrigin( itemPoses[ index ] );

			if ( leftFailedItem == index )
			{
				spriteBatch.Draw( texture, itemPositions[ index ], null, color, leftFailRotation.Value(), origin, leftFailScale.Value(), SpriteEffects.None, 0f );

				itemText.Draw( spriteBatch, itemTexts[ index ], itemPositions[ index ], color, leftFailRotation.Value(), itemTextOrigins[ index ],
							   itemTextScales[ index ] * leftFailScale.Value(), SpriteEffects.None, 0f );

				spriteBatch.Draw( carrierTexture, carrierPositions[ index ], new Rectangle?( carrierFrames[ index ].Bounds() ), color,
								  leftFailRotation.Value(), carrierOrigin, leftFailScale.Value(), SpriteEffects.None, 0f );
				return;
			}

			if ( rightFailedItem == index )
			{
				spriteBatch.Draw( texture, itemPositions[ index ], null, color, rightFailRotation.Value(), origin, rightFailScale.Value(), SpriteEffects.None, 0f );

				itemText.Draw( spriteBatch, itemTexts[ index ], itemPositions[ index ], color, rightFailRotation.Value(), itemTextOrigins[ index ],
							   itemTextScales[ index ] * rightFailScale.Value(), SpriteEffects.None, 0f );

				spriteBatch.Draw( carrierTexture, carrierPositions[ index ], new Rectangle?( carrierFrames[ index ].Bounds() ), color,
								  rightFailRotation.Value(), carrierOrigin, rightFailScale.Value(), SpriteEffects.None, 0f );
				return;
			}

			spriteBatch.Draw( texture, itemPositions[ index ], null, color, itemRotations[ index ], origin, 1f, SpriteEffects.None, 0f );

			itemText.Draw( spriteBatch, itemTexts[ index ], itemPositions[ index ], color, itemRotations[ index ], itemTextOrigins[ index ],
						   itemTextScales[ index ], SpriteEffects.None, 0f );

			spriteBatch.Draw( carrierTexture, carrierPositions[ index ], new Rectangle?( carrierFrames[ index ].Bounds() ), color,
							  itemRotations[ index ], carrierOrigin, 1f, SpriteEffects.None, 0f );
		}


		/// <summary>
		/// Lying and Jumping share one origin. Any other pose gets the zero origin.
		/// </summary>
		private Vector2 GetOrigin( Pose pose )
		{
			if ( pose == Pose.Sitting )
			{
				return sittingOrigin;
			}
			if ( pose == Pose.Crouching )
			{
				return crouchingOrigin;
			}
			if ( pose == Pose.Lying || pose == Pose.Jumping )
			{
				return lyingOrigin;
			}
			if ( pose == Pose.Falling )
			{
				return fallingOrigin;
			}
			return Vector2.Zero;
		}

		/// <summary>
		/// Returns null for a pose without a texture.
		/// </summary>
		private Texture2D GetTexture( Pose pose )
		{
			if ( pose == Pose.Sitting )
			{
				return sittingTexture;
			}
			if ( pose == Pose.Crouching )
			{
				return crouchingTexture;
			}
			if ( pose == Pose.Lying )
			{
				return lyingTexture;
			}
			if ( pose == Pose.Jumping )
			{
				return jumpingTexture;
			}
			if ( pose == Pose.Falling )
			{
				return fallingTexture;
			}
			return null;
		}


		/// <summary>
		/// Each plank's centre is turned about its pivot, and the texture is drawn about its own
		/// centre (166, 9.5) with the same angle. Items use the same rotation, so they line up with
		/// the plank.
		/// </summary>
		private void DrawPlanks()
		{
			Matrix leftRotation   = Matrix.CreateRotationZ( -leftPlankAngle + HalfTurn );

			Vector2 leftPosition  = leftPlankPosition;
			leftPosition = leftPivot + Vector2.Transform( leftPosition - leftPivot, leftRotation );

			Matrix rightRotation  = Matrix.CreateRotationZ( -rightPlankAngle );

			Vector2 rightPosition = rightPlankPosition;
			rightPosition = rightPivot + Vector2.Transform( rightPosition - rightPivot, rightRotation );

			spriteBatch.Draw( leftPlankTexture, leftPosition, null, tint, -leftPlankAngle + HalfTurn, new Vector2( 166f, 9.5f ), 1f, SpriteEffects.None, 0f );

			spriteBatch.Draw( rightPlankTexture, rightPosition, null, tint, -rightPlankAngle, new Vector2( 166f, 9.5f ), 1f, SpriteEffects.None, 0f );
		}


		/// <summary>
		/// Draws the start piece at stop 0, step pieces at stops 1 to Count - 1, the end piece at
		/// the last point, and then the marker at its tweened position.
		/// </summary>
		private void DrawProgress()
		{
			spriteBatch.Draw( progressStartTexture, progressPositions[ 0 ], null, tint, 0f, progressStartOrigin, 1f, SpriteEffects.None, 0f );
			for ( Int32 i = 1; i < Model.Count(); i++ )
			{
				spriteBatch.Draw( progressStepTexture, progressPositions[ i ], null, tint, 0f, progressStepOrigin, 1f, SpriteEffects.None, 0f );
			}
			spriteBatch.Draw( progressEndTexture, progressPositions[ Model.Count() ], null, tint, 0f, progressEndOrigin, 1f, SpriteEffects.None,
					  0f );
			spriteBatch.Draw( progressMarkerTexture, progressMarker.Position(), null, tint, 0f, progressMarkerOrigin, 1f, SpriteEffects.None, 0f );
		}

		#endregion


		#region --- helper method

		/// <summary>
		/// Asks the model to start its next item. If the model has none, nothing is queued and no
		/// further spawns happen.
		/// </summary>
		private void PrepareNextItem()
		{
			Model.Start();

			if ( ( (Stopwatch<TweenSettings>)Model ).Model() == null )
			{
				return;
			}

			noPendingItem = false;
			nextItemDelay = ( (Stopwatch<TweenSettings>)Model ).Model().Scale();
			spawnElapsed  = zero;
		}

		/// <summary>
		/// Appends one entry to every per-item list for the queued model item, then queues the next
		/// one. Delay() must be a valid lane index for laneCount, since the start added for it is
		/// read back at slot itemCount.
		/// </summary>
		private void SpawnItem()
		{
			TweenSettings item = ( (Stopwatch<TweenSettings>)Model ).Model();

			carrierPositions.Add( Vector2.Zero );
			// Every item spawns at x -95, off the left edge, 15 pixels above its lane's Y.
			if ( laneCount == 1 )
			{
				if ( item.Delay() == 0 )
				{
					itemStarts.Add( new Vector2( -95f, oneLane.Y - LaneOffset ) );
				}
			}
			else if ( laneCount == 2 )
			{
				if ( item.Delay() == 0 )
				{
					itemStarts.Add( new Vector2( -95f, twoLanes[ 0 ].Y - LaneOffset ) );
				}
				else if ( item.Delay() == 1 )
				{
					itemStarts.Add( new Vector2( -95f, twoLanes[ 1 ].Y - LaneOffset ) );
				}
			}
			else if ( laneCount == 3 )
			{
				if ( item.Delay() == 0 )
				{
					itemStarts.Add( new Vector2( -95f, threeLanes[ 0 ].Y - LaneOffset ) );
				}
				else if ( item.Delay() == 1 )
				{
					itemStarts.Add( new Vector2( -95f, threeLanes[ 1 ].Y - LaneOffset ) );
				}
				else if ( item.Delay() == 2 )
				{
					itemStarts.Add( new Vector2( -95f, threeLanes[ 2 ].Y - LaneOffset ) );
				}
			}

			// Model.Maximum becomes this item's duration for every leg of its path.
			itemDurations.Add( Model.Maximum );
			carrierPositions[ itemCount ] = itemStarts[ itemCount ];
			// The first leg ends at x 148, the left end of the left plank, at the lane's height.
			itemTargets.Add( new Vector2( leftPlankPosition.X - 166f, itemStarts[ itemCount ].Y ) );
			itemElapsed.Add( TimeSpan.Zero );
			itemStates.Add( RowState.Entering );
			carrierFrames.Add( new RectangleBox() );
			// Each carrier gets its own frame rectangle and a held sprite animation that writes
			// into that rectangle.
			carrierAnimations.Add( (IGameMenu)componentGroup.Add<HoldAnimation>( new HoldAnimation(
								   (IGameMenu)( new SpriteAnimation( carrierFrames[ itemCount ], carrierTextureTarget, 0.8f,
												new ImageSource2[] { new ImageSource2( StringTable.Text268(), 20, 10 ) } ) ) ) ) );
			carrierAnimations[ itemCount ].Open();
			// Delay() gives the lane, Duration() the answer box index and Content() the pose.
			itemLanes.Add( item.Delay() );
			itemAnswers.Add( item.Duration() );
			itemPoses.Add( item.Content() );
			itemPositions.Add( carrierPositions[ itemCount ] );
			itemTexts.Add( ( (ContentItem)item ).Content() );
			itemRotations.Add( 0f );
			AddFailSoundFlag();

			// Fits the label to its pose's box without distortion. For example, a text measuring
			// 280 by 62 in the sitting box of 140 by 124 gives min(0.5, 2) = 0.5. The origin is
			// the text centre minus the pose offset.
			Vector2 textSize = itemText.Measure( ( (ContentItem)item ).Content() );
			Vector2 bounds   = textBounds[ item.Content() ];
			itemTextScales.Add( Math.Min( bounds.X / textSize.X, bounds.Y / textSize.Y ) );
			Vector2 offset   = textOffsets[ item.Content() ];
			itemTextOrigins.Add( textSize / 2f - offset );
			itemAlphas.Add( 1f );
			itemSucceeded.Add( false );

			// The count is incremented only after every list has its new entry, since the lines
			// above index slot itemCount.
			itemCount++;
			noPendingItem = true;
			PrepareNextItem();
		}

		/// <summary>
		/// Marks which boxes hold a choice, sizes all labels to one shared scale and centres each
		/// in its area. It then builds the plank sectors for laneCount lanes.
		/// </summary>
		private void SetupChoices()
		{
			laneCount = Model.Value;
			Single[] scales;
			Single angle, step;

			for ( Int32 i = 0; i < 3; i++ )
			{
				choiceTextVisible[ i ] = false;
				boxEmpty[ i ]          = true;
				boxVisible[ i ]        = false;
			}

			scales = new Single[ Model.Choices().Count ];
			for ( Int32 i = 0; i < Model.Choices().Count; i++ )
			{
				Core2.Choice choice = Model.Choices()[ i ];
				choiceText.Preload( choice.Text );
				Vector2 size  = choiceText.Measure( choice.Text );
				Single scaleX = choiceAreas[ choice.Index ].Width / size.X;
				Single scaleY = choiceAreas[ choice.Index ].Height / size.Y;
				// The scale that makes this label just fit its area in both width and height.
				scales[ i ] = Math.Min( scaleX, scaleY );
				choiceTextVisible[ choice.Index ] = true;
				boxEmpty[ choice.Index ]          = false;
				boxVisible[ choice.Index ]        = true;
				choiceTexts[ choice.Index ]       = choice.Text;
			}

			// All labels use the smallest fitting scale so they share one size. At least one
			// choice is needed, since Min on an empty array throws.
			choiceTextScale = scales.Min();

			for ( Int32 i = 0; i < Model.Choices().Count; i++ )
			{
				Core2.Choice choice = Model.Choices()[ i ];
				// Each label is centred in its area at the shared scale.
				Vector2 size  = choiceText.Measure( choice.Text ) * choiceTextScale;
				choiceTextPositions[ choice.Index ].X = choiceAreas[ choice.Index ].X + ( choiceAreas[ choice.Index ].Width - size.X ) / 2f;
				choiceTextPositions[ choice.Index ].Y = choiceAreas[ choice.Index ].Y + ( choiceAreas[ choice.Index ].Height - size.Y ) / 2f;
			}

			// Right boundaries run from -60 to 60 degrees in equal steps, and the left ones are
			// the same shifted by π. With three lanes the step is 40 degrees, giving right
			// boundaries of -60, -20, 20 and 60 degrees and left boundaries of 120, 160, 200 and
			// 240 degrees.
			angle = -1.0471976f;
			step  = ( 1.0471976f - angle ) / laneCount;
			for ( Int32 i = 0; i <= laneCount; i++ )
			{
				rightSectors[ i ] = angle;
				leftSectors[ i ]  = angle + HalfTurn;
				angle += step;
			}

			// Moves the inner boundaries outward by 5 degrees. With three lanes the middle sector
			// widens to 50 degrees and the outer two shrink to 35, so the right boundaries become
			// -60, -25, 25 and 60 degrees.
			leftSectors[ 1 ]  -= 0.08726647f;
			leftSectors[ 2 ]  += 0.08726647f;
			rightSectors[ 1 ] -= 0.08726647f;
			rightSectors[ 2 ] += 0.08726647f;
		}

		/// <summary>
		/// Opens the background music and the streamed effects. OnInitialize calls this, before any
		/// Play call.
		/// </summary>
		private void LoadSounds()
		{
			backgroundMusic = Assets.Open( StringTable.Text284() );
			boxSound        = Assets.OpenStreamed( StringTable.Text285() );
			failSounds      = new SoundClip[] { Assets.OpenStreamed( StringTable.Text286() ), Assets.OpenStreamed( StringTable.Text287() ), };
			characterSound  = Assets.OpenStreamed( StringTable.Text288() );
			triggerSound    = Assets.OpenStreamed( StringTable.Text289() );
			splashSounds    = new SoundClip[] { Assets.OpenStreamed( StringTable.Text290() ), Assets.OpenStreamed( StringTable.Text291() ), };
		}

		private void UpdateMusic( GameTime gameTime )
		{
			// Called every Update. PlayMusic only plays when sound is on and the music state
			// allows it.
			PlayMusic();
		}

		/// <summary>
		/// The two splash sounds are the choices that the splash timeline's RandomSwitch picks
		/// between.
		/// </summary>
		private void PlaySplashSound()
		{
			if ( !Settings2.SoundEnabled() )
			{
				return;
			}

			splashSounds[ 0 ].Play( false, 1f, 0f );
		}

		private void PlaySecondSplashSound()
		{
			if ( !Settings2.SoundEnabled() )
			{
				return;
			}

			splashSounds[ 1 ].Play( false, 1f, 0f );
		}

		/// <summary>
		/// Kept in step with the other per-item lists by SpawnItem and RemoveItem.
		/// </summary>
		private void AddFailSoundFlag()
		{
			itemFailSoundPlayed.Add( false );
		}

		/// <summary>
		/// Swap-removes in the same way as SwapRemove, using the count before RemoveItem decrements
		/// it.
		/// </summary>
		private void RemoveFailSoundFlag( Int32 index )
		{
			itemFailSoundPlayed[ index ] = itemFailSoundPlayed[ itemCount - 1 ];
			itemFailSoundPlayed.RemoveAt( itemCount - 1 );
		}

		/// <summary>
		/// Starts the music through PlayMusic.
		/// </summary>
		protected override void Services()
		{
			PlayMusic();
		}

		/// <summary>
		/// Stops every playing instance of the background music.
		/// </summary>
		protected override void Content()
		{
			StopMusic();
		}

		private void PlayMusic()
		{
			// Plays looping at half volume only when sound is enabled and the music state equals
			// ScreenMode.Borderless.
			if ( !Settings2.SoundEnabled() || backgroundMusic.State != ScreenMode.Borderless )
			{
				return;
			}

			backgroundMusic.Play( true, 0.5f, 0f );
		}

		private void StopMusic()
		{
			backgroundMusic.StopAll();
		}

		private void PlayFailSound()
		{
			if ( !Settings2.SoundEnabled() )
			{
				return;
			}

			// The upper bound of Random.Next is exclusive, so either of the two fail sounds can be
			// picked.
			Int32 index = random.Next( 0, failSounds.Length );

			failSounds[ index ].Play( false, 0.5f, 0f );
		}

		private void PlayCharacterSound()
		{
			if ( !Settings2.SoundEnabled() )
			{
				return;
			}

			// Played at 0.15 volume.
			characterSound.Play( false, 0.15f, 0f );
		}

		private void PlayTriggerSound()
		{
			if ( !Settings2.SoundEnabled() )
			{
				return;
			}

			triggerSound.Play( false, 1f, 0f );
		}

		private void PlayBoxSound()
		{
			if ( !Settings2.SoundEnabled() )
			{
				return;
			}

			boxSound.Play( false, 1f, 0f );
		}

		/// <summary>
		/// Runs on the queued task. Textures are loaded before SetupChoices sets laneCount and the
		/// sectors, and before PrepareNextItem queues the first item; only then is the loaded flag
		/// cleared.
		/// </summary>
		private void LoadContentAsync()
		{
			base.OnLoadContent();

			LoadTextures();

			SetupChoices();

			PrepareNextItem();

			SetIsLoaded( false );
		}

		#endregion
	}
}
