/*
 * Runs a two-player quiz round. Each round, the model's current question and its answer rows are
 * built into a LevelData. Each player steers a marker up and down the rows with their own input
 * and commits with a jump, and the first correct jump ends the round and grows that player's
 * progress bar. Levels are built through TaskRunner at load time and, when Services() is false,
 * between rounds. The finished LevelData reaches Update through pendingLevel and the volatile
 * levelPending flag. Update drives play while phase is Idle and waits for every per-player
 * animation once roundOver is set. It then either builds the next level or sets phase to Active
 * and shows the match results on every later frame.
 */
using System;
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

namespace Core
{
    /// <summary>
    /// Index 0 of every per-player array is the left player, whose marker starts at x 370 and whose
    /// bar grows from the left edge; index 1 is the right player, mirrored across the screen.
    /// </summary>
    class LevelScreen : GameScreen2<ResultScreenBase>
    {
        /// <summary>
        /// One round as it is played and drawn: the title, the answer labels with their correct
        /// flags, and the row and text layout. Arrays are allocated at MaxQuestionCount slots, and
        /// only the first Count entries hold data.
        /// </summary>
        private class LevelData
        {
            public int Count;
            public Vector2[] Positions;
            public string[] Labels;
            public bool[] Flags;
            public Vector2[] LabelPositions;
            public float LabelScale;
            public string Title;
            public Vector2 TitlePosition;
            public float TitleScale;

            public LevelData()
            {
                Title = string.Empty;

                Count = 0;
                Positions = new Vector2[MaxQuestionCount];
                LabelPositions = new Vector2[MaxQuestionCount];
                Flags = new bool[MaxQuestionCount];
                Labels = new string[MaxQuestionCount];

                LabelScale = 1.0f;
                TitleScale = 1.0f;

                TitlePosition = Vector2.Zero;
            }

            /// <summary>
            /// Fills only the title, Count, labels and flags from the model's current QuizContent;
            /// LayoutRows and CalculateQuestionsText fill the layout fields later. The question
            /// must have at most MaxQuestionCount items, because the loop writes into the fixed
            /// five-slot arrays.
            /// </summary>
            public void LoadFrom(ResultScreenBase model)
            {
                QuizContent question = ((Stopwatch<QuizContent>)model).Model();
                Title = ((ContentItem)question).Content();
                Count = question.Content().Count;

                for (int i = 0; i < Count; i++)
                {
                    Labels[i] = question.Content()[i].Text();
                    Flags[i] = question.Content()[i].IsCorrect();
                }
            }

            /// <summary>
            /// Returns a new LevelData with fresh arrays of MaxQuestionCount slots, of which only
            /// the first Count are copied; the remaining slots keep their defaults: zero vectors,
            /// null labels and false flags.
            /// </summary>
            public LevelData Clone()
            {
                var levelCopy = new LevelData();

                levelCopy.Count = Count;
                levelCopy.LabelScale = LabelScale;

                levelCopy.Title = Title;
                levelCopy.TitlePosition = TitlePosition;
                levelCopy.TitleScale = TitleScale;

                levelCopy.Positions = new Vector2[MaxQuestionCount];
                Array.Copy(Positions, levelCopy.Positions, Count);

                levelCopy.LabelPositions = new Vector2[MaxQuestionCount];
                Array.Copy(LabelPositions, levelCopy.LabelPositions, Count);

                levelCopy.Labels = new string[MaxQuestionCount];
                Array.Copy(Labels, levelCopy.Labels, Count);

                levelCopy.Flags = new bool[MaxQuestionCount];
                Array.Copy(Flags, levelCopy.Flags, Count);

                return levelCopy;
            }
        }

        /// <summary>
        /// Idle is the playing state handled by UpdatePlaying and DrawRows; Active is set once the
        /// match is over and makes Update call ShowResults instead.
        /// </summary>
        private enum Phase
        {
            Idle,
            Active
        }

        private enum Stage
        {
            Standby,
            Ready,
            Waiting,
            Finished
        }

        /// <summary>
        /// Still means the player has not chosen a row since PlaceMarkers. The first move from
        /// Still selects a row beside the middle, and only a Moving marker can jump.
        /// </summary>
        private enum Motion
        {
            Still,
            Moving
        }

        /// <summary>
        /// Capacity of every LevelData array; a question with more items than this overruns the
        /// loop in LoadFrom.
        /// </summary>
        private const int MaxQuestionCount = 5;
        private const int MaxPlayerCount = 2;

        /// <summary>
        /// False until the first Update, which uses it to open the message and decoration sequences
        /// exactly once.
        /// </summary>
        bool newQuiz;
        /// <summary>
        /// Per player, the time since that player's input was last null. Update adds each frame's
        /// elapsed time, UpdatePlayers zeroes it, and CheckMoveUp requires at least one second.
        /// </summary>
        private TimeSpan[] _holdTimes;
        readonly Color widgetsColor = Color.White;
        readonly Vector2 defaultOrigin = Vector2.Zero;

        Texture2D rowTexture;
        Texture2D markerTexture;
        Texture2D bottomTexture;

        /// <summary>
        /// Set by Jump when the round is decided. It switches UpdatePlaying from reading player
        /// input to WaitForAnimations, and BuildLevel clears it.
        /// </summary>
        bool roundOver;
        /// <summary>
        /// True while a queued FinishLoadingLevel is outstanding; it blocks player input and holds
        /// WaitForAnimations from moving on.
        /// </summary>
        bool loadingLevel;
        bool levelJustLoaded;
        /// <summary>
        /// BuildLevel sets this, possibly from a TaskRunner-queued call, and Update reads it. Being
        /// volatile, the flag is written after pendingLevel and read before it, so Update sees the
        /// finished level.
        /// </summary>
        volatile bool levelPending;
        /// <summary>
        /// The level being played and drawn. It is replaced only in Update from pendingLevel, or by
        /// its own copy in SnapshotLevel.
        /// </summary>
        LevelData level;
        LevelData pendingLevel;
        private Phase phase = Phase.Idle;

        /// <summary>
        /// Per-player marker top-left positions, animated by markerMoves and by the success and
        /// fail animations, which are all built on these same entries.
        /// </summary>
        private Point2[] markerPositions;
        private Motion[] markerMotion;
        /// <summary>
        /// Row index each player's marker points at; it has meaning only while that player's
        /// markerMotion is Moving.
        /// </summary>
        private int[] selectedRows;
        private Vector2[] markerOrigins;
        private NumberWords.Scalar[] markerRotations;
        private readonly VectorEaseTween[] markerMoves;
        /// <summary>
        /// Set when a row move starts, so that WaitForAnimations waits only on marker tweens
        /// actually started this round.
        /// </summary>
        private bool[] markerMoving;

