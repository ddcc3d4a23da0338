/*
 * Splits a list of game items into pages of at most six, builds one sprite per item, and lays each
 * page out by how many items it holds. It shows one page at a time, with previous and next
 * buttons. SetItems rebuilds the pages and their board tiles, Tick updates the current page and
 * advances a timed transition, and Tally draws from the state Tick left. A button click, GoForward
 * or GoBack starts a 0.4 s slide-and-fade, and currentPage changes only when that transition runs
 * out in UpdateIdle. OnInitialize must run before Tick, and before SetItems with any items,
 * because both use the level controller it fetches.
 */
using System;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using Audio;
using Core;
using Game;
using Puzzles;
using App.Screens2;

namespace Exercises
{
    internal class PageCarousel : DrawableComponent
    {
        /// <summary>
        /// Direction of the page change in progress. Forward moves toward the next page and slides
        /// content left, Backward moves toward the previous page and slides content right, and Idle
        /// means no animation.
        /// </summary>
        enum PageTransition
        {
            Idle,
            Forward,
            Backward
        }

        /// <summary>
        /// Pixels the outgoing page travels over a full transition. The sign sets the direction:
        /// Forward moves content left and Backward moves it right.
        /// </summary>
        private const float BackwardSlideDistance  = 1280f;
        private const float ForwardSlideDistance = -1280f;
        /// <summary>
        /// Length of a transition in TimeSpan ticks of 100 ns, so 0.4 s is 4,000,000 ticks.
        /// </summary>
        private static readonly long TransitionTicks = TimeSpan.FromSeconds(0.4).Ticks;

        /// <summary>
        /// Index into pages and pageSprites of the page shown. It is -1 while no page is shown,
        /// which is between the reset in SetItems and its final ShowNextPage, and after an empty
        /// item list.
        /// </summary>
        private int currentPage;
        /// <summary>
        /// pages and pageSprites have the same shape: pageSprites[j][i] is the sprite built from
        /// pages[j][i].
        /// </summary>
        private IGameInfo[][] pages;
        private TexturedSprite[][] pageSprites;
        private Component prevButton;
        private Component nextButton;
        private Rectangle bounds;
        /// <summary>
        /// Ticks left in the transition. Set to TransitionTicks when one starts, reduced by each
        /// frame's elapsed time, and it can go below zero on the last frame before it resolves to
        /// Idle.
        /// </summary>
        private long transitionRemaining;
        /// <summary>
        /// Horizontal pixel offset of the current page during a transition. It runs from 0 toward
        /// -1280 (Forward) or +1280 (Backward) and goes back to 0 when the transition completes.
        /// </summary>
        private int slideOffset;
        /// <summary>
        /// Fade tints for the incoming and outgoing pages, recomputed from progress on each
        /// transition frame.
        /// </summary>
        private Color incomingColor;
        private Color outgoingColor;
        private PageTransition transition;
        /// <summary>
        /// The buttons are added to the board on the first Tick, not in OnInitialize, and this flag
        /// keeps that to a single time.
        /// </summary>
        private bool buttonsRegistered;
        private bool prevDisabled;
        private bool nextDisabled;
        private ILevelController levelController;
        /// <summary>
        /// Multiplies the tint of every page sprite. It starts at 0, so page sprites draw fully
        /// transparent until Opacity is set. The buttons are drawn in plain white and ignore it.
        /// </summary>
        private float opacity;
        private ItemSelectedHandler pageChanged;

        public float Opacity
        {
            get
            {
                return opacity;
            }
            set
            {
                opacity = value;
            }
        }

        /// <summary>
        /// The setter writes the index directly. It does no range check and does not enable or
        /// disable page sprites as ShowNextPage and ShowPreviousPage do; GoToPage is the checked
        /// way to jump.
        /// </summary>
        public Int32 CurrentPage
        {
            get
            {
                return currentPage;
            }
            set
            {
                currentPage = value;
            }
        }

