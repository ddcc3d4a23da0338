/*
 * Shows a best-score result. A vertical gauge fills to Progress / Attempts of its height, animated
 * by one ScalarTween. On a perfect score, a second tween starts once the gauge tween is no longer
 * visible, and the trophy image replaces the gauge while that tween is visible. The gauge and
 * frame textures and the gauge rectangle depend on which of four screen types the session's screen
 * is; any other type throws. The elapsed time and the score are fitted to fixed boxes at one
 * shared scale and centred. Update starts the gauge on its first call and then copies the tween
 * value into the draw rectangles every frame.
 */
using System;
using App.Strings;
using Audio;
using Core;
using Core2;
using Exercises;
using Game;
using NumberWords;
using Puzzles;
using Scalar = NumberWords.Scalar;

namespace App.Screens2
{
    /// <summary>
    /// 表示最高成績場景的類別。
    /// </summary>
    internal class ReplayScreen : TransitionScreen
    {
        /// <summary>
        /// 獎盃動畫的時間。
        /// </summary>
        private const float TrophyDuration = 7f;

        /// <summary>
        /// 量表動畫的時間。
        /// </summary>
        private const float GaugeDuration = 1.5f;

        /// <summary>
        /// 得分的顯示範圍。
        /// </summary>
        private static readonly Microsoft.Xna.Framework.Rectangle ScoreArea = new Microsoft.Xna.Framework.Rectangle(1015, 564, 200, 70);

        /// <summary>
        /// 時間的顯示範圍。
        /// </summary>
        private static readonly Microsoft.Xna.Framework.Rectangle TimeArea = new Microsoft.Xna.Framework.Rectangle(65, 564, 200, 70);

        /// <summary>
        /// 獎盃用的材質物件。
        /// </summary>
        private Microsoft.Xna.Framework.Graphics.Texture2D trophyTexture;

        /// <summary>
        /// 背景用的材質物件。
        /// </summary>
        private Microsoft.Xna.Framework.Graphics.Texture2D backgroundTexture;

        /// <summary>
        /// Fetched in OnInitialize. Draw and the Bronze state change reach the board through it.
        /// </summary>
        private ILevelController levelController;

        /// <summary>
        /// 用於繪製最佳成績檔案內容的繪圖處理物件。
        /// </summary>
        private GlyphTextRenderer textRenderer;

        /// <summary>
        /// Frame image drawn at gaugeOrigin and cropped by frameSource, so its visible height
        /// shrinks as the fill grows.
        /// </summary>
        private Microsoft.Xna.Framework.Graphics.Texture2D frameTexture;

        /// <summary>
        /// 儲存並領受使用者互動的函式庫物件。
        /// </summary>
        private Component[] buttons;
        /// <summary>
        /// Fill image. Only the part in gaugeSource is drawn, at gaugePosition.
        /// </summary>
        private Microsoft.Xna.Framework.Graphics.Texture2D gaugeTexture;

        /// <summary>
        /// The session whose screen supplies the counts, time and the type checked in
        /// OnLoadContent.
        /// </summary>
        private IGameSession session;

        /// <summary>
        /// 量表的範圍。
        /// </summary>
        private Microsoft.Xna.Framework.Rectangle gaugeBounds;

        /// <summary>
        /// 量表的來源範圍。
        /// </summary>
        private Microsoft.Xna.Framework.Rectangle gaugeSource;

        /// <summary>
        /// 框架的來源範圍。
        /// </summary>
        private Microsoft.Xna.Framework.Rectangle frameSource;

        /// <summary>
        /// 表示顯示方塊的目標位置。
        /// </summary>
        private Microsoft.Xna.Framework.Vector2 gaugeOrigin;

        /// <summary>
        /// 量表的補間動畫。
        /// </summary>
        private ScalarTween gaugeTween;

        /// <summary>
        /// 表示累積分數的值。
        /// </summary>
        private Scalar gaugeValue;

        /// <summary>
        /// 表示顯示方塊的位置。
        /// </summary>
        private Microsoft.Xna.Framework.Vector2 gaugePosition;

        /// <summary>
        /// 表示時間的顯示字串。
        /// </summary>
        private string timeText;

        /// <summary>
        /// 時間文字的位置。
        /// </summary>
        private Microsoft.Xna.Framework.Vector2 timePosition;

        /// <summary>
        /// 文字的縮放比例。
        /// </summary>
        private float textScale;

        /// <summary>
        /// 表示得分的顯示字串。
        /// </summary>
        private string scoreText;