        private readonly IGameMenu[] successAnimations;
        private readonly IGameMenu[] failAnimations;
        private readonly ActionSequence[] successMessages;
        private readonly ActionSequence[] failMessages;

        private Sprite[] barHeads;
        private Sprite[] barAvatars;
        private Sprite[] bars;
        private ScalarEaseTween[] barTweens;
        /// <summary>
        /// Tweened bar widths in pixels, read on every frame by UpdateBars.
        /// </summary>
        private NumberWords.Scalar[] barWidths;

        private bool[] playerDone;
        private Stage[] playerStages;
        private IGameScreen[] controllers;

        private readonly Sprite background;
        private readonly Sprite phone;
        private readonly Sprite phonesBug;
        private readonly Sprite lifeIndicator;

        readonly ActionSequence[] messages;
        readonly ActionSequence[] decorations;

        private KeyboardInput keyboard;

        SoundClip backgroundSound;
        SoundClip moveSound;
        SoundClip jumpSound;
        SoundClip landSound;
        SoundClip startSound;
        SoundClip newLevelSound;

        private bool introPlayed;

        /// <summary>
        /// questionDescription draws the row labels and answerDescription draws the title, as
        /// DrawRows and CalculateQuestionsText use them.
        /// </summary>
        readonly TextureTextRenderer questionDescription = new TextureTextRenderer(Operation.Add);
        readonly TextureTextRenderer answerDescription = new TextureTextRenderer(Operation.Add);
        private readonly Color nahColor = new Color(231, 246, 254);
        /// <summary>
        /// Only the width and height are read, as the box that every row label is scaled to fit.
        /// </summary>
        readonly Rectangle questionRect = new Rectangle(78, 4, 335, 61);
        readonly Color colorShadow = new Color(241, 240, 241);
        /// <summary>
        /// Box that the title is scaled to fit and centred in, using its X and Y as well.
        /// </summary>
        readonly Rectangle ansRect = new Rectangle(164, 80, 952, 55);
        readonly System.Random rand = new System.Random();
        private Vector2 bottomPosition = new Vector2(0f, 600f);

        /// <summary>
        /// Returns Phase.Paused regardless of the screen's state.
        /// </summary>
        public global::Core.Phase GetIsActive()
        {
            return global::Core.Phase.Paused;
        }