        /// <summary>
        /// Setting true disables the button at once. UpdateIdle also re-derives the button's
        /// enabled state on every idle frame from this flag and the page position, so the flag is
        /// what lasts.
        /// </summary>
        public Boolean PrevDisabled
        {
            get
            {
                return prevDisabled;
            }
            set
            {
                if (value != prevDisabled)
                {
                    prevButton.SetEnabled(!value);
                    prevDisabled = value;
                }
            }
        }

        public Boolean NextDisabled
        {
            get
            {
                return nextDisabled;
            }
            set
            {
                if (value != nextDisabled)
                {
                    nextButton.SetEnabled(!value);
                    nextDisabled = value;
                }
            }
        }

        /// <summary>
        /// Adds a handler with a compare-and-swap loop. It combines the handler with a snapshot of
        /// the field and publishes the result only if the field still holds that snapshot.
        /// Otherwise it retries with the value another thread stored, so concurrent adds do not
        /// lose each other.
        /// </summary>
        public void AddPageChanged (ItemSelectedHandler value)
        {
            ItemSelectedHandler previous;
            ItemSelectedHandler current = this.pageChanged;
            do
            {
                previous = current;
                ItemSelectedHandler combined = (ItemSelectedHandler)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange<ItemSelectedHandler>(ref this.pageChanged, combined, previous);
            }
            while (current != previous);
        }

        /// <summary>
        /// Same retry loop as AddPageChanged but removing the handler. Removing a handler that was
        /// never added leaves the list as it was.
        /// </summary>
        public void RemovePageChanged (ItemSelectedHandler value)
        {
            ItemSelectedHandler previous;
            ItemSelectedHandler current = this.pageChanged;
            do
            {
                previous = current;
                ItemSelectedHandler remaining = (ItemSelectedHandler)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange<ItemSelectedHandler>(ref this.pageChanged, remaining, previous);
            }
            while (current != previous);
        }

        private void RaisePageChanged (PageChangedArgs args)
        {
            if (this.pageChanged != null)
            {
                this.pageChanged(this, args);
            }
        }

        /// <summary>
        /// Sets the default page area (x 0, y 100, 1280 by 620) that the layouts center in. It
        /// creates both buttons and wires their frame-changed events to start transitions. No pages
        /// exist until SetItems is called.
        /// </summary>
        public PageCarousel()
        {
            currentPage = 0;
            pages = new IGameInfo[0][];

            bounds.X = 0;
            bounds.Y = 100;
            bounds.Width = 1280;
            bounds.Height = 620;

            pageSprites = new TexturedSprite[0][];

            prevButton = new StatefulWidget(0, 71, 23, App.Strings.StringTable.Tv(), App.Strings.StringTable.TW());
            prevButton.RegisterFrameChanged(new EventHandler(this.OnPrevClicked));

            nextButton = new StatefulWidget(1, 1102, 23, App.Strings.StringTable.Tw(), App.Strings.StringTable.TX());
            nextButton.RegisterFrameChanged(new EventHandler(this.OnNextClicked));
            
            transition = PageTransition.Idle;
            // Before the first transition frame, the incoming page is invisible and the outgoing
            // page is opaque.
            incomingColor = new Color(255, 255, 255, 0);
            outgoingColor = Color.White;
        }

        /// <summary>
        /// Maps the stored state to the one this frame should run. A Forward or Backward transition
        /// whose remaining ticks are used up (zero or below) resolves to Idle, and that is how
        /// UpdateIdle learns it must complete the transition.
        /// </summary>
        private PageTransition ResolveTransition ()
        {
            Boolean running = transitionRemaining > 0;
            switch (transition)
            {
                case PageTransition.Idle:
                    return PageTransition.Idle;
                case PageTransition.Forward:
                    if (!running)
                    {
                        return PageTransition.Idle;
                    }

                    return PageTransition.Forward;
                case PageTransition.Backward:
                    if (!running)
                    {
                        return PageTransition.Idle;
                    }

                    return PageTransition.Backward;
                default:
                    throw new InvalidOperationException(App.Strings.StringTable.Tx());
            }
        }