        /// <summary>
        /// 得分文字的位置。
        /// </summary>
        private Microsoft.Xna.Framework.Vector2 scorePosition;

        /// <summary>
        /// 是否已顯示獎盃。
        /// </summary>
        private bool trophyShown;

        /// <summary>
        /// 獎盃動畫的值。
        /// </summary>
        private Scalar trophyValue;

        /// <summary>
        /// 獎盃的補間動畫。
        /// </summary>
        private ScalarTween trophyTween;

        /// <summary>
        /// 量表動畫是否已開始。
        /// </summary>
        private bool gaugeStarted;
        /// <summary>
        /// True only when Attempts equals Progress and Attempts is above zero. It is set in
        /// OnInitialize, which runs before OnLoadContent reads it to load the trophy.
        /// </summary>
        private bool isPerfect;
        /// <summary>
        /// Stops the trophy tween from being opened a second time.
        /// </summary>
        private bool trophyStarted;

        /// <summary>
        /// 初始化所有欄位。
        /// </summary>
        /// <param name="dataFile">成績檔案</param>
        public ReplayScreen(TransitionScreen dataFile)
            : base(StringTable.aAw())
        {
            // Anything other than an IGameSession throws ArgumentException here, before any field
            // is set.
            if (!(dataFile is IGameSession))
            {
                throw new ArgumentException(StringTable.aaL());
            }

            this.session = (IGameSession)dataFile;

            // 實體化按鈕。
            this.buttons = new Component[]
                        {
                            new TextSprite(0, new Microsoft.Xna.Framework.Vector2(185f, 22f), StringTable.aal()),
                            new TextSprite(1, new Microsoft.Xna.Framework.Vector2(843f, 22f), StringTable.aaM())
                        };

            this.textRenderer = new GlyphTextRenderer(Status.Busy);
            this.AddScreen(this.textRenderer);

            // 設定按鈕。
            foreach (var area in this.buttons)
            {
                // Handlers are attached in the constructor here, and OnDispose detaches them.
                area.RegisterFrameChanged(this.OnButtonClicked);
                this.AddScreen(area);
            }

            this.gaugeValue = new Scalar();
            this.trophyValue = new Scalar();
            // The gauge tween gets only its target value now; start, end and duration are set in
            // StartGauge. The trophy tween is built with 1.0, 0.0 and TrophyDuration (7).
            this.gaugeTween = componentGroup.Add<ScalarTween>(new ScalarTween(gaugeValue));
            this.trophyTween = componentGroup.Add<ScalarTween>(new ScalarTween(trophyValue, 1.0f, 0.0f, TrophyDuration));
        }

        #region Method

        /// <summary>
        /// 實體化「最大成績截圖」
        /// </summary>
        /// <param name="m">傳送的訊息。</param>
        /// <param name="parent">
        /// 實體化「最大成績截圖」的場景。
        /// </param>
        public static void Show(ScreenManager m, TransitionScreen parent)
        {
            // 鎖定資料，防止被非預料的變更
            ((IGameSession)parent).Screen().Elapsed();
            // The parent must already be an IGameSession, or the cast on the line above throws
            // first.
            var scene = new ReplayScreen(parent);
            LoadingScreen.ShowWithScreens(m, true, new TransitionScreen[] { scene });
        }

        #region Static

        /// <summary>
        /// 取得指定項目的狀態。
        /// </summary>
        /// <param name="context">輸入。</param>
        /// <param name="region">項目。</param>
        /// <returns>項目的狀態。</returns>
        public static bool IsFinished(KeyboardInput context, IRotatableItem region)
        {
            // Returns the region's IsReset result.
            return region.IsReset();
        }
        #endregion

        /// <summary>
        /// 基於配置的狀態更改的過程。
        /// </summary>
        /// <param name="p">之前</param>
        /// <param name="q">新狀態</param>
        protected override void OnScreenStateChanged(ScoreKind p, ScoreKind q)
        {
            // After base handling, entering Bronze enables and then resets the board.
            base.OnScreenStateChanged(p, q);

            // 指定
            if (q == ScoreKind.Bronze)
            {
                this.levelController.Board().SetEnabled(true);
                this.levelController.Board().Reset();
            }
        }

        /// <summary>
        /// 呼叫底層的初始化處理。
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            this.levelController = this.GetService<ILevelController>();

            // 指定按鈕。
            var manager = this.levelController.Board();
            // Buttons are added to the board as tiles, which Draw advances each frame.
            manager.AddTiles(this.buttons);

