namespace Game
{
    using App.Screens2;
    using App.Strings;
    using Audio;
    using Core;
    using Core2;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Keys = Microsoft.Xna.Framework.Input.Keys;
    using NumberWords;
    using Puzzles;
    using System;
    using System.Collections.Generic;
    using Operation = Audio.Operation;

    /// <summary>
    /// Play screen for the Completed games, whose model is an ActionPicker. Each question shows the
    /// item's text at the top and the picker's action items as a row of tiles. The player picks a
    /// tile by holding the cursor on it, or presses number key 1..n. A right pick is the model's
    /// first result, so the round ends when MatchResultScreen.IsFinished reports the model reset,
    /// and the match result screen follows.
    /// </summary>
    internal class GameScreen : Puzzles.GameScreen2<ActionPicker>
    {
        /// <summary>
        /// Seconds the marked tiles stay on screen after an answer before the next question.
        /// </summary>
        private const double FeedbackSeconds = 1.2;

        private const float TileWidth = 257f;
        private const float TileHeight = 87f;
        private const float TileGap = 30f;
        private const float TileTop = 330f;

        private readonly Sprite background;
        private readonly Sprite bar;
        private readonly Sprite barHead;
        private readonly TextSprite[] tiles;
        private readonly TextureTextRenderer questionRenderer = new TextureTextRenderer(Operation.Add);
        private readonly Rectangle questionRect = new Rectangle(164, 80, 952, 55);
        private readonly Color questionColor = new Color(231, 246, 254);
        private readonly Vector2 bottomPosition = new Vector2(0f, 600f);
        private Texture2D rowTexture;
        private Texture2D bottomTexture;
        private string questionText = string.Empty;
        private Vector2 questionPosition;
        private float questionScale = 1f;
        private GamePhase phase = GamePhase.Loading;
        private double feedbackRemaining;
        private bool resultsShown;
        private SoundClip backgroundSound;
        private SoundClip moveSound;
        private SoundClip wrongSound;
        private SoundClip rightSound;
        private SoundClip newQuestionSound;

        /// <summary>
        /// The picker's items are built by the model's constructor, so their count is known here
        /// and one tile is made for each. The tiles are components of this screen, so they are
        /// loaded and drawn with it.
        /// </summary>
        public GameScreen(IGameDescriptor descriptor) : base(StringTable.Text202(), descriptor)
        {
            this.background = new Sprite(0f, 0f, StringTable.Text203());
            this.bar = new Sprite(0f, 685f, StringTable.Text231());
            this.barHead = new Sprite(0f, 671f, StringTable.Text227());
            IList<ActionItem> items = this.Model.Items();
            this.tiles = new TextSprite[items.Count];
            // The tiles form one centred row. Example: three tiles need 3 * 257 + 2 * 30 = 831
            // pixels, so the first starts at x 224.
            float left = (1280f - ((items.Count * TileWidth) + ((items.Count - 1) * TileGap))) / 2f;
            for (int i = 0; i < this.tiles.Length; i++)
            {
                Rectangle area = new Rectangle((int) (left + (i * (TileWidth + TileGap))), (int) TileTop, (int) TileWidth, (int) TileHeight);
                this.tiles[i] = new TextSprite(i, area, this.GetTileText(items, i));
                this.AddScreen(this.tiles[i]);
            }
            this.AddScreen(this.questionRenderer);
        }

        public override string ToString()
        {
            return StringTable.Text243();
        }

        /// <summary>
        /// The tiles join the board here, where the level controller is first available. The
        /// handler is removed again in OnDispose.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            foreach (TextSprite tile in this.tiles)
            {
                tile.RegisterFrameChanged(this.OnTileClicked);
            }
            this.Input.Board().AddTiles(this.tiles);
            this.LoadSounds();
        }

        /// <summary>
        /// An overlay such as the options screen replaces the board's tiles with its own, so the
        /// tiles are put back whenever this screen becomes the active one again.
        /// </summary>
        protected override void OnScreenStateChanged(ScoreKind previous, ScoreKind current)
        {
            base.OnScreenStateChanged(previous, current);
            if (current == ScoreKind.Bronze)
            {
                this.Input.Board().AddTiles(this.tiles);
            }
        }

        protected override void OnLoadContent()
        {
            base.OnLoadContent();
            this.background.Load(content, false);
            this.bar.Load(content, false);
            this.barHead.Load(content, false);
            this.rowTexture = content.Load<Texture2D>(StringTable.Text250());
            this.bottomTexture = content.Load<Texture2D>(StringTable.Text252());
            this.NextQuestion();
        }