        /// <summary>
        /// Builds every sprite, sequence, tween and animation up front, storing the value
        /// componentGroup.Add returns for each registered item. barWidths is computed from Model
        /// here, so the model's counts must be readable at construction.
        /// </summary>
        public LevelScreen(IGameDescriptor descriptor) : base(StringTable.Text202(), descriptor)
        {
            _holdTimes = new TimeSpan[2];

            background = new Sprite(0f, 0f, StringTable.Text203());
            phone = new Sprite(0f, 80f, StringTable.Text204());
            phonesBug = new Sprite(0f, 217f, StringTable.Text205());
            lifeIndicator = new Sprite(1139f, 217f, StringTable.Text206());

            // Always-running animated overlays, drawn by DrawMessages and opened once by
            // ResetAnimations.
            messages = new[]
                         {
                             new ActionSequence(136f, 96f, componentGroup, true, 2d, StringTable.Text207(), 50, 10),
                             new ActionSequence(1112f, 96f, componentGroup, true, 2d, StringTable.Text208(), 50, 10),
                             new ActionSequence(1234f, 581f, componentGroup, true, 2d, StringTable.Text209(), 50, 10),
                             new ActionSequence(7f, 580f, componentGroup, true, 2d, StringTable.Text210(), 50, 10)
                         };

            // Background animations drawn over the background sprite by DrawBackground;
            // ResetAnimations also opens these once.
            decorations = new[]
                        {
                            new ActionSequence(65f, 20f, componentGroup, true, 1d, StringTable.Text211(), 21, 7),
                            new ActionSequence(135f, 0f, componentGroup, true, 0.7, StringTable.Text212(), 16, 8),
                            new ActionSequence(210f, 30f, componentGroup, true, 0.5, StringTable.Text213(), 13, 13),
                            new ActionSequence(285f, 0f, componentGroup, true, 0.5, StringTable.Text214(), 26, 13),
                            new ActionSequence(338f, 0f, componentGroup, true, 2d, StringTable.Text215(), 62, 8),
                            new ActionSequence(467f, 20f, componentGroup, true, 0.7, StringTable.Text216(), 16, 16),
                            new ActionSequence(536f, 28f, componentGroup, true, 2d, StringTable.Text217(), 51, 8),
                            new ActionSequence(615f, 34f, componentGroup, true, 2d, StringTable.Text218(), 44, 7),
                            new ActionSequence(683f, 0f, componentGroup, true, 1.1d, StringTable.Text219(), 29, 10),
                            new ActionSequence(772f, 0f, componentGroup, true, 0.9, StringTable.Text220(), 21, 7),
                            new ActionSequence(871f, 20f, componentGroup, true, 0.3, StringTable.Text221(), 7, 7),
                            new ActionSequence(940f, 20f, componentGroup, true, 0.9, StringTable.Text222(), 21, 7),
                            new ActionSequence(1005f, 30f, componentGroup, true, 0.4, StringTable.Text223(), 11, 11),
                            new ActionSequence(1063f, 40f, componentGroup, true, 0.8, StringTable.Text224(), 17, 17),
                            new ActionSequence(1110f, 20f, componentGroup, true, 0.3, StringTable.Text225(), 7, 7),
                            new ActionSequence(1170f, 30f, componentGroup, true, 0.2, StringTable.Text226(), 5, 5),
                        };

            markerPositions = new[] { new Point2(), new Point2() };
            markerMotion = new Motion[2];
            selectedRows = new int[2];
            markerOrigins = new[] { defaultOrigin, defaultOrigin };
            markerRotations = new[] { new NumberWords.Scalar(), new NumberWords.Scalar() };
            markerMoving = new bool[2];

            barHeads = new[]
            {
                new Sprite(0f, 0f, StringTable.Text227()),
                new Sprite(0f, 0f, StringTable.Text228())
            };
            barAvatars = new[]
            {
                new Sprite(0f, 0f, StringTable.Text229()),
                new Sprite(0f, 0f, StringTable.Text230())
            };
            bars = new[]
            {
                new Sprite(0f, 0f, StringTable.Text231()),
                new Sprite(0f, 0f, StringTable.Text232())
            };

            playerDone = new bool[2];
            playerStages = new[] { Stage.Finished, Stage.Finished };
            controllers = new IGameScreen[2];

            barWidths = new[]
            {
                new NumberWords.Scalar(this.GetBarWidth(0)),
                new NumberWords.Scalar(this.GetBarWidth(1))
            };
            // Each tween eases its bar width over 0.5 s. Jump replaces the 0 end value with the
            // player's new width before opening it.
            barTweens = new[]
            {
                componentGroup.Add(new ScalarEaseTween(barWidths[0], 0f, 0.5)),
                componentGroup.Add(new ScalarEaseTween(barWidths[1], 0f, 0.5))
            };
            // Each tween eases its player's marker over 0.5 s. StartMarkerMove sets the end Y to
            // the chosen row before each run.
            markerMoves = new[]
            {
                componentGroup.Add(new VectorEaseTween(markerPositions[0], Vector2.Zero, 0.5, true, true)),
                componentGroup.Add(new VectorEaseTween(markerPositions[1], Vector2.Zero, 0.5, true, true))
            };

            // RandomSwitch picks one of three win animations. Entry 0 moves the left marker, and
            // entry 1 moves the right marker through positions mirrored by GetRelativePosition.
            successAnimations = new IGameMenu[]
            {
                componentGroup.Add(new RandomSwitch(new IGameMenu[] { this.Answer(true), this.AnswerFast(true), this.ButtonedAnswer(true) })),
                componentGroup.Add(new RandomSwitch(new IGameMenu[] { this.Answer(false), this.AnswerFast(false), this.ButtonedAnswer(false) }))
            };

            // Four fall variants per side. The right-side x values mirror the left ones about the
            // same sum: 50 and 1178 make 1228, as do -26 and 1254, which is the constant
            // GetRelativePosition uses.
            failAnimations = new IGameMenu[]
            {
                componentGroup.Add(new RandomSwitch(new IGameMenu[]
                {
                    this.FallLeft(new Vector2(50f, 117f), new Vector2(68f, 139f)),
                    this.FallLeft(new Vector2(31f, 166f), new Vector2(63f, 174f)),
                    this.FallLeft(new Vector2(-26f, 493f), new Vector2(-4f, 491f)),
                    this.FallLeft(new Vector2(-48f, 579f), new Vector2(-33f, 567f))
                })),
                componentGroup.Add(new RandomSwitch(new IGameMenu[]
                {
                    this.FallRight(new Vector2(1178f, 117f), new Vector2(1160f, 139f)),
                    this.FallRight(new Vector2(1197f, 166f), new Vector2(1165f, 174f)),
                    this.FallRight(new Vector2(1254f, 493f), new Vector2(1232f, 491f)),
                    this.FallRight(new Vector2(1276f, 579f), new Vector2(1261f, 567f))
                }))
            };

            // Per-player round result banners, drawn by DrawBars only while visible. Index 0 sits
            // on the left half and index 1 on the right; failMessages uses the same placement.
            successMessages = new[]
            {
                new ActionSequence(150f, 350f, componentGroup, false, 1.7, new[]
                {
                    new ImageSource2(StringTable.Text233(), 25, 5),
                    new ImageSource2(StringTable.Text234(), 14, 5)
                }),
                new ActionSequence(820f, 360f, componentGroup, false, 2d, new[]
                {
                    new ImageSource2(StringTable.Text235(), 20, 4),
                    new ImageSource2(StringTable.Text236(), 20, 4),
                    new ImageSource2(StringTable.Text237(), 8, 4)
                })
            };

            failMessages = new[]
            {
                new ActionSequence(150f, 350f, componentGroup, false, 1.7, new[]
                {
                    new ImageSource2(StringTable.Text238(), 25, 5),
                    new ImageSource2(StringTable.Text239(), 14, 5)
                }),
                new ActionSequence(820f, 360f, componentGroup, false, 2d, new[]
                {
                    new ImageSource2(StringTable.Text240(), 20, 4),
                    new ImageSource2(StringTable.Text241(), 20, 4),
                    new ImageSource2(StringTable.Text242(), 8, 4)
                })
            };

            this.AddScreen(this.answerDescription);
            this.AddScreen(this.questionDescription);
        }

        public override string ToString()
        {
            return StringTable.Text243();
        }

        /// <summary>
        /// Maps a player's count out of Model.Count() onto 24 to 584 pixels. For example, 3 of 10
        /// gives 24 + (int)(560 * 0.3) = 192. Indexes other than 0 or 1 get the 24-pixel minimum.
        /// </summary>
        private float GetBarWidth(int playerIndex)
        {
            float positionPercentage;

            switch (playerIndex)
            {
                case 0: positionPercentage = Model.PrimaryCount(); break;
                case 1: positionPercentage = Model.SecondaryCount(); break;
                default: positionPercentage = 0f; break;
            }

            return 24 + (int)(560f * (positionPercentage / Model.Count()));
        }

        private IGameMenu FallLeft(Vector2 start, Vector2 end)
        {
            return Fall(markerPositions[0], markerRotations[0], start, end, false);
        }

        private IGameMenu FallRight(Vector2 start, Vector2 end)
        {
            return Fall(markerPositions[1], markerRotations[1], start, end, true);
        }

        /// <summary>
        /// Builds a fall on a timeline. The start sound plays first and the marker eases to start
        /// in 0.25 s, with the jump sound at 0.1875. At 0.25 the marker eases on to end in 0.2 s,
        /// and the 0.2 entry tips it by PiOver4 (45 degrees), negated when mirrored so the right
        /// marker tips the other way.
        /// </summary>
        private IGameMenu Fall(Point2 marker, NumberWords.Scalar rotation, Vector2 start, Vector2 end, bool mirrored)
        {
            var rotationAngle = MathHelper.PiOver4;
            if (mirrored)
            {
                rotationAngle = -rotationAngle;
            }
            return new TimelineAnimation(new[]
                               {
                                   new TimedEntry(new ActionTask(this.PlayStartSound)),
                                   new TimedEntry(new PointTween(marker, start, 0.25)),
                                   new TimedEntry(0.1875, new ActionTask(this.PlayJumpSound)),
                                   new TimedEntry(0.25, new PointTween(marker, end, 0.2)),
                                   new TimedEntry(0.2, new AccelerateTween(rotation, 0f, rotationAngle, 0.2))
                               });
        }