            // The session's screen must implement IRotatableItem, or this cast throws.
            var manager1 = (IRotatableItem)this.session.Screen();
            // Frame and gauge are placed with their left edge at X 290 and their top at 0.
            this.gaugeOrigin = new Microsoft.Xna.Framework.Vector2(290, 0f);

            // 是否為滿分
            this.isPerfect = (manager1.Attempts() == manager1.Progress()) && (manager1.Attempts() > 0);
        }

        /// <summary>
        /// 請求載入資源。
        /// </summary>
        protected override void OnLoadContent()
        {
            base.OnLoadContent();
            // The background loads before the type check, so it is loaded even when an unsupported
            // type throws below.
            this.backgroundTexture = this.content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(StringTable.aaP()); // 背景圖

            // 根據成績檔案的種類來決定材質物件
            var info = (IRotatableItem)this.session.Screen();

            // The type checks run in order, so a screen matching several types takes the first
            // branch. Each branch sets the gauge height used by StartGauge, for example 506 for
            // QuizScreenBase.
            if (info is QuizScreenBase)
            {
                this.gaugeTexture = this.content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(StringTable.aap());
                this.frameTexture = this.content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(StringTable.aaQ());
                this.gaugeBounds = new Microsoft.Xna.Framework.Rectangle(0, 82, 700, 506);
            }
            else if (info is ChoiceGroup)
            {
                this.gaugeTexture = this.content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(StringTable.aaq());
                this.frameTexture = this.content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(StringTable.aaR());
                this.gaugeBounds = new Microsoft.Xna.Framework.Rectangle(0, 90, 700, 499);
            }
            else if (info is Question)
            {
                this.gaugeTexture = this.content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(StringTable.aar());
                this.frameTexture = this.content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(StringTable.aaS());
                this.gaugeBounds = new Microsoft.Xna.Framework.Rectangle(0, 83, 700, 509);
            }
            else if (info is ChoiceQuizBase)
            {
                this.gaugeTexture = this.content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(StringTable.aas());
                this.frameTexture = this.content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(StringTable.aaT());
                this.gaugeBounds = new Microsoft.Xna.Framework.Rectangle(0, 131, 700, 415);
            }
            else
            {
                // Unknown screen types stop loading here, before any text layout runs.
                throw new NotSupportedException(StringTable.aat());
            }

            // 滿分時載入獎盃
            if (this.isPerfect)
            {
                // Loaded only for a perfect score, the only case in which Update opens the trophy
                // tween and Draw can use this texture.
                this.trophyTexture = this.content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(StringTable.aaU());
            }

            // 決定目前使用時間的顯示字串
            timeText = string.Format(StringTable.aan(), info.Duration().Minutes, info.Duration().Seconds);

            // 取得文字的描繪尺寸。
            var localTimeSize = textRenderer.Measure(timeText); // 時間
            // Each fit factor starts at 1, so text is only shrunk. For example, a 400×70 time
            // string in the 200×70 box gives min(200/400, 70/70, 1) = 0.5.
            var localErrorSize = (1.0f);

            // 調整文字的大小。
            localErrorSize = Math.Min(TimeArea.Width / localTimeSize.X, localErrorSize);
            localErrorSize = Math.Min(TimeArea.Height / localTimeSize.Y, localErrorSize);

            // 決定目前使用分數的顯示字串
            scoreText = string.Format(StringTable.aau(), info.Progress(), info.Attempts());

            // 取得文字的描繪尺寸。
            var localCountSize = textRenderer.Measure(scoreText); // 得分
            var localCountRatio = (1.0f);

            // 調整文字的大小。
            localCountRatio = Math.Min(ScoreArea.Width / localCountSize.X, localCountRatio);
            // The score box is 200×70 like the time box, placed at X 1015.
            localCountRatio = Math.Min(ScoreArea.Height / localCountSize.Y, localCountRatio);

            // 選擇較小縮放，以適正顯示。
            textScale = Math.Min(localCountRatio, localErrorSize);

            // 把顯示框方塊本身的尺寸乘上
            localTimeSize *= textScale;
            // Both sizes are scaled before centring so the offsets use the drawn size.
            localCountSize *= textScale;

            // 置中顯示。
            timePosition = new Microsoft.Xna.Framework.Vector2() // 時間
            {
                X = TimeArea.X + ((TimeArea.Width - localTimeSize.X) / 2),
                Y = TimeArea.Y + ((TimeArea.Height - localTimeSize.Y) / 2)
            };

            // Centring example: a score 160 px wide after scaling gives X = 1015 + (200 − 160) / 2
            // = 1035.
            scorePosition = new Microsoft.Xna.Framework.Vector2() // 得分
            {
                X = ScoreArea.X + ((ScoreArea.Width - localCountSize.X) / 2),
                Y = ScoreArea.Y + ((ScoreArea.Height - localCountSize.Y) / 2)
            };
        }