        /// <summary>
        /// Fetches the level controller that Tick and SetItems use to reach the board, and
        /// initializes the buttons and any page sprites that already exist.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            
            levelController = host.GetService<ILevelController>();

            prevButton.Initialize2(host);
            nextButton.Initialize2(host);

            for (int i = 0; i < pageSprites.Length; i++)
            {
                for (int x = 0; x < pageSprites[i].Length; x++)
                {
                    pageSprites[i][x].Initialize2(host);
                }
            }
        }

        public override void Tick (GameTime gameTime)
        {
            base.Tick(gameTime);

            // Adding the buttons here uses levelController, so OnInitialize must already have run.
            if (!buttonsRegistered)
            {
                levelController.Board().AddTile(prevButton);
                levelController.Board().AddTile(nextButton);

                buttonsRegistered = true;
            }

            if (transition != PageTransition.Idle)
            {
                levelController.Board().Reset();
            }

            // Only the current page's sprites are ticked; sprites on hidden pages receive no
            // updates. With no items there is no page: currentPage is -1.
            foreach (TexturedSprite sprite in currentPage < 0 ? new TexturedSprite[0] : pageSprites[currentPage])
            {
                sprite.Tick(gameTime);
            }
            
            // Runs after the sprites tick, so a transition that ends this frame switches
            // currentPage only after the old page has been updated.
            this.UpdateTransition(gameTime);
        }

        /// <summary>
        /// Chooses the handler from the resolved state but passes the stored state as previous.
        /// This lets UpdateIdle tell a transition that just ran out from a new one started during
        /// this same frame.
        /// </summary>
        private void UpdateTransition (GameTime gameTime)
        {
            PageTransition next = this.ResolveTransition();
            PageTransition previous = transition;
            switch (next)
            {
                case PageTransition.Idle:
                    this.UpdateIdle(gameTime, next, previous);
                    return;
                case PageTransition.Forward:
                    this.UpdateForward(gameTime, next);
                    return;
                case PageTransition.Backward:
                    this.UpdateBackward(gameTime, next);
                    return;
                default:
                    return;
            }
        }

        private void UpdateBackward (GameTime gameTime, PageTransition next)
        {
            transitionRemaining -= gameTime.ElapsedGameTime.Ticks;
            // progress rises from 0 to 1 as transitionRemaining falls. For example, 0.1 s into the
            // 0.4 s slide, remaining is 0.3 s and progress is 0.25, which gives outgoing alpha
            // 0.75, incoming alpha 0.25 and slideOffset +320.
            float progress = (float)(PageCarousel.TransitionTicks - transitionRemaining) / (float)PageCarousel.TransitionTicks;

            outgoingColor = Color.White * (1f - progress);
            incomingColor = Color.White * progress;
            slideOffset = (int)(PageCarousel.BackwardSlideDistance * progress);
            transition = next;
        }

        private void UpdateForward (GameTime gameTime, PageTransition next)
        {
            transitionRemaining -= gameTime.ElapsedGameTime.Ticks;
            // Same as UpdateBackward but with the negative distance, so at progress 0.5
            // slideOffset is -640.
            float progress = (float)(PageCarousel.TransitionTicks - transitionRemaining) / (float)PageCarousel.TransitionTicks;
            outgoingColor = Color.White * (1f - progress);
            incomingColor = Color.White * progress;
            slideOffset = (int)(PageCarousel.ForwardSlideDistance * progress);
            transition = next;
        }

