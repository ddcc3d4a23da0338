/*
 * Drives a drill-down menu browser. A carousel lists the children of the current MenuItem.
 * Choosing a page pushes the current item and page onto the static History stack before showing
 * the chosen item, even when that item is a game handed to the loading screen. Back pops the
 * stack, or leaves for the main menu from the root list or an empty stack. History is static, so
 * it outlives each screen instance: a browser opened without a path resumes the last pushed folder
 * and page, while one opened with a path clears it. The title sprite doubles as the back control
 * and is added to the level controller's board.
 */
using System;
using System.Collections.Generic;
using App.Strings;
using Audio;
using Core;
using Core2;
using Exercises;
using Game;
using Puzzles;

namespace App.Screens2
{
    /// <summary>
    /// 表示選單瀏覽場景的類別。
    /// </summary>
    internal class FileBrowserScreen : TransitionScreen
    {
        /// <summary>
        /// 取得或設定表示工作狀態的堆疊。
        /// </summary>
        public static readonly Stack<HistoryEntry> History = new Stack<HistoryEntry>();

        /// <summary>
        /// 背景用的材質物件。
        /// </summary>
        private Microsoft.Xna.Framework.Graphics.Texture2D backgroundTexture;
        /// <summary>
        /// Full-screen layer drawn over the untinted background and faded with the transition
        /// alpha.
        /// </summary>
        private Microsoft.Xna.Framework.Graphics.Texture2D overlayTexture;

        /// <summary>
        /// 項目名稱文字。
        /// </summary>
        private TextSprite titleSprite;

        /// <summary>
        /// 項目指定選單物件。
        /// </summary>
        private PageCarousel carousel;

        /// <summary>
        /// 現在的項目。
        /// </summary>
        private MenuItem currentItem;
        /// <summary>
        /// Name passed to the constructor. It is read only in OnLoadContent, to choose between
        /// resuming History, showing the root categories and opening the named item.
        /// </summary>
        private string startPath;

        /// <summary>
        /// 轉移狀態用的指定物件。
        /// </summary>
        private ILevelController levelController;

        /// <summary>
        /// 初始化所有欄位。
        /// </summary>
        /// <param name="path">
        /// 要開啟的項目名稱。若為空則還原先前的狀態或顯示分類清單。
        /// </param>
        public FileBrowserScreen(string path = null) : base(StringTable.aAw())
        {
            // The title sprite's text is replaced by the current item's name each time ShowItem
            // lists children.
            this.titleSprite = new TextSprite(0, new Microsoft.Xna.Framework.Vector2(393f, 24f), StringTable.aaD(), TextSprite.IsInitialized(), StringTable.yO(), new Microsoft.Xna.Framework.Vector2(457f, 87f));
            // A frame change on the title sprite is handled as Back, the same path Escape takes in
            // Update.
            this.titleSprite.RegisterFrameChanged(this.OnBack);
            this.carousel = new PageCarousel();
            // Selecting a page runs OnPageSelected, which records the current position before
            // navigating.
            this.carousel.AddPageChanged(this.OnPageSelected);

            this.AddScreen(this.titleSprite);
            this.AddScreen(this.carousel);
            this.SetTransitionOnTime(TransitionScreen.DefaultTransitionOnTime);
            this.SetTransitionOffTime(TransitionScreen.DefaultTransitionOffTime);
            this.startPath = path;
        }

        /// <summary>
        /// 顯示指定的項目。
        /// </summary>
        /// <param name="item">
        /// 要顯示的項目。
        /// </param>
        /// <param name="page">
        /// 要顯示的頁面。
        /// </param>
        private void ShowItem(MenuItem item, int page)
        {
            // 若選擇到的項目是關卡，就接著進行關卡的場景。
            if (item is IGameDescriptor)
            {
                // 登場場景
                LoadingScreen.ShowScreenFor(this.screenManager, (IGameDescriptor)item);
            }
            else // 若不是，那就顯示其子項目。
            {
                // Children are read only for non-game items. The game branch above leaves
                // currentItem, the carousel and the title unchanged.
                var x = item.GetChildren();

                // 套用項目。
                this.carousel.SetItems(x, this.content);
                // Restores the saved page when coming back through History. Newly opened items
                // always start at page 0.
                this.carousel.GoToPage(page);

                // 取代場景上的項目。
                this.currentItem = item;

                // 將文字設定為指定項目的名稱。
                this.titleSprite.SetText(item.Phase());
            }
        }

        protected override void OnScreenStateChanged(ScoreKind p, ScoreKind newState)
        {
            if (newState == ScoreKind.Bronze)
            {
                // Entering the Bronze state resets the board that holds the title sprite tile.
                this.levelController.Board().Reset();
            }
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // The controller must be fetched here, because Update's Back path and Draw both call
            // its Board().
            this.levelController = this.GetService<ILevelController>();

            // 指定切換行為用的指定物件內容
            this.levelController.Board().AddTiles(new IHitbox[] { this.titleSprite });
        }