        /// <summary>
        /// Win animation: a sound and a 0.2 s move to the landing point, then seven short bounce
        /// tweens totalling 0.52 s. These run alongside a 0.52 s rotation to 1.0471976 rad (pi/3,
        /// 60 degrees) and a land sound entry at 0.104. For the right player the positions and the
        /// angle are mirrored.
        /// </summary>
        private IGameMenu Answer(bool isLeftButtons)
        {
            float rotationAngle = isLeftButtons ? 1.0471976f : -1.0471976f;
            var marker = isLeftButtons ? markerPositions[0] : markerPositions[1];
            var layerRotation = isLeftButtons ? markerRotations[0] : markerRotations[1];

            return new SequenceAnimation(new IGameMenu[]
                               {
                                   new ActionTask(this.PlayStartSound),
                                   new PointTween(marker, GetRelativePosition(58f, 299f, isLeftButtons), 0.2),
                                   new TimelineAnimation(new[]
                                                       {
                                                           new TimedEntry(new SequenceAnimation(new IGameMenu[]
                                                                               {
                                                                                   new PointTween(marker, GetRelativePosition(20f, 316f, isLeftButtons), 0.05),
                                                                                   new PointTween(marker, GetRelativePosition(30f, 346f, isLeftButtons), 0.05),
                                                                                   new PointTween(marker, GetRelativePosition(31f, 335f, isLeftButtons), 0.06),
                                                                                   new PointTween(marker, GetRelativePosition(32f, 346f, isLeftButtons), 0.07),
                                                                                   new PointTween(marker, GetRelativePosition(34f, 340f, isLeftButtons), 0.08),
                                                                                   new PointTween(marker, GetRelativePosition(39f, 346f, isLeftButtons), 0.09),
                                                                                   new PointTween(marker, GetRelativePosition(45f, 346f, isLeftButtons), 0.12)
                                                                               })),
                                                           new TimedEntry(new AccelerateTween(layerRotation, 0.0f, rotationAngle, 0.52)),
                                                           new TimedEntry(0.104, new ActionTask(this.PlayLandSound))
                                                       })
                               });
        }

        /// <summary>
        /// Shorter win variant: three bounce tweens totalling 0.29 s beside a 0.26 s rotation to 75
        /// degrees, computed as 75 / 180 * pi, about 1.309 rad. The angle is negated for the right
        /// player.
        /// </summary>
        private IGameMenu AnswerFast(bool isLeftButtons)
        {
            var rotationAngle = 75 / 180f * (float)Math.PI;
            if (!isLeftButtons)
            {
                rotationAngle = -rotationAngle;
            }

            var marker = isLeftButtons ? markerPositions[0] : markerPositions[1];
            var layerRotation = isLeftButtons ? markerRotations[0] : markerRotations[1];

            return new SequenceAnimation(new IGameMenu[]
                               {
                                   new ActionTask(this.PlayStartSound),
                                   new PointTween(marker, GetRelativePosition(88f, 236f, isLeftButtons), 0.2),
                                   new TimelineAnimation(new[]
                                                       {
                                                           new TimedEntry(new SequenceAnimation(new IGameMenu[]
                                                                               {
                                                                                   new PointTween(marker, GetRelativePosition(51f, 252f, isLeftButtons), 0.05),
                                                                                   new PointTween(marker, GetRelativePosition(51f, 278f, isLeftButtons), 0.09),
                                                                                   new PointTween(marker, GetRelativePosition(65f, 290f, isLeftButtons), 0.15)
                                                                               })),
                                                           new TimedEntry(new AccelerateTween(layerRotation, 0.0f, rotationAngle, 0.26)),
                                                           new TimedEntry(0.052, new ActionTask(this.PlayLandSound))
                                                       })
                               });
        }

        /// <summary>
        /// Same timing and angle as AnswerFast, but the marker lands lower on screen, at y 366 to
        /// 385 instead of 236 to 290.
        /// </summary>
        private IGameMenu ButtonedAnswer(bool isLeftButtons)
        {
            var rotationAngle = 75 / 180f * (float)Math.PI;
            if (!isLeftButtons)
            {
                rotationAngle = -rotationAngle;
            }

            var marker = isLeftButtons ? markerPositions[0] : markerPositions[1];
            var layerRotation = isLeftButtons ? markerRotations[0] : markerRotations[1];
            return new SequenceAnimation(new IGameMenu[]
                                    {
                                        new ActionTask(this.PlayStartSound),
                                        new PointTween(marker, GetRelativePosition(34f, 385f, isLeftButtons), 0.2),
                                        new TimelineAnimation(new[]
                                                            {
                                                                new TimedEntry(new SequenceAnimation(new IGameMenu[]
                                                                                    {
                                                                                        new PointTween(marker, GetRelativePosition(15f, 374f, isLeftButtons), 0.05),
                                                                                        new PointTween(marker, GetRelativePosition(30f, 373f, isLeftButtons), 0.09),
                                                                                        new PointTween(marker, GetRelativePosition(57f, 366f, isLeftButtons), 0.15)
                                                                                    })),
                                                                new TimedEntry(new AccelerateTween(layerRotation, 0.0f, rotationAngle, 0.26)),
                                                                new TimedEntry(0.052, new ActionTask(this.PlayLandSound))
                                                            })
                                    });
        }

        /// <summary>
        /// Mirrors x for the right player as 1228 - x, so (58, 299) becomes (1170, 299); y always
        /// stays the same.
        /// </summary>
        private static Vector2 GetRelativePosition(float x, float y, bool isLeftButtons)
        {
            var result = new Vector2(x, y);

            if (!isLeftButtons)
            {
                result.X = 1228f - x;
            }
            return result;
        }

        /// <summary>
        /// The two controllers come from separate Input.Output() calls. LoadSounds must run before
        /// Update, which touches backgroundSound on every frame.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            controllers[0] = Input.Output();
            controllers[1] = Input.Output();
            this.LoadSounds();
        }

        /// <summary>
        /// Opens every message and decoration sequence; Update calls this only on its first frame.
        /// </summary>
        private void ResetAnimations()
        {
            foreach (var message in messages)
            {
                message.Action.Open();
            }
            foreach (var decoration in decorations)
            {
                decoration.Action.Open();
            }
        }