        /// <summary>
        /// Runs on every frame with no transition in progress, including the frame on which a
        /// transition runs out.
        /// </summary>
        private void UpdateIdle (GameTime gameTime, PageTransition next, PageTransition previous)
        {
            // Within this class, only this method ticks the buttons. Each button is ticked only
            // when it is not disabled and a page exists in its direction.
            if (!prevDisabled && currentPage > 0)
            {
                prevButton.SetEnabled(true);
                prevButton.Tick(gameTime);

            }
            else
            {
                prevButton.SetEnabled(false);
            }

            if (!nextDisabled && currentPage < pages.Length - 1)
            {
                nextButton.SetEnabled(true);
                nextButton.Tick(gameTime);
            }
            else
            {
                nextButton.SetEnabled(false);
            }

            // previous differs from transition only when something during the button ticks above
            // changed it, such as OnNextClicked or OnPrevClicked. In that case the new transition
            // is kept to run from the next frame and nothing is completed now.
            if (previous == transition)
            {
                // A stored Forward or Backward here means the transition has run out. The timer
                // and offset are cleared and the page change the animation showed is made; for
                // example, Forward at page 1 of 3 ends with currentPage 2 and offset 0.
                if (transition != PageTransition.Idle)
                {
                    transitionRemaining = 0L;
                    slideOffset = 0;
                    if (transition == PageTransition.Forward)
                    {
                        this.ShowNextPage();
                    }
                    if (transition == PageTransition.Backward)
                    {
                        this.ShowPreviousPage();
                    }
                }
                // next is always Idle here, so the carousel rests until the next transition
                // starts.
                transition = next;
            }
        }


        /// <summary>
        /// Draws from the stored transition exactly as the last Tick left it, without resolving it
        /// again.
        /// </summary>
        public override void Tally (GameTime gameTime)
        {
            base.Tally(gameTime);
            switch (transition)
            {
                case PageTransition.Idle:
                    this.DrawIdle(gameTime);
                    return;
                case PageTransition.Forward:
                    this.DrawForward(gameTime);
                    return;
                case PageTransition.Backward:
                    this.DrawBackward(gameTime);
                    return;
                default:
                    return;
            }
        }


        /// <summary>
        /// Buttons are drawn under the same conditions UpdateIdle uses to tick them, with a white
        /// tint and zero offset. The current page's sprites get the opacity tint at their laid-out
        /// positions.
        /// </summary>
        private void DrawIdle (GameTime gameTime)
        {
            Color color = Color.White * opacity;
            if (!prevDisabled && currentPage > 0)
            {
                prevButton.SetTint(Color.White);
                prevButton.SetPosition(Vector2.Zero);
                prevButton.Tally(gameTime);

            }
            if (!nextDisabled && currentPage < pages.Length - 1)
            {
                nextButton.SetTint(Color.White);
                nextButton.SetPosition(Vector2.Zero);
                nextButton.Tally(gameTime);
            }

            foreach (TexturedSprite sprite in currentPage < 0 ? new TexturedSprite[0] : pageSprites[currentPage])
            {
                sprite.SetTint(color);
                sprite.SetPosition(Vector2.Zero);
                sprite.Tally(gameTime);
            }
        }

        private void DrawForward (GameTime gameTime)
        {
            // The page leaving is tinted with the outgoing color and the page sliding in with the
            // incoming one, so one fades out while the other fades in.
            Color color = outgoingColor * opacity;
            Vector2 offset;
            offset.Y = 0f;
            offset.X = slideOffset;

            foreach (TexturedSprite sprite in pageSprites[currentPage])
            {
                sprite.SetPosition(offset);
                sprite.SetTint(color);
                sprite.Tally(gameTime);
            }

            // On the last page there is no incoming page, so the current page slides out alone.
            // When the transition completes, ShowNextPage leaves currentPage unchanged, so the
            // page reappears at offset 0.
            if (currentPage + 1 < pageSprites.Length)
            {
                // The next page starts one bounds.Width to the right of the current one. With the
                // default width of 1280 it reaches offset 0 just as slideOffset reaches -1280; at
                // progress 0.5 the two pages sit at -640 and +640.
                offset.X = slideOffset + bounds.Width;

                foreach (TexturedSprite sprite in pageSprites[currentPage + 1])
                {
                    sprite.SetPosition(offset);
                    sprite.SetTint(incomingColor * opacity);
                    sprite.Tally(gameTime);
                }
            }
        }