        protected override void OnLoadContent()
        {
            base.OnLoadContent();
            // Both textures must load before the first ShowItem, since Draw uses them from the
            // first frame.
            this.overlayTexture = this.content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(StringTable.aaK()); // 項目名稱

            this.backgroundTexture = this.content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(StringTable.aaf()); // 背景

            HistoryEntry x;
            
            // 如果遷移用的參數為Null或空
            if (string.IsNullOrEmpty(this.startPath))
            {
                // With no path, the last pushed entry is shown, so reopening the browser returns
                // to the folder and page left earlier. An empty stack falls through to the root
                // category list.
                if (FileBrowserScreen.History.Count > 0)
                {
                    x = FileBrowserScreen.History.Pop();
                    this.ShowItem(x.Folder, x.Index);
                    return;
                }
                else
                {
                    // 以類型實體化
                    this.ShowItem(new GroupMenuItem(ItemRegistry.GetCatalog().GetCategories()), 0);
                }
            }
            else
            {
                // An explicit path starts fresh navigation, so entries from earlier browsing can't
                // be popped into this one.
                FileBrowserScreen.History.Clear();
                // The named entry is wrapped by MenuItem.Create and opened at page 0 like any
                // other item.
                var dataBase = MenuItem.Create(ItemRegistry.FindByName(this.startPath));
                this.ShowItem(dataBase, 0);
            }
        }

        public override void Update(Microsoft.Xna.Framework.GameTime p)
        {
            base.Update(p);
            this.screenManager.ActivateMenus();
            // Escape reuses OnBack with the title sprite as sender, so keyboard and sprite back
            // share one path.
            if (this.input.IsEscapePressed())
            {
                this.OnBack(this.titleSprite, EventArgs.Empty);
            }

            // Carousel opacity and title tint follow the transition alpha. For example, 0.5
            // mid-fade gives the title White × 0.5.
            float opacity = this.GetTransitionAlpha();
            Microsoft.Xna.Framework.Color tint = Microsoft.Xna.Framework.Color.White * opacity;
            this.carousel.Opacity = opacity;
            this.titleSprite.SetTint(tint);
        }

        public override void Draw(Microsoft.Xna.Framework.GameTime p)
        {
            float opacity = this.GetTransitionAlpha();
            Microsoft.Xna.Framework.Color tint = Microsoft.Xna.Framework.Color.White * opacity;

            // 描繪背景
            this.spriteBatch.Draw(this.backgroundTexture, Microsoft.Xna.Framework.Vector2.Zero, Microsoft.Xna.Framework.Color.White);
            // The background is drawn at full White first, and only this layer fades with the
            // transition.
            this.spriteBatch.Draw(this.overlayTexture, Microsoft.Xna.Framework.Vector2.Zero, tint);

            // 呼叫基底描繪
            this.DrawComponents(p);

            // 描繪按鈕顯示
            this.levelController.Board().Advance(p);
        }

        /// <summary>
        /// 進行選擇項目時的處理。
        /// </summary>
        /// <param name="p">
        /// 送訊端物件。
        /// </param>
        /// <param name="q">
        /// 被選擇的項目。
        /// </param>
        private void OnPageSelected(object p, PageChangedArgs q)
        {
            // 存放進堆疊內
            FileBrowserScreen.History.Push(new HistoryEntry() { Index = this.carousel.CurrentPage, Folder = this.currentItem });

            // 顯示選擇的項目
            this.ShowItem((MenuItem)q.Item, 0);
        }

        /// <summary>
        /// 進行往選單返回時的處理。
        /// </summary>
        /// <param name="p">
        /// 送訊端物件。
        /// </param>
        /// <param name="q">
        /// 不指定任何值。
        /// </param>
        private void OnBack(object p, EventArgs q)
        {
            // 從堆疊取得工作狀態
            if ((this.currentItem is GroupMenuItem) || (FileBrowserScreen.History.Count == 0))
            {
                // 關閉自己
                this.ExitScreen();

                // 移往主選單
                this.screenManager.DeferScreen(new MainMenuScreen2(true));
            }
            else // 若堆疊裡面有內容
            {
                // 還原以前顯示的項目
                var state = FileBrowserScreen.History.Pop();
                // Reached only when the current item is not a GroupMenuItem and History has
                // entries. Popping undoes the push made in OnPageSelected, restoring both the
                // folder and its page.
                this.ShowItem(state.Folder, state.Index);
            }
        }

        public override string ToString()
        {
            // Returns a fixed StringTable entry as the screen's text form.
            return StringTable.aak();
        }
    }
}