        /// <summary>
        /// 開始量表的動畫。
        /// </summary>
        /// <param name="count">百分比，如果null則使用成績的比例。</param>
        private void StartGauge(int? count)
        {
            // 停止進行中的動畫。
            if (this.gaugeTween.IsVisible())
            {
                // A visible gauge tween is closed before its values are replaced.
                this.gaugeTween.Close();
            }

            // 取得成績
            var information = (IRotatableItem)this.session.Screen();

            // 計算量表比例。
            float value;
            // Null means the session's own ratio. A number is read as a percentage; for example,
            // 40 becomes 0.4.
            if (!count.HasValue)
            {
                // The fill fraction is Progress / B, for example 3 / 4 = 0.75. With gauge height 506
                // this fills 379.5 px over 1.5 × 0.75 = 1.125 s.
                value = (float)information.Progress() / information.Attempts();
            }
            else
            {
                value = count.Value / 100.0f;
            }

            // 設定動畫的時間。
            ((TimedAnimation<float>)this.gaugeTween).Duration = Math.Max(GaugeDuration * value, 0.1f);

            // 設定初始值。
            this.gaugeTween.SetStartValue(0f);

            // 設定變化量。
            this.gaugeTween.SetEndValue(gaugeBounds.Height * value);

            // 開始動畫。
            this.gaugeTween.Open();

            // 量表的初始位置。
            this.gaugePosition.X = this.gaugeOrigin.X + gaugeBounds.X;
            // The gauge starts at the bottom of its area: origin Y + bounds Y + height, for
            // example 0 + 82 + 506 = 588 for QuizScreenBase. Update then moves it up by the tween
            // value.
            this.gaugePosition.Y = this.gaugeOrigin.Y + gaugeBounds.Height + gaugeBounds.Y;

            this.gaugeSource.X = (int)(this.gaugeOrigin.X + gaugeBounds.X);
            // Read right after opening the tween. Update overwrites this rectangle on every frame
            // while the tween is visible.
            this.gaugeSource.Y = (int)this.gaugeValue.Value();
            this.gaugeSource.Width = gaugeBounds.Width;
            this.gaugeSource.Height = 0;
            this.frameSource.X = gaugeBounds.X;
            this.frameSource.Y = 0;
            this.frameSource.Width = gaugeBounds.Width;
            // With the gauge source height still 0, the frame starts at its full texture height.
            this.frameSource.Height = this.frameTexture.Height - this.gaugeSource.Height;
        }

        /// <summary>
        /// 進行按鈕按下時的處理。
        /// </summary>
        /// <param name="p">
        /// 送訊端物件。
        /// </param>
        /// <param name="q">
        /// 不指定任何值。
        /// </param>
        private void OnButtonClicked(object p, EventArgs q)
        {
            // The sender's frame index is cast to ReplayAction: 0 retries and 1 goes back. Any
            // other value matches no case, so nothing happens.
            var index = (ReplayAction)((IAnimatedSprite)p).FrameIndex();
            switch (index)
            {
                // 重新開始
                case ReplayAction.Retry:
                    this.Retry();
                    break;

                // 返回
                case ReplayAction.Back:
                    this.GoBack();
                    break;
            }
        }

        /// <summary>
        /// 返回選單畫面。
        /// </summary>
        private void GoBack()
        {
            // 移轉狀態
            LoadingScreen.ShowIntro(this.screenManager, this.session.Descriptor());
        }

        /// <summary>
        /// 重新開始。
        /// </summary>
        private void Retry()
        {
            // 清除緩衝。
            SessionReporter.CurrentSession().B(this.session);

            // 變更狀態
            var info = ScreenManager.CreateScreen(this.session.Descriptor());
            // The rebuilt game screen is followed by a ModeSelectScreen that receives the same
            // instance. The cast assumes CreateScreen returned an IGameSession.
            LoadingScreen.ShowWithScreens(this.screenManager, true, new TransitionScreen[] { info, new ModeSelectScreen((IGameSession)info) });
        }

        protected override void OnDispose()
        {
            foreach (var region in this.buttons)
            {
                // Removes the handler attached in the constructor.
                region.UnregisterFrameChanged(this.OnButtonClicked);
            }

            base.OnDispose();
        }