        private void DrawBackward (GameTime gameTime)
        {
            Color color = outgoingColor * opacity;
            Vector2 offset;
            offset.Y = 0f;
            offset.X = slideOffset;
            foreach (TexturedSprite sprite in pageSprites[currentPage])
            {
                sprite.SetPosition(offset);
                sprite.SetTint(color);
                sprite.Tally(gameTime);
            }
            // On the first page nothing slides in, and ShowPreviousPage later leaves currentPage
            // unchanged.
            if (currentPage > 0)
            {
                // Mirror of DrawForward: the previous page starts one width to the left. With
                // width 1280 at progress 0.25, it is at -960 while the current page is at +320.
                offset.X = slideOffset - bounds.Width;
                foreach (TexturedSprite sprite in pageSprites[currentPage - 1])
                {
                    sprite.SetPosition(offset);
                    sprite.SetTint(incomingColor * opacity);
                    sprite.Tally(gameTime);
                }
            }
        }

        /// <summary>
        /// Passes a click on an item sprite to the pageChanged subscribers, building the event args
        /// from two values read off the clicked sprite. sender must be a TexturedSprite or the cast
        /// throws.
        /// </summary>
        private void OnItemClicked (Object sender, EventArgs e)
        {
            TexturedSprite sprite = (TexturedSprite)sender;
            this.RaisePageChanged(new PageChangedArgs(sprite.FrameIndex(), sprite.IsInitialized()));
        }

        /// <summary>
        /// Loads the page sprites, then the buttons; UnloadContent releases them in the reverse
        /// order.
        /// </summary>
        public override void LoadContent2 (ContentManager content)
        {
            base.LoadContent2(content);

            for (int i = 0; i < pageSprites.Length; i++)
            {
                for (int x = 0; x < pageSprites[i].Length; x++)
                {
                    pageSprites[i][x].LoadContent2(content);
                } 
            }

            prevButton.LoadContent2(content);
            nextButton.LoadContent2(content);
        }

        public override void UnloadContent ()
        {
            nextButton.UnloadContent();
            prevButton.UnloadContent();

            for (int i = 0; i < pageSprites.Length; i++)
            {
                for (int x = 0; x < pageSprites[i].Length; x++)
                {
                    pageSprites[i][x].UnloadContent();
                }
            }

            base.UnloadContent();
        }

        /// <summary>
        /// Unregisters with newly created delegates. Delegates for the same instance and method
        /// compare equal, which lets a fresh handler stand for the one registered in SetItems or
        /// the constructor.
        /// </summary>
        public override void Dispose ()
        {
            for (int i = 0; i < pageSprites.Length; i++)
            {
                for (int x = 0; x < pageSprites[i].Length; x++)
                {
                    pageSprites[i][x].UnregisterFrameChanged(new EventHandler(this.OnItemClicked));
                    pageSprites[i][x].Dispose();
                }
            }

            prevButton.UnregisterFrameChanged(new EventHandler(this.OnPrevClicked));
            nextButton.UnregisterFrameChanged(new EventHandler(this.OnNextClicked));

            base.Dispose();
        }