        /// <summary>
        /// Calls SetIsLoaded(true) and queues LoadLevelContent, which ends by calling
        /// SetIsLoaded(false).
        /// </summary>
        protected override void OnLoadContent()
        {
            this.SetIsLoaded(true);
            TaskRunner.Queue(this.LoadLevelContent);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            if (!newQuiz)
            {
                newQuiz = true;
                this.ResetAnimations();
            }
            // Takes over a level published by BuildLevel. The flag is cleared before level is
            // replaced, and a later publish sets it again.
            if (levelPending)
            {
                levelPending = false;
                level = pendingLevel;
            }
            keyboard = input;
            // Called on every frame; PlayBackgroundSound issues Play only when the clip's State
            // matches its check.
            this.PlayBackgroundSound();
            if (!introPlayed)
            {
                this.PlayNewLevelSound();
                introPlayed = true;
            }
            // Idle is the play state. Once WaitForAnimations sets Active, ShowResults runs on
            // every later frame.
            if (phase == Phase.Idle)
            {
                this.UpdatePlaying(input, gameTime);
            }
            else
            {
                this.ShowResults();
            }
            // Hold times grow on every frame for both players, including finished players and
            // during results; only a null input in UpdatePlayers zeroes them.
            for (int i = 0; i < 2; i++)
            {
                _holdTimes[i] += gameTime.ElapsedGameTime;
            }
        }

        private void ShowResults()
        {
            Style = Speed2.Slow;
            MatchResultScreen.Show(screenManager, this);
        }

        /// <summary>
        /// Bars are repositioned each frame because their widths follow barTweens. Input is read
        /// until roundOver is set, and after that the screen only waits for animations.
        /// </summary>
        private void UpdatePlaying(KeyboardInput keys, GameTime gameTime)
        {
            this.UpdateBars();
            if (!roundOver)
            {
                this.UpdatePlayers(gameTime);
                return;
            }
            this.WaitForAnimations(keys);
        }

        /// <summary>
        /// Any visible fail or success animation, started marker move, or result message of either
        /// player keeps the round open; the scan stops at the first such item found.
        /// </summary>
        private void WaitForAnimations(KeyboardInput keys)
        {
            bool animationsDone = true;
            for (int i = 0; i < 2; i++)
            {
                if (failAnimations[i].IsVisible())
                {
                    animationsDone = false;
                    break;
                }
                if (successAnimations[i].IsVisible())
                {
                    animationsDone = false;
                    break;
                }
                if (markerMoving[i] && markerMoves[i].IsVisible())
                {
                    animationsDone = false;
                    break;
                }
                if (failMessages[i].Action.IsVisible())
                {
                    animationsDone = false;
                    break;
                }
                if (successMessages[i].Action.IsVisible())
                {
                    animationsDone = false;
                    break;
                }
            }
            // Also waits while a queued FinishLoadingLevel is pending. A null keys makes
            // IsMatchOver false, so in that case the next level is always built.
            if (!loadingLevel && animationsDone)
            {
                for (int i = 0; i < 2; i++)
                {
                    markerMoving[i] = false;
                }
                if (!this.IsMatchOver(keys))
                {
                    this.NextLevel();
                    return;
                }
                // Setting Active makes the following Update frames call ShowResults; UpdateBars
                // runs once more here.
                phase = Phase.Active;
                this.UpdateBars();
            }
        }

        /// <summary>
        /// Jump calls this once per decided round: when a player answers correctly, or when both
        /// players have answered wrong.
        /// </summary>
        private void OnRoundEnded()
        {
            Input.AddLabel(StringTable.Text028());
        }

        /// <summary>
        /// The left bar grows right from x 0, with its head at the bar's right end. The right bar
        /// is anchored so its right end stays at x 1280, so a width of 192 puts it at x 1088 with
        /// its head just to its left. Both bars sit at y 685 and are 23 pixels high, with heads 14
        /// pixels higher and avatars at y 612.
        /// </summary>
        private void UpdateBars()
        {
            bars[0].Offset.X = 0f;
            bars[0].Offset.Y = 685f;
            bars[0].Bounds.Width = (int)barWidths[0].Value();
            bars[0].Bounds.Height = 23;
            barHeads[0].Offset.X = bars[0].Bounds.Width + bars[0].Offset.X;
            barHeads[0].Offset.Y = bars[0].Offset.Y - 14f;
            barAvatars[0].Offset.X = bars[0].Bounds.Width + bars[0].Offset.X - 28f;
            barAvatars[0].Offset.Y = 612f;

            bars[1].Bounds.Width = (int)barWidths[1].Value();
            bars[1].Bounds.Height = 23;
            bars[1].Offset.X = 1280f - bars[1].Bounds.Width;
            bars[1].Offset.Y = 685f;
            barHeads[1].Offset.X = bars[1].Offset.X - barHeads[1].Texture.Width;
            barHeads[1].Offset.Y = bars[1].Offset.Y - 14f;
            barAvatars[1].Offset.X = bars[1].Offset.X - 48f;
            barAvatars[1].Offset.Y = 612f;
        }

        /// <summary>
        /// No input is read while a queued level load is pending. Player 0 reads Input.Hint() and
        /// player 1 reads Input.Target().
        /// </summary>
        private void UpdatePlayers(GameTime gameTime)
        {
            if (loadingLevel)
            {
                return;
            }

            var playerInputs = new[]
                                   {
                                       Input.Hint(),
                                       Input.Target()
                                   };
            for (int i = 0; i < 2; i++)
            {
                // A finished player's controller keeps running, but with null input, so that
                // player's marker no longer moves or jumps.
                if (playerDone[i])
                {
                    controllers[i].Run(null, gameTime);
                }
                else
                {
                    // A null input restarts the one-second hold that CheckMoveUp requires.
                    if (playerInputs[i] == null) { _holdTimes[i] = TimeSpan.Zero; }

                    controllers[i].Run(playerInputs[i], gameTime);
                    this.CheckMoveUp(i);
                    this.CheckMoveDown(i);
                    // A jump requires a row to have been chosen first, since choosing one is what
                    // sets Motion.Moving.
                    if (markerMotion[i] == Motion.Moving) { this.CheckJump(i); }
                }
            }
        }

