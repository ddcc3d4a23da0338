/*
 * Shows a match result for a screen that is an IGameSession. It compares the primary and secondary
 * counts and places a marker at the left spot when the primary count is higher, at the right spot
 * otherwise, and hides it on a tie. The elapsed time and both counts are drawn centred in fixed
 * boxes at one shared scale: the smallest needed to fit any of them. Show calls Elapsed on the
 * session's screen and then opens this screen through the loading screen. Two buttons then retry,
 * by rebuilding the game screen with a mode selection screen, or return to the game's intro, as
 * Escape does.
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

namespace App.Screens2
{
    /// <summary>
    /// 表示成績場景的類別。
    /// </summary>
    internal class MatchResultScreen : TransitionScreen
    {
        /// <summary>
        /// 次數的顯示範圍。
        /// </summary>
        private static readonly Microsoft.Xna.Framework.Rectangle CountArea = new Microsoft.Xna.Framework.Rectangle(166, 563, 219, 80);

        /// <summary>
        /// 限制次數的顯示範圍。
        /// </summary>
        private static readonly Microsoft.Xna.Framework.Rectangle LimitArea = new Microsoft.Xna.Framework.Rectangle(893, 563, 219, 80);

        /// <summary>
        /// 時間的顯示範圍。
        /// </summary>
        private static readonly Microsoft.Xna.Framework.Rectangle TimeArea = new Microsoft.Xna.Framework.Rectangle(548, 533, 188, 79);

        /// <summary>
        /// 成績的背景圖
        /// </summary>
        private Microsoft.Xna.Framework.Graphics.Texture2D backgroundTexture;

        /// <summary>
        /// Marker image, drawn at markerPosition only when showMarker is true.
        /// </summary>
        private Microsoft.Xna.Framework.Graphics.Texture2D markerTexture;

        /// <summary>
        /// 用於繪製成績檔案內容的繪圖處理物件。
        /// </summary>
        private GlyphTextRenderer textRenderer;

        /// <summary>
        /// Fetched in OnInitialize. Draw and the Bronze state change both reach the board through
        /// it.
        /// </summary>
        private ILevelController levelController;

        /// <summary>
        /// 儲存並領受使用者互動的函式庫物件。
        /// </summary>
        private Component[] buttons;

        /// <summary>
        /// 調整尺寸的比例。
        /// </summary>
        private float textScale;

        /// <summary>
        /// 表示次數的顯示文字。
        /// </summary>
        private string countText;

        /// <summary>
        /// 表示限制次數的顯示文字。
        /// </summary>
        private string limitText;

        /// <summary>
        /// 表示時間的顯示文字。
        /// </summary>
        private string timeText;

        /// <summary>
        /// 表示成績檔案的成績。
        /// </summary>
        private IGameSession session;

        /// <summary>
        /// 表示標記的位置。
        /// </summary>
        private Microsoft.Xna.Framework.Vector2 markerPosition;

        /// <summary>
        /// Top-left corners for the three strings, computed in OnLoadContent so each scaled string
        /// is centred in its rectangle.
        /// </summary>
        private Microsoft.Xna.Framework.Vector2 countPosition;
        private Microsoft.Xna.Framework.Vector2 limitPosition;
        private Microsoft.Xna.Framework.Vector2 timePosition;

        /// <summary>
        /// 是否描繪標記。
        /// </summary>
        private bool showMarker;

        /// <summary>
        /// 初始化所有欄位。
        /// </summary>
        /// <param name="dataFile">成績檔案</param>
        public MatchResultScreen(TransitionScreen dataFile)
            : base(StringTable.aAw())
        {
            // Anything other than an IGameSession throws ArgumentException here, before any field
            // is set.
            if (!(dataFile is IGameSession))
            {
                throw new ArgumentException(StringTable.aaL());
            }

            // Kept as the session interface; OnLoadContent reads counts and time through its
            // Screen().
            this.session = (IGameSession)dataFile;

            // 實體化按鈕。
            this.buttons = new Component[]
                        {
                            new TextSprite(0, new Microsoft.Xna.Framework.Vector2(185f, 22f), StringTable.aal()),
                            new TextSprite(1, new Microsoft.Xna.Framework.Vector2(843f, 22f), StringTable.aaM())
                        };

            // The renderer measures the strings in OnLoadContent and draws them in Draw, so it
            // must exist before content loads.
            this.textRenderer = new GlyphTextRenderer(Status.Busy);

            // 設定按鈕。
            foreach (var area in this.buttons)
            {
                // Buttons and the text renderer become child components. Click handlers are
                // attached later, in OnInitialize.
                this.AddScreen(area);
            }

            this.AddScreen(this.textRenderer);
        }

        #region Method

        #region Static

        /// <summary>
        /// 取得指定項目的狀態。
        /// </summary>
        /// <param name="input">輸入。</param>
        /// <param name="item">項目。</param>
        /// <returns>項目的狀態。</returns>
        public static bool IsFinished(KeyboardInput input, IScalableItem item)
        {
            return item.IsReset();
        }

        /// <summary>
        /// 實體化「成績檔案畫面」
        /// </summary>
        /// <param name="arg"> 傳送的訊息。</param>
        /// <param name="parent">
        /// 實體化「成績檔案畫面」的場景。
        /// </param>
        public static void Show(ScreenManager arg, TransitionScreen parent)
        {
            // 鎖定資料，防止被非預料的變更
            ((IGameSession)parent).Screen().Elapsed();
            // The parent must already be an IGameSession. The cast on the line above throws
            // InvalidCastException before this constructor's own check can run.
            var scene = new MatchResultScreen(parent);
            // The result screen is handed to the loading screen as the only screen in the array.
            LoadingScreen.ShowWithScreens(arg, true, new TransitionScreen[] { scene });
        }
        #endregion

        /// <summary>
        /// 進製場景轉移前作用的處理。
        /// </summary>
        /// <param name="before">
        /// 現在的狀態。
        /// </param>
        /// <param name="newState">
        /// 新狀態。
        /// </param>
        protected override void OnScreenStateChanged(ScoreKind before, ScoreKind newState)
        {
            // Base handling runs first. On entering Bronze the board is enabled and then reset.
            base.OnScreenStateChanged(before, newState);

            // 指定。
            if (newState == ScoreKind.Bronze)
            {
                this.levelController.Board().SetEnabled(true);
                this.levelController.Board().Reset();
            }
        }

        /// <summary>
        /// 請叫底層的初始化處理。
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Buttons are added to the board as tiles and get OnButtonClicked attached here.
            // OnDispose detaches it.
            this.levelController = this.GetService<ILevelController>();

            // 指定按鈕。
            var manager = this.levelController.Board();
            manager.AddTiles(this.buttons);

            // 增加按鈕行為
            foreach (var _Sprite in this.buttons)
            {
                _Sprite.RegisterFrameChanged(this.OnButtonClicked);
            }
        }

        /// <summary>
        /// 請求載入資源。
        /// </summary>
        protected override void OnLoadContent()
        {
            base.OnLoadContent();
            this.backgroundTexture = this.content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(StringTable.aam()); // 背景圖
            this.markerTexture = this.content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(StringTable.aaN()); // 內容

            // The session's screen must implement IScalableItem, or this cast throws.
            var info = (IScalableItem)this.session.Screen();
            // The marker goes to the left spot when PrimaryCount exceeds SecondaryCount, and to the right spot
            // otherwise.
            if (info.PrimaryCount() > info.SecondaryCount())
            {
                markerPosition.X = 72f;
                markerPosition.Y = 517f;
            }
            else
            {
                markerPosition.X = 797f;
                markerPosition.Y = 517f;
            }

            // On a tie the else branch above would put the marker at the right spot, so it is
            // hidden instead. For example, 4 vs 4 draws no marker.
            this.showMarker = info.PrimaryCount() != info.SecondaryCount();

            // 表示基於成績檔案的使用時間。
            timeText = string.Format(StringTable.aan(), info.Duration().Minutes, info.Duration().Seconds);

            // 取得繪圖處理量。
            var localTimeSize = textRenderer.Measure(timeText); // 時間
            // Each fit factor starts at 1, so text is only ever shrunk, never enlarged. For
            // example, a 250×60 time string in the 188×79 box gives min(188/250, 79/60, 1) =
            // 0.752.
            var localErrorSize = (1.0f);

            // 調整文字的大小。
            localErrorSize = Math.Min(TimeArea.Width / localTimeSize.X, localErrorSize);
            localErrorSize = Math.Min(TimeArea.Height / localTimeSize.Y, localErrorSize);

            // 表示基於成績檔案的次數。
            countText = string.Format(StringTable.aaO(), info.PrimaryCount());

            // 取得繪圖處理量。
            var localCountSize = textRenderer.Measure(countText); // 次數
            var localCountRatio = (1.0f);

            // 調整文字的大小。
            localCountRatio = Math.Min(CountArea.Width / localCountSize.X, localCountRatio);
            // The count string gets the same treatment against the 219×80 count box.
            localCountRatio = Math.Min(CountArea.Height / localCountSize.Y, localCountRatio);

            // 表示基於成績檔案的限制次數。
            limitText = string.Format(StringTable.aaO(), info.SecondaryCount());

            // 取得繪圖處理量。
            var localLimitSize = textRenderer.Measure(limitText); // 限制次數
            float localLimitRatio = 1;

            // 調整文字的大小。
            localLimitRatio = Math.Min(LimitArea.Width / localLimitSize.X, localLimitRatio);
            // The limit box has the same 219×80 size as the count box, only placed at X 893.
            localLimitRatio = Math.Min(LimitArea.Height / localLimitSize.Y, localLimitRatio);

            // 選擇較小縮放，以適正顯示。
            textScale = Math.Min(localCountRatio, localErrorSize);
            // One shared scale is the minimum of the three factors, so all strings draw at the
            // same size. For example, factors 0.752, 1 and 0.9 give 0.752 for all three.
            textScale = Math.Min(localLimitRatio, textScale);

            // 把顯示框方塊本身的尺寸乘上
            localTimeSize *= textScale;
            localCountSize *= textScale;
            // Measurements are scaled so the centring below uses the drawn size, not the unscaled
            // one.
            localLimitSize *= textScale;

            // 置中顯示。
            timePosition = new Microsoft.Xna.Framework.Vector2() // 時間
            {
                X = TimeArea.X + ((TimeArea.Width - localTimeSize.X) / 2),
                Y = TimeArea.Y + ((TimeArea.Height - localTimeSize.Y) / 2)
            };

            // Centring example: a count 300 px wide at scale 0.5 draws 150 px wide, so X = 166 +
            // (219 − 150) / 2 = 200.5.
            countPosition = new Microsoft.Xna.Framework.Vector2() // 次數
            {
                X = CountArea.X + ((CountArea.Width - localCountSize.X) / 2),
                Y = CountArea.Y + ((CountArea.Height - localCountSize.Y) / 2)
            };

            // Same centring inside the limit box at X 893, Y 563.
            limitPosition = new Microsoft.Xna.Framework.Vector2() // 限制次數
            {
                X = LimitArea.X + ((LimitArea.Width - localLimitSize.X) / 2),
                Y = LimitArea.Y + ((LimitArea.Height - localLimitSize.Y) / 2)
            };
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
            // The sender's frame index is cast to SelectionAction, where 0 is Retry and 1 is Back.
            // Any other value matches no case, so nothing happens.
            var index = (SelectionAction)((IAnimatedSprite)p).FrameIndex();
            switch (index)
            {
                // 重新開始
                case SelectionAction.Retry:
                    this.Retry();
                    break;

                // 返回
                case SelectionAction.Back:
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
            var localMessenger = ScreenManager.CreateScreen(this.session.Descriptor());
            // The rebuilt game screen comes before a ModeSelectScreen that receives that same
            // instance, and both are passed to the loading screen together. The cast assumes
            // CreateScreen returned an IGameSession.
            LoadingScreen.ShowWithScreens(this.screenManager, true, new TransitionScreen[] { localMessenger, new ModeSelectScreen((IGameSession)localMessenger) });
        }

        protected override void OnDispose()
        {
            foreach (var spirit in this.buttons)
            {
                // Detaches, from every button, the handler attached in OnInitialize.
                spirit.UnregisterFrameChanged(this.OnButtonClicked);
            }

            base.OnDispose();
        }

        public override void Update(Microsoft.Xna.Framework.GameTime p)
        {
            // 基底的更新處理。
            base.Update(p);
            this.screenManager.ActivateMenus();

            for (int i = 0; i < this.buttons.Length; i++)
            {
                // Each button is ticked explicitly every frame, after the base update and the menu
                // activation call.
                this.buttons[i].Tick(p);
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
            // 描繪成績背景圖。
            this.spriteBatch.Draw(backgroundTexture, Microsoft.Xna.Framework.Vector2.Zero, Microsoft.Xna.Framework.Color.White);

            // 除了最大值以外描繪標記。
            if (this.showMarker)
            {
                // The flag is false on a tie, as set in OnLoadContent.
                this.spriteBatch.Draw(markerTexture, markerPosition, Microsoft.Xna.Framework.Color.White);
            }

            // 描繪文字。
            this.textRenderer.Draw(spriteBatch, timeText, timePosition, textScale);
            // All three strings share textScale and the positions computed in OnLoadContent.
            this.textRenderer.Draw(spriteBatch, countText, countPosition, textScale);
            this.textRenderer.Draw(spriteBatch, limitText, limitPosition, textScale);

            // 呼叫基底描繪
            this.DrawComponents(p);

            // 描繪按鈕狀態
            this.levelController.Board().Advance(p);
        }

        public override string ToString()
        {
            // Returns a fixed StringTable entry as the screen's text form.
            return StringTable.aao();
        }

        #endregion

#region Type

        /// <summary>
        /// 表示按鈕操作內容的列舉。
        /// </summary>
        private enum SelectionAction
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