        /// <summary>
        /// Rebuilds the carousel for a new item list. It reloads the buttons and detaches the old
        /// sprites from click events and the board. It then splits items into pages, builds and
        /// lays out a sprite per item, adds them all to the board and shows the first page. host
        /// and levelController must already be set by OnInitialize.
        /// </summary>
        public void SetItems (IGameInfo[] items, ContentManager content)
        {
            prevButton.UnloadContent();
            prevButton.LoadContent2(content);

            nextButton.UnloadContent();
            nextButton.LoadContent2(content);

            // -1 means no page. The ShowNextPage call at the end moves it to 0, or leaves it at -1
            // when items is empty.
            currentPage = -1;

            for (int index = 0; index < pageSprites.Length; index++)
            {
                for (int i = 0; i < pageSprites[index].Length; i++)
                {
                    pageSprites[index][i].UnregisterFrameChanged(new EventHandler(this.OnItemClicked));
                    levelController.Board().RemoveTile(pageSprites[index][i]);
                }
            }

            // The page count is items.Length divided by 6, rounded up: 14 items give 2 full pages
            // plus 1 partial, so 3 pages.
            Int32 fullPages = items.Length / 6;
            Int32 partialPage;
            if (items.Length % 6 == 0)
            {
                partialPage = 0;
            }
            else
            {
                partialPage = 1;
            }

            Int32 pageCount = fullPages + partialPage;

            pages = new IGameInfo[pageCount][];
            pageSprites = new TexturedSprite[pageCount][];

            for (Int32 j = 0; j < pageCount; j++)
            {
                Int32 first = 6 * j;
                // last is the index of the page's final item, at most five past first. For 14
                // items, page 2 has first 12 and last 12 + min(5, 1) = 13, so it holds 2 items.
                Int32 last = first + Math.Min(5, items.Length - first - 1);
                
                pages[j] = new IGameInfo[last - first + 1];

                Array.Copy(items, first, pages[j], 0, pages[j].Length);

                pageSprites[j] = new TexturedSprite[pages[j].Length];
                for (int i = 0; i < pageSprites[j].Length; i++)
                {
                    // Each sprite comes from its item's Descriptor(). It is initialized and wired
                    // to OnItemClicked before the layout reloads it with content.
                    pageSprites[j][i] = pages[j][i].Descriptor();
                    pageSprites[j][i].Initialize2(host);
                    pageSprites[j][i].RegisterFrameChanged(new EventHandler(this.OnItemClicked));
                }

                this.LayoutPage(pages[j], pageSprites[j], content);
            }

            // Runs after all pages are built, so the sprites of every page, not only the visible
            // one, are put on the board.
            foreach (TexturedSprite[] page in pageSprites)
            {
                foreach (TexturedSprite sprite in page)
                {
                    levelController.Board().AddTile(sprite);
                }
            }

            this.ShowNextPage();
        }

        /// <summary>
        /// Starts a Forward transition with the full 0.4 s. currentPage changes only when the
        /// transition runs out in UpdateIdle. A second call during the slide restarts the timer
        /// without changing the page.
        /// </summary>
        private void OnNextClicked (Object sender, EventArgs e)
        {
            transitionRemaining = PageCarousel.TransitionTicks;
            transition = PageTransition.Forward;
        }
        private void OnPrevClicked (Object sender, EventArgs e)
        {
            transitionRemaining = PageCarousel.TransitionTicks;
            transition = PageTransition.Backward;
        }

        /// <summary>
        /// Starts the same animated transition as the next button, but without checking
        /// NextDisabled or whether a next page exists. At the last page the slide still plays and
        /// currentPage stays the same.
        /// </summary>
        public void GoForward ()
        {
            this.OnNextClicked(this, EventArgs.Empty);
        }

        public void GoBack ()
        {
            this.OnPrevClicked(this, EventArgs.Empty);
        }

        /// <summary>
        /// Jumps without animation by calling ShowNextPage or ShowPreviousPage one page at a time;
        /// for example, going from 0 to 3 runs ShowNextPage three times. Targets that are current
        /// or out of range are ignored, which also makes sure the loops end. A running transition
        /// is not cancelled and still moves one page further when it finishes, if that page exists.
        /// </summary>
        public void GoToPage (Int32 page)
        {
            if (page == currentPage)
            {
                return;
            }

            if (page < 0 || page >= pages.Length)
            {
                return;
            }

            if (page > currentPage)
            {
                while (page != currentPage)
                {
                    this.ShowNextPage();
                }
            }
            else if (page < currentPage)
            {
                while (page != currentPage)
                {
                    this.ShowPreviousPage();
                }
            }
        }