        /// <summary>
        /// Moves up only once the hold time reaches one second and the controller reports IsPaused.
        /// A move does not reset the hold time; only a null input in UpdatePlayers does.
        /// </summary>
        private void CheckMoveUp(int playerIndex)
        {
            if (_holdTimes[playerIndex] >= TimeSpan.FromSeconds(1) && controllers[playerIndex].IsPaused())
            {
                this.MoveUp(playerIndex);
            }
        }

        /// <summary>
        /// Unlike CheckMoveUp, this needs no hold time, only the controller reporting IsActive.
        /// </summary>
        private void CheckMoveDown(int playerIndex)
        {
            if (controllers[playerIndex].IsActive())
            {
                this.MoveDown(playerIndex);
            }
        }

        private void CheckJump(int playerIndex)
        {
            if (controllers[playerIndex].IsExiting())
            {
                this.Jump(playerIndex);
            }
        }

        /// <summary>
        /// StopMarker runs first, so a new move cuts short any running tween or animation for this
        /// player. The first move from Still picks Count / 2 - 1, the row just above the start
        /// point (row 1 of 4 or of 5). Later moves step up and stop at row 0, where no sound plays.
        /// </summary>
        private void MoveUp(int playerIndex)
        {
            this.StopMarker(playerIndex);
            if (markerMotion[playerIndex] == Motion.Still)
            {
                markerMotion[playerIndex] = Motion.Moving;
                selectedRows[playerIndex] = level.Count / 2 - 1;
            }
            else if (selectedRows[playerIndex] > 0)
            {
                selectedRows[playerIndex]--;
            }
            else
            {
                return;
            }
            this.PlayMoveSound();
            this.StartMarkerMove(playerIndex);
        }

        /// <summary>
        /// The first move from Still picks Count / 2, the row just below the start point (row 2 of
        /// 4 or of 5). Later moves step down and stop at Count - 1.
        /// </summary>
        private void MoveDown(int playerIndex)
        {
            this.StopMarker(playerIndex);
            if (markerMotion[playerIndex] == Motion.Still)
            {
                markerMotion[playerIndex] = Motion.Moving;
                selectedRows[playerIndex] = level.Count / 2;
            }
            else if (selectedRows[playerIndex] < level.Count - 1)
            {
                selectedRows[playerIndex]++;
            }
            else
            {
                return;
            }
            this.PlayMoveSound();
            this.StartMarkerMove(playerIndex);
        }

        /// <summary>
        /// Only the tween's end Y is set, taken from the selected row's layout position;
        /// markerMoving makes WaitForAnimations wait for this tween.
        /// </summary>
        private void StartMarkerMove(int playerIndex)
        {
            markerMoves[playerIndex].EndY(level.Positions[selectedRows[playerIndex]].Y);
            markerMoves[playerIndex].Open();
            markerMoving[playerIndex] = true;
        }

        /// <summary>
        /// Records the round in Model with true only for the winning side; indexes other than 0 and
        /// 1 record nothing.
        /// </summary>
        private void HighlightWinner(int playerIndex)
        {
            switch (playerIndex)
            {
                case 0:
                    Model.RecordAnswers(true, false);
                    return;

                case 1:
                    Model.RecordAnswers(false, true);
                    return;
            }
        }

        /// <summary>
        /// Records a round with no winner; playerIndex is not used.
        /// </summary>
        private void ClearHighlight(int playerIndex)
        {
            Model.RecordAnswers(false, false);
        }

        /// <summary>
        /// Any index other than 0 or 1 counts as the other player not being done.
        /// </summary>
        private bool IsOtherPlayerDone(int playerIndex)
        {
            switch (playerIndex)
            {
                case 0:
                    return playerDone[1];
                case 1:
                    return playerDone[0];
                default:
                    return false;
            }
        }

        /// <summary>
        /// A correct row ends the round for both players at once. The outcome goes to Model, and
        /// GetBarWidth is read after RecordAnswers, so the bar tween targets the counts as they
        /// stand after that call. The other player is not marked done, but roundOver stops
        /// UpdatePlayers from reading anyone's input.
        /// </summary>
        private void Jump(int playerIndex)
        {
            this.StopMarker(playerIndex);
            if (level.Flags[selectedRows[playerIndex]])
            {
                this.OnRoundEnded();
                this.HighlightWinner(playerIndex);
                successMessages[playerIndex].Action.Open();
                roundOver = true;
                successAnimations[playerIndex].Open();
                barTweens[playerIndex].EndValue(this.GetBarWidth(playerIndex));
                barTweens[playerIndex].Open();
                return;
            }

            // A wrong row only takes this player out of the round. The round ends with no winner
            // if the other player has already missed, and the fail animation and message play in
            // either case.
            playerDone[playerIndex] = true;
            if (this.IsOtherPlayerDone(playerIndex))
            {
                this.OnRoundEnded();
                this.ClearHighlight(playerIndex);
                roundOver = true;
            }

            failAnimations[playerIndex].Open();
            failMessages[playerIndex].Action.Open();
        }

        /// <summary>
        /// The drawing order sets the layering: background and decorations, phone, markers with two
        /// overlays, rows and texts, messages, then bars. The banners are drawn only while the
        /// screen is visible and focused, and DrawComponents runs last.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            this.DrawBackground();
            spriteBatch.Draw(phone.Texture, phone.Offset, widgetsColor);
            this.DrawMarkers();
            this.DrawRows();
            this.DrawMessages();
            this.DrawBars();

            if (IsVisibleAndFocused())
            {
                screenManager.TopBanner.RenderScreen(spriteBatch);
                screenManager.BottomBanner.RenderScreen(spriteBatch);
            }