        protected override void OnDispose()
        {
            foreach (TextSprite tile in this.tiles)
            {
                tile.UnregisterFrameChanged(this.OnTileClicked);
                if (this.Input != null)
                {
                    this.Input.Board().RemoveTile(tile);
                }
            }
            base.OnDispose();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            this.PlayBackgroundSound();
            switch (this.phase)
            {
                case GamePhase.Asking:
                    this.ReadKeys(input);
                    break;

                case GamePhase.Feedback:
                    this.feedbackRemaining -= gameTime.ElapsedGameTime.TotalSeconds;
                    if (this.feedbackRemaining <= 0.0)
                    {
                        this.NextOrFinish(input);
                    }
                    break;

                case GamePhase.Finished:
                    this.ShowResults();
                    break;
            }
        }

        /// <summary>
        /// Number key 1 picks the first tile, 2 the second, and so on.
        /// </summary>
        private void ReadKeys(KeyboardInput keyboard)
        {
            if (keyboard == null)
            {
                return;
            }
            for (int i = 0; i < this.tiles.Length; i++)
            {
                if (keyboard.WasKeyReleased(Keys.D1 + i) || keyboard.WasKeyReleased(Keys.NumPad1 + i))
                {
                    Play(this.moveSound, 0.1f);
                    this.Answer(i);
                    return;
                }
            }
        }

        /// <summary>
        /// The board raises the tile's change once the cursor has been held on it; the frame index
        /// is the tile's position in the row.
        /// </summary>
        private void OnTileClicked(object sender, EventArgs e)
        {
            this.Answer(((IAnimatedSprite) sender).FrameIndex());
        }

        /// <summary>
        /// A pick is right when the chosen item's pattern is the question's pattern. The result is
        /// recorded as the first player's and the right tile is marked green, a wrong pick red.
        /// </summary>
        private void Answer(int index)
        {
            if ((this.phase != GamePhase.Asking) || (index < 0) || (index >= this.Model.Items().Count))
            {
                return;
            }
            Pattern expected = ((Stopwatch<ActionContent>) this.Model).Model().Content();
            bool correct = this.Model.Items()[index].Action() == expected;
            this.Model.RecordAnswers(correct, false);
            for (int i = 0; i < this.tiles.Length; i++)
            {
                if (this.Model.Items()[i].Action() == expected)
                {
                    this.tiles[i].SetTint(Color.LightGreen);
                }
                else if (i == index)
                {
                    this.tiles[i].SetTint(Color.Red);
                }
            }
            if (correct)
            {
                Play(this.rightSound, 1f);
            }
            else
            {
                Play(this.wrongSound, 0.5f);
            }
            this.feedbackRemaining = FeedbackSeconds;
            this.phase = GamePhase.Feedback;
        }

        private void NextOrFinish(KeyboardInput keyboard)
        {
            if ((keyboard != null) && MatchResultScreen.IsFinished(keyboard, this.Model))
            {
                this.phase = GamePhase.Finished;
                return;
            }
            this.NextQuestion();
        }

        /// <summary>
        /// Model.Start makes the next question. A null owner afterwards means there is nothing
        /// more to ask, and the round ends.
        /// </summary>
        private void NextQuestion()
        {
            this.Model.Start();
            ActionContent question = ((Stopwatch<ActionContent>) this.Model).Model();
            if (question == null)
            {
                this.phase = GamePhase.Finished;
                return;
            }
            this.questionText = ((ContentItem) question).Content();
            IList<ActionItem> items = this.Model.Items();
            for (int i = 0; i < this.tiles.Length; i++)
            {
                this.tiles[i].SetText(this.GetTileText(items, i));
                this.tiles[i].SetTint(Color.White);
            }
            this.LayoutQuestion();
            this.PlayNewQuestionSound();
            this.phase = GamePhase.Asking;
        }