        /// <summary>
        /// Disables the sprites of the page being left, if any, and enables those of the new page.
        /// Returns without change at the last page or when there are no pages.
        /// </summary>
        private void ShowNextPage ()
        {
            if (currentPage + 1 >= pages.Length)
            {
                return;
            }

            if (currentPage != -1)
            {
                foreach (TexturedSprite sprite in pageSprites[currentPage])
                {
                    DrawableComponent component = sprite;
                    component.SetEnabled(false);
                    component.SetCorrect(true);
                }
            }
            currentPage++;
            foreach (TexturedSprite sprite in pageSprites[currentPage])
            {
                DrawableComponent component = sprite;
                component.SetEnabled(true);
                component.SetCorrect(true);
            }
        }

        /// <summary>
        /// Mirror of ShowNextPage. Returns without change on the first page or when no page is
        /// shown.
        /// </summary>
        private void ShowPreviousPage ()
        {
            if (currentPage <= 0)
            {
                return;
            }

            if (currentPage != -1)
            {
                foreach (TexturedSprite sprite in pageSprites[currentPage])
                {
                    DrawableComponent component = sprite;
                    component.SetEnabled(false);
                    component.SetCorrect(true);
                }
            }

            currentPage--;

            foreach (TexturedSprite sprite in pageSprites[currentPage])
            {
                DrawableComponent component = sprite;
                component.SetEnabled(true);
                component.SetCorrect(true);
            }
        }

        /// <summary>
        /// Sets the area the row, grid and two-row layouts center in, and the width used to place
        /// the incoming page. Layouts use it only when they are next computed, in SetItems.
        /// </summary>
        public void SetBounds (Rectangle area)
        {
            bounds = area;
        }

        /// <summary>
        /// Picks a layout by item count. Pages built by SetItems hold 1 to 6 items, so one branch
        /// always applies.
        /// </summary>
        private void LayoutPage (IGameInfo[] items, TexturedSprite[] sprites, ContentManager content)
        {
            if (items.Length != 0 && items.Length <= 3)
            {
                this.LayoutRow(items, sprites, content);
                return;
            }
            if (items.Length == 4)
            {
                this.LayoutGrid(items, sprites, content);
                return;
            }
            if (items.Length == 5)
            {
                this.LayoutTwoRows(items, sprites, content);
                return;
            }

            if (items.Length == 6)
            {
                this.LayoutFixedSix(items, sprites, content);
            }
        }
        
        private void LayoutRow (IGameInfo[] items, TexturedSprite[] sprites, ContentManager content)
        {
            // The starting maximum is read from sprite 0 before any Reload, so its size before
            // reloading also counts toward maxWidth and maxHeight.
            Int32 maxWidth = sprites[0].Width();
            Int32 maxHeight = sprites[0].Height();

            for (Int32 i = 0; i < items.Length; i++)
            {
                sprites[i].Reload(items[i], content);
                if (sprites[i].Width() > maxWidth)
                {
                    maxWidth = sprites[i].Width();
                }
                if (sprites[i].Height() > maxHeight)
                {
                    maxHeight = sprites[i].Height();
                }
            }

            // Example: three 300-px items need 300*3 + 20*2 = 940 px. Sprites are placed with a
            // stride of maxWidth plus a 20 px gap.
            Int32 totalWidth = maxWidth * items.Length + 20 * (items.Length - 1);
            Int32 totalHeight = maxHeight;
            // Centers the row in bounds. With the default bounds and a 940 px row, left is (1280 -
            // 940) / 2 = 170, and for 200 px tall sprites top is 100 + (620 - 200) / 2 = 310.
            Int32 left = bounds.X + (bounds.Width - totalWidth) / 2;
            Int32 top = bounds.Y + (bounds.Height - totalHeight) / 2;

            for (int i = 0; i < items.Length; i++)
            {
                sprites[i].SetX(left + maxWidth * i + 20 * i);
                sprites[i].SetY(top);
            }
        }