            this.DrawComponents(gameTime);
        }

        /// <summary>
        /// markerOrigins is the texture centre, so adding it to the position and passing it as the
        /// origin rotates each marker about its centre while markerPositions stays its top-left.
        /// phonesBug and lifeIndicator are drawn after the markers and cover them.
        /// </summary>
        private void DrawMarkers()
        {
            for (int i = 0; i < 2; i++)
            {
                spriteBatch.Draw(markerTexture, markerPositions[i].Position() + markerOrigins[i], null, Color.White, markerRotations[i].Value(), markerOrigins[i], 1f, SpriteEffects.None, 0f);
            }
            spriteBatch.Draw(phonesBug.Texture, phonesBug.Offset, widgetsColor);
            spriteBatch.Draw(lifeIndicator.Texture, lifeIndicator.Offset, widgetsColor);
        }

        /// <summary>
        /// Each decoration draws the rectangle given by its Surface.Bounds() from its Timeline
        /// texture, at the decoration's fixed origin.
        /// </summary>
        private void DrawBackground()
        {
            spriteBatch.Draw(background.Texture, background.Offset, widgetsColor);

            foreach (var decoration in decorations)
            {
                spriteBatch.Draw(decoration.Timeline.Texture(), decoration.Origin, decoration.Surface.Bounds(), widgetsColor);
            }
        }

        /// <summary>
        /// Rows and labels are hidden once phase leaves Idle. levelJustLoaded, set by
        /// FinishLoadingLevel, is cleared only here.
        /// </summary>
        private void DrawRows()
        {
            if (phase != Phase.Idle) return;

            if (!loadingLevel && levelJustLoaded)
            {
                levelJustLoaded = false;
            }

            // Every label is drawn at the shared LabelScale, so all rows appear at one text size.
            for (int i = 0; i < level.Count; i++)
            {
                spriteBatch.Draw(rowTexture, level.Positions[i], widgetsColor);
                this.questionDescription.Draw(spriteBatch, level.Labels[i], level.LabelPositions[i], colorShadow, level.LabelScale);
            }

            this.answerDescription.Draw(spriteBatch, level.Title, level.TitlePosition, nahColor, level.TitleScale);
        }

        private void DrawMessages()
        {
            foreach (var message in messages)
            {
                spriteBatch.Draw(message.Timeline.Texture(), message.Origin, message.Surface.Bounds(), widgetsColor);
            }
        }

        /// <summary>
        /// bars[i].Bounds is passed as the source rectangle, so the bar texture is cropped to the
        /// tweened width rather than stretched. Result messages appear only while their sequence is
        /// visible.
        /// </summary>
        private void DrawBars()
        {
            spriteBatch.Draw(bottomTexture, bottomPosition, widgetsColor);
            for (int i = 0; i < 2; i++)
            {
                spriteBatch.Draw(bars[i].Texture, bars[i].Offset, bars[i].Bounds, widgetsColor);
                spriteBatch.Draw(barHeads[i].Texture, barHeads[i].Offset, widgetsColor);
                spriteBatch.Draw(barAvatars[i].Texture, barAvatars[i].Offset, widgetsColor);
                if (successMessages[i].Action.IsVisible())
                {
                    spriteBatch.Draw(successMessages[i].Timeline.Texture(), successMessages[i].Origin, successMessages[i].Surface.Bounds(), widgetsColor);
                }
                if (failMessages[i].Action.IsVisible())
                {
                    spriteBatch.Draw(failMessages[i].Timeline.Texture(), failMessages[i].Origin, failMessages[i].Surface.Bounds(), widgetsColor);
                }
            }
        }

        protected override void Services()
        {
            this.PlayBackgroundSound();
        }

        protected override void Content()
        {
            this.StopSounds();
        }

        /// <summary>
        /// The background loop is opened with Assets.Open, and the short effects with
        /// Assets.OpenStreamed.
        /// </summary>
        private void LoadSounds()
        {
            backgroundSound = Assets.Open(StringTable.Text244());
            moveSound = Assets.OpenStreamed(StringTable.Text245());
            jumpSound = Assets.OpenStreamed(StringTable.Text246());
            landSound = Assets.OpenStreamed(StringTable.Text247());
            startSound = Assets.OpenStreamed(StringTable.Text248());
            newLevelSound = Assets.OpenStreamed(StringTable.Text249());
        }

        /// <summary>
        /// Loops at volume 0.6. Because Update calls this on every frame, the State check decides
        /// on each frame whether Play is issued.
        /// </summary>
        private void PlayBackgroundSound()
        {
            if (Settings2.SoundEnabled() && backgroundSound.State == ScreenMode.Borderless)
            {
                backgroundSound.Play(true, 0.6f, 0f);
            }
        }

        private void StopSounds()
        {
            backgroundSound.StopAll();
        }

        private void PlayMoveSound()
        {
            if (Settings2.SoundEnabled())
            {
                moveSound.Play(false, 0.1f, 0f);
            }
        }

        private void PlayJumpSound()
        {
            if (Settings2.SoundEnabled())
            {
                jumpSound.Play(false, 0.5f, 0f);
            }
        }

        private void PlayLandSound()
        {
            if (Settings2.SoundEnabled())
            {
                landSound.Play(false, 1f, 0f);
            }
        }

        private void PlayStartSound()
        {
            if (Settings2.SoundEnabled())
            {
                startSound.Play(false, 1f, 0f);
            }
        }

        /// <summary>
        /// Skipped while Services() on this screen, viewed as a TransitionScreen, is true. Update
        /// plays it once on the first frame, and BuildLevel plays it for each level.
        /// </summary>
        private void PlayNewLevelSound()
        {
            if (Settings2.SoundEnabled() && !((TransitionScreen)this).Services())
            {
                newLevelSound.Play(false, 1f, 0f);
            }
        }

        /// <summary>
        /// Cancels only this player's marker tween and animations; the other player's keep running.
        /// </summary>
        private void StopMarker(int playerIndex)
        {
            if (markerMoves[playerIndex].IsVisible())
            {
                markerMoves[playerIndex].Close();
            }
            if (successAnimations[playerIndex].IsVisible())
            {
                successAnimations[playerIndex].Close();
            }
            if (failAnimations[playerIndex].IsVisible())
            {
                failAnimations[playerIndex].Close();
            }
        }

        /// <summary>
        /// A null keyboard never ends the match, which sends WaitForAnimations on to the next
        /// level.
        /// </summary>
        private bool IsMatchOver(KeyboardInput keys)
        {
            if (keys == null)
            {
                return false;
            }
            return MatchResultScreen.IsFinished(keys, Model);
        }

        /// <summary>
        /// Called from LoadLevelContent for the first level and from WaitForAnimations between
        /// rounds.
        /// </summary>
        private void NextLevel()
        {
            for (int i = 0; i < 2; i++)
            {
                markerMoving[i] = false;
            }
            // Replaces level with its own copy before Model advances; the copy carries only the
            // first Count entries of each array.
            if (level != null)
            {
                this.SnapshotLevel();
            }
            // Model.Start advances to the next question. A null Model afterwards means there is
            // nothing to build, and the current level stays shown.
            Model.Start();
            if (((Stopwatch<QuizContent>)Model).Model == null)
            {
                return;
            }
            // When Services() is false, the build is queued with loadingLevel set, which holds
            // input and the next round step until FinishLoadingLevel clears it. Otherwise the
            // level is built right here.
            if (!((TransitionScreen)this).Services())
            {
                loadingLevel = true;
                levelJustLoaded = false;
                TaskRunner.Queue(this.FinishLoadingLevel);
                return;
            }
            this.BuildLevel();
        }

        /// <summary>
        /// Runs from TaskRunner, and clears loadingLevel only after BuildLevel has published the
        /// new level.
        /// </summary>
        private void FinishLoadingLevel()
        {
            this.BuildLevel();
            loadingLevel = false;
            levelJustLoaded = true;
        }

        private void SnapshotLevel()
        {
            if (((Stopwatch<QuizContent>)Model).Model == null)
            {
                return;
            }
            level = level.Clone();
        }

        /// <summary>
        /// Builds a fresh LevelData, lays out rows, sizes text, places markers, then resets both
        /// players and roundOver before publishing the result to Update.
        /// </summary>
        private void BuildLevel()
        {
            var data = new LevelData();
            data.LoadFrom(Model);
            LayoutRows(data);
            // Text is measured and preloaded only when both renderers report loaded; otherwise
            // label and title positions stay zero and their scales stay 1.
            if (questionDescription.IsLoaded() && answerDescription.IsLoaded())
            {
                this.CalculateQuestionsText(data);
                answerDescription.Preload(data.Title);
                for (int i = 0; i < data.Count; i++)
                {
                    questionDescription.Preload(data.Labels[i]);
                }
            }
            this.PlaceMarkers(data);
            this.PlayNewLevelSound();
            for (int i = 0; i < 2; i++)
            {
                playerDone[i] = false;
            }
            roundOver = false;
            // pendingLevel is assigned before the volatile flag, so Update, which tests the flag
            // first, never picks up an earlier level.
            pendingLevel = data;
            levelPending = true;
        }

        /// <summary>
        /// Places both markers, reset to Still, halfway between rows Count / 2 - 1 and Count / 2.
        /// With four rows at y 200, 300, 400 and 500 that is y 350. This needs at least two rows.
        /// </summary>
        private void PlaceMarkers(LevelData data)
        {
            float middle = (data.Positions[data.Count / 2].Y + data.Positions[data.Count / 2 - 1].Y) / 2f;

            markerMotion[0] = Motion.Still;
            markerPositions[0].SetX(370f);
            markerPositions[0].SetY(middle);

            markerMotion[1] = Motion.Still;
            markerPositions[1].SetX(865f);
            markerPositions[1].SetY(middle);
        }

        /// <summary>
        /// Spaces Count rows evenly inside the band from y 100 to 600, leaving a gap at each end.
        /// Four rows give a step of 500 / 5 = 100, placing rows at y 200, 300, 400 and 500, all at
        /// x 395.
        /// </summary>
        private static void LayoutRows(LevelData data)
        {
            float top = 100f;
            float step = (600f - top) / (data.Count + 1f);
            top += step;
            for (int i = 0; i < data.Count; i++)
            {
                data.Positions[i].X = 395f;
                data.Positions[i].Y = top;
                top += step;
            }
        }

        /// <summary>
        /// Uses one LabelScale for all labels: the smallest scale that fits every label into
        /// questionRect, never above 1. For example, a 670 by 30 label gives min(1, 335 / 670) =
        /// 0.5. It is then centred at x (1280 - 335) / 2 = 472.5 and placed at y row + 4 + (61 -
        /// 15) / 2, which is row + 27.
        /// </summary>
        private void CalculateQuestionsText(LevelData data)
        {
            var sizes = new Vector2[data.Count];
            data.LabelScale = 1.0f;
            for (int i = 0; i < data.Count; i++)
            {
                sizes[i] = questionDescription.Measure(data.Labels[i]);

                // A measured size of zero divides to infinity in float arithmetic, and Min then
                // keeps the scale at 1.
                float questionScale = System.Math.Min(1.0f, questionRect.Width / sizes[i].X);
                float imageScale = System.Math.Min(1.0f, questionRect.Height / sizes[i].Y);
                data.LabelScale = System.Math.Min(System.Math.Min(questionScale, imageScale), data.LabelScale);
            }

            for (int i = 0; i < data.Count; i++)
            {
                data.LabelPositions[i].X = (1280f - data.LabelScale * sizes[i].X) / 2;

                data.LabelPositions[i].Y = data.Positions[i].Y + 4f +
                    (questionRect.Height - data.LabelScale * sizes[i].Y) / 2;
            }

            // The title gets its own scale, fitted to ansRect's width and height and centred
            // inside it.
            Vector2 answerSize = answerDescription.Measure(data.Title);

            float widthScale = System.Math.Min(1.0f, ansRect.Width / answerSize.X);
            float heightScale = System.Math.Min(1.0f, ansRect.Height / answerSize.Y);
            data.TitleScale = System.Math.Min(widthScale, heightScale);
            data.TitlePosition.X = ansRect.X + (ansRect.Width - data.TitleScale * answerSize.X) / 2;
            data.TitlePosition.Y = ansRect.Y + (ansRect.Height - data.TitleScale * answerSize.Y) / 2;
        }

        /// <summary>
        /// Runs from TaskRunner. All textures are loaded before NextLevel builds the first level,
        /// and markerTexture's size sets the marker origins. SetIsLoaded(false) comes last.
        /// </summary>
        private void LoadLevelContent()
        {
            base.OnLoadContent();
            background.Load(content, false);
            phone.Load(content, false);
            phonesBug.Load(content, false);
            lifeIndicator.Load(content, false);
            rowTexture = content.Load<Texture2D>(StringTable.Text250());
            markerTexture = content.Load<Texture2D>(StringTable.Text251());
            // Uses integer halves of the texture size, so a 45-pixel width gives an origin x of
            // 22.
            markerOrigins[0] = markerOrigins[1] = new Vector2(markerTexture.Width / 2, markerTexture.Height / 2);

            for (int i = 0; i < MaxPlayerCount; i++)
            {
                barHeads[i].Load(content, false);
                bars[i].Load(content, false);
                barAvatars[i].Load(content, false);
            }
            bottomTexture = content.Load<Texture2D>(StringTable.Text252());
            this.NextLevel();
            this.SetIsLoaded(false);
        }
    }
}