        public override void Update(Microsoft.Xna.Framework.GameTime p)
        {
            this.screenManager.ActivateMenus();

            // 基底的更新處理。
            base.Update(p);
            // The gauge starts on the first Update, after OnLoadContent has set gaugeBounds and
            // frameTexture, which StartGauge reads.
            if (!this.gaugeStarted)
            {
                this.StartGauge(null);
                this.gaugeStarted = true;
            }

            // 開始顯示獎盃。
            if (this.isPerfect && !this.gaugeTween.IsVisible() && !this.trophyStarted)
            {
                // Opened once the gauge tween is no longer visible, so the trophy follows the fill
                // animation, and only for a perfect score.
                this.trophyTween.Open();
                this.trophyStarted = true;
            }

            // The trophy replaces the gauge in Draw only while its tween is visible. Before it
            // starts and after it ends, the gauge is drawn.
            this.trophyShown = this.trophyStarted && this.trophyTween.IsVisible();
            if (this.gaugeTween.IsVisible())
            {
                // Current fill height in pixels, truncated to int.
                int local = (int)this.gaugeValue.Value();

                // 更新量表位置。
                this.gaugePosition.X = this.gaugeOrigin.X + this.gaugeBounds.X;
                // The gauge's top edge rises from the bottom of the area by the fill height. For
                // example, bounds Y 82, height 506 and fill 379 give Y = 0 + 82 + 506 − 379 = 209.
                this.gaugePosition.Y = this.gaugeOrigin.Y + this.gaugeBounds.Height + this.gaugeBounds.Y - local;

                this.gaugeSource.X = this.gaugeBounds.X;
                // The source starts at that same row of the gauge texture, 82 + 506 − 379 = 209,
                // so each pixel is drawn where it sits in the full image.
                this.gaugeSource.Y = this.gaugeBounds.Y + this.gaugeBounds.Height - local;
                // The height runs from that row to the texture's bottom: fill + texture height −
                // 588. For example, a 720-high texture gives 379 + 720 − 588 = 511, which equals
                // 720 − 209.
                this.gaugeSource.Height = local + this.gaugeTexture.Height - (this.gaugeBounds.Y + this.gaugeBounds.Height);
                // The frame is cropped to the rest. With both textures 720 high, the frame covers
                // rows 0–209 and the fill covers 209–720.
                this.frameSource.Height = this.frameTexture.Height - this.gaugeSource.Height;
            }

            // 取消鍵檢查。
            if (this.input.IsEscapePressed())
            {
                // 返回選單畫面。
                this.GoBack();
            }
        }

        public override void Draw(Microsoft.Xna.Framework.GameTime p)
        {
            // 描繪背景。
            this.spriteBatch.Draw(this.backgroundTexture, Microsoft.Xna.Framework.Vector2.Zero, Microsoft.Xna.Framework.Color.White);

            // 獎盃尚未顯示時描繪量表。
            if (!this.trophyShown)
            {
                // Frame first, then the fill drawn over it at the computed position.
                this.spriteBatch.Draw(this.frameTexture, this.gaugeOrigin, new Microsoft.Xna.Framework.Rectangle?(this.frameSource), Microsoft.Xna.Framework.Color.White);
                this.spriteBatch.Draw(this.gaugeTexture, this.gaugePosition, new Microsoft.Xna.Framework.Rectangle?(this.gaugeSource), Microsoft.Xna.Framework.Color.White);
            }
            else
            {
                // 描繪獎盃。
                this.spriteBatch.Draw(this.trophyTexture, Microsoft.Xna.Framework.Vector2.Zero, Microsoft.Xna.Framework.Color.White);
            }

            // 描繪文字。
            this.textRenderer.Draw(spriteBatch, timeText, timePosition, textScale);
            // Both strings are drawn whether the gauge or the trophy is showing.
            this.textRenderer.Draw(spriteBatch, scoreText, scorePosition, textScale);

            // 呼叫基底描繪
            this.DrawComponents(p);

            // 描繪按鈕狀態
            this.levelController.Board().Advance(p);
        }

        public override string ToString()
        {
            // Returns a fixed StringTable entry as the screen's text form.
            return StringTable.aaV();
        }

        #endregion

#region Type

        /// <summary>
        /// 表示按鈕操作內容的列舉。
        /// </summary>
        private enum ReplayAction
        {
            /// <summary>
            /// 重新挑戰。
            /// </summary>
            Retry,

            /// <summary>
            /// 返回
            /// </summary>
            Back
        }
#endregion
    }
}