        /// <summary>
        /// The question is scaled down to fit its rectangle, never up, and centred in it.
        /// </summary>
        private void LayoutQuestion()
        {
            this.questionScale = 1f;
            this.questionPosition = new Vector2(this.questionRect.X, this.questionRect.Y);
            if (!this.questionRenderer.IsLoaded() || string.IsNullOrEmpty(this.questionText))
            {
                return;
            }
            this.questionRenderer.Preload(this.questionText);
            Vector2 size = this.questionRenderer.Measure(this.questionText);
            float widthScale = Math.Min(1f, this.questionRect.Width / size.X);
            float heightScale = Math.Min(1f, this.questionRect.Height / size.Y);
            this.questionScale = Math.Min(widthScale, heightScale);
            this.questionPosition.X = this.questionRect.X + ((this.questionRect.Width - (this.questionScale * size.X)) / 2f);
            this.questionPosition.Y = this.questionRect.Y + ((this.questionRect.Height - (this.questionScale * size.Y)) / 2f);
        }

        private string GetTileText(IList<ActionItem> items, int index)
        {
            if ((index < items.Count) && (items[index].Text() != null))
            {
                return string.Format("{0}. {1}", index + 1, items[index].Text());
            }
            return string.Empty;
        }

        private void ShowResults()
        {
            if (this.resultsShown)
            {
                return;
            }
            this.resultsShown = true;
            Style = Speed2.Slow;
            MatchResultScreen.Show(screenManager, this);
        }

        /// <summary>
        /// Drawn back to front: background, question strip and text, tiles, progress bar, banners,
        /// and last the board's cursor.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            spriteBatch.Draw(this.background.Texture, this.background.Offset, Color.White);
            spriteBatch.Draw(this.bottomTexture, this.bottomPosition, Color.White);
            if (this.phase != GamePhase.Loading)
            {
                spriteBatch.Draw(this.rowTexture, new Rectangle(this.questionRect.X, this.questionRect.Y - 4, this.questionRect.Width, this.questionRect.Height + 8), Color.White);
                this.questionRenderer.Draw(spriteBatch, this.questionText, this.questionPosition, this.questionColor, this.questionScale);
            }
            this.DrawComponents(gameTime);
            this.DrawProgress();
            if (this.IsVisibleAndFocused())
            {
                screenManager.TopBanner.RenderScreen(spriteBatch);
                screenManager.BottomBanner.RenderScreen(spriteBatch);
            }
            this.Input.Board().Advance(gameTime);
        }

        /// <summary>
        /// The bar grows from 24 pixels by up to 560 with the share of right answers in Count,
        /// as the first player's bar does on LevelScreen. Example: 5 of 20 gives 24 + 140.
        /// </summary>
        private void DrawProgress()
        {
            int count = Math.Max(1, this.Model.Count());
            this.bar.Bounds.Width = 24 + (int) (560f * (Math.Min(((TimedActivity<ActionContent>) this.Model).PrimaryCount(), count) / (float) count));
            this.bar.Bounds.Height = 23;
            this.barHead.Offset.X = this.bar.Offset.X + this.bar.Bounds.Width;
            spriteBatch.Draw(this.bar.Texture, this.bar.Offset, this.bar.Bounds, Color.White);
            spriteBatch.Draw(this.barHead.Texture, this.barHead.Offset, Color.White);
        }

        protected override void Services()
        {
            this.PlayBackgroundSound();
        }

        protected override void Content()
        {
            this.backgroundSound.StopAll();
        }

        private void LoadSounds()
        {
            this.backgroundSound = Assets.Open(StringTable.Text244());
            this.moveSound = Assets.OpenStreamed(StringTable.Text245());
            this.wrongSound = Assets.OpenStreamed(StringTable.Text246());
            this.rightSound = Assets.OpenStreamed(StringTable.Text247());
            this.newQuestionSound = Assets.OpenStreamed(StringTable.Text249());
        }

        private void PlayBackgroundSound()
        {
            // Called every frame; the clip is started only while it reports the stopped state.
            if (Settings2.SoundEnabled() && (this.backgroundSound.State == ScreenMode.Borderless))
            {
                this.backgroundSound.Play(true, 0.6f, 0f);
            }
        }

        /// <summary>
        /// Plays a clip once, when sound is on.
        /// </summary>
        private static void Play(SoundClip clip, float volume)
        {
            if (Settings2.SoundEnabled())
            {
                clip.Play(false, volume, 0f);
            }
        }

        private void PlayNewQuestionSound()
        {
            if (Settings2.SoundEnabled() && !((TransitionScreen) this).Services())
            {
                this.newQuestionSound.Play(false, 1f, 0f);
            }
        }

        private enum GamePhase
        {
            Loading,
            Asking,
            Feedback,
            Finished
        }
    }
}