        private void LayoutGrid (IGameInfo[] items, TexturedSprite[] sprites, ContentManager content)
        {
            Int32 maxWidth = sprites[0].Width();
            Int32 maxHeight = sprites[0].Height();

            for (Int32 i = 0; i < items.Length; i++)
            {
                sprites[i].Reload(items[i], content);
                if (sprites[i].Width() > maxWidth)
                {
                    maxWidth = sprites[i].Width();
                }
                if (sprites[i].Height() > maxHeight)
                {
                    maxHeight = sprites[i].Height();
                }
            }

            // A 2 by 2 grid with 20 px gaps. For 300 by 200 sprites in the default bounds the
            // block is 620 by 420, placed at left 330 and top 200.
            Int32 totalWidth = maxWidth * 2 + 20;
            Int32 totalHeight = maxHeight * 2 + 20;
            Int32 left = bounds.X + (bounds.Width - totalWidth) / 2;
            Int32 top = bounds.Y + (bounds.Height - totalHeight) / 2;
            sprites[0].SetX(left);
            sprites[0].SetY(top);
            sprites[1].SetX(left + maxWidth + 20);
            sprites[1].SetY(top);
            sprites[2].SetX(left);
            sprites[2].SetY(top + maxHeight + 20);
            sprites[3].SetX(left + maxWidth + 20);
            sprites[3].SetY(top + maxHeight + 20);
        }

        private void LayoutTwoRows (IGameInfo[] items, TexturedSprite[] sprites, ContentManager content)
        {
            Int32 maxWidth = sprites[0].Width();
            Int32 maxHeight = sprites[0].Height();

            for (Int32 i = 0; i < items.Length; i++)
            {
                sprites[i].Reload(items[i], content);
                if (sprites[i].Width() > maxWidth)
                {
                    maxWidth = sprites[i].Width();
                }
                if (sprites[i].Height() > maxHeight)
                {
                    maxHeight = sprites[i].Height();
                }
            }

            // Three sprites on top and two below, each row centered on its own. For 300 px wide
            // sprites the top row starts at (1280 - 940) / 2 = 170 and the bottom row at (1280 -
            // 620) / 2 = 330, midway between the first two top sprites.
            Int32 totalWidth = maxWidth * 3 + 40;
            Int32 totalHeight = maxHeight * 2 + 20;
            Int32 left = bounds.X + (bounds.Width - totalWidth) / 2;
            Int32 top = bounds.Y + (bounds.Height - totalHeight) / 2;

            for (Int32 w = 0; w < 3; w++)
            {
                sprites[w].SetX(left + maxWidth * w + 20 * w);
                sprites[w].SetY(top);
            }

            totalWidth = maxWidth * 2 + 20;
            left = bounds.X + (bounds.Width - totalWidth) / 2;

            for (Int32 w = 3; w < 5; w++)
            {
                sprites[w].SetX(left + maxWidth * (w - 3) + 20 * (w - 3));
                sprites[w].SetY(top + maxHeight + 20);
            }
        }

        /// <summary>
        /// Six items use fixed screen coordinates in two rows of three and ignore bounds and sprite
        /// sizes, so SetBounds does not affect them.
        /// </summary>
        private void LayoutFixedSix (IGameInfo[] items, TexturedSprite[] sprites, ContentManager content)
        {
            for (Int32 i = 0; i < items.Length; i++)
            {
                sprites[i].Reload(items[i], content);
            }

            sprites[0].SetX(124);
            sprites[0].SetY(114);

            sprites[1].SetX(453);
            sprites[1].SetY(114);

            sprites[2].SetX(773);
            sprites[2].SetY(114);

            sprites[3].SetX(255);
            sprites[3].SetY(392);

            sprites[4].SetX(584);
            sprites[4].SetY(392);

            sprites[5].SetX(904);
            sprites[5].SetY(392);
        }
    }
}
