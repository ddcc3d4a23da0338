/*
 * Base screen for a game session over a timed model taken from the descriptor. On initialize it
 * registers with the current session and a settings handler and fetches the level controller; on
 * dispose it undoes these in reverse order. State changes pause the model's timer when leaving
 * Bronze, and on entering Bronze they resume or restart it and disable the board. Each update
 * passes CheckClickables to the options input check and opens a fade screen on space.
 * CheckClickables keeps two clickables in step with the controller's hint and target positions and
 * feeds their progress to the left and right panels.
 */
using System;
using System.ComponentModel;
using App.Screens2;
using App.Strings;
using Audio;
using Core;
using Core2;
using Game;
using Microsoft.Xna.Framework;
using NumberWords;

namespace Puzzles
{
    internal abstract class GameScreen2<T0> : TransitionScreen, IGameSession
        where T0 : ITimedItem
    {
        protected Speed2 Style;

        protected IGameDescriptor Context;

        protected SoundLoader Assets;

        protected ILevelController Input;

        protected T0 Model;

        /// <summary>
        /// IsActive starts true; when it is false, CheckClickables skips the clickables entirely.
        /// </summary>
        protected bool IsActive;

        /// <summary>
        /// An index of -1 means no position is being followed in that slot.
        /// </summary>
        private Int32 lastFirstIndex;

        private Int32 lastSecondIndex;

        private IClickable firstClickable;

        private IClickable secondClickable;

        protected abstract void Services();

        protected abstract void Content();

        [global::System.Runtime.CompilerServices.SpecialName]
        public IGameDescriptor Descriptor()
        {
            return Context;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public Speed2 Settings()
        {
            return Style;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetSettings(Speed2 value)
        {
            Style = value;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public ITimedItem Screen()
        {
            return Model;
        }

        /// Initializes a new instance of the GameScreen2 class.

        public GameScreen2(string name, IGameDescriptor descriptor)
            : base(name)
        {
            lastFirstIndex =
                lastSecondIndex = -1;

            Context = descriptor;
            // The cast through object lets the descriptor's screen be converted to T0 and fails
            // with InvalidCastException when the screen is not a T0.
            Model = (T0)(object)(descriptor.Screen());
            Assets = new SoundLoader(name);
            Style = Speed2.Slowest;
            IsActive = true;
        }


        /// <summary>
        /// This relies on OnInitialize having run, because Input is only assigned there.
        /// </summary>
        protected override void OnScreenStateChanged(ScoreKind previous, ScoreKind current)
        {
            base.OnScreenStateChanged(previous, current);

            if (previous == ScoreKind.Bronze)
            {
                // The timer is paused only while running, so a stopped timer is not marked as
                // paused.
                if (Model.IsRunning() == true)
                {
                    Model.Pause();
                }
            }


            // On entering Bronze a paused timer is resumed; any other timer is restarted from now
            // by StartTimer().
            if (current == ScoreKind.Bronze)
            {
                if (Model.IsPaused() == true)
                {
                    Model.Resume();
                }
                else
                {
                    Model.StartTimer();
                }

                Input.Board().SetEnabled(false);
            }
        }

        /// <summary>
        /// Menus are deactivated every frame before input is checked. When options are requested,
        /// the return skips the space check for that frame.
        /// </summary>
        public override void Update(Microsoft.Xna.Framework.GameTime gameTime)
        {
            base.Update(gameTime);

            screenManager.DeactivateMenus();

            if (this.IsOptionsRequested())
            {
                OptionsScreen.ShowOver(screenManager, (TransitionScreen)this);
                return;
            }

            if (input.IsSpacePressed() == true)
            {
                screenManager.ShowScreen((TransitionScreen)new FadeScreen());
            }
        }

        protected override void OnInitialize()
        {

            base.OnInitialize();
            SessionReporter.CurrentSession().Add((IGameSession)this);
            Settings2.AddPropertyChanged(this.OnSettingChanged);

            // Input is fetched after base initialization, and the clickable tracking and the
            // Bronze transition both depend on it.
            Input = this.GetService<ILevelController>();
        }

        protected override void OnDispose()
        {
            // Teardown reverses OnInitialize: the sound assets are disposed, the settings handler
            // is removed and the session entry is dropped, with base disposal running last.
            Assets = (SoundLoader)(object)CoreHelpers.DisposeAndClear((IDisposable)Assets);
            Settings2.RemovePropertyChanged(this.OnSettingChanged);
            SessionReporter.CurrentSession().Remove((IGameSession)this);
            base.OnDispose();
        }

        /// <summary>
        /// Only the sound-enabled setting is handled: Services() runs when sound is on and
        /// Content() when it is off, and both are left to subclasses.
        /// </summary>
        private void OnSettingChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != StringTable.SoundEnabledKey())
            {
                return;
            }
            if (Settings2.SoundEnabled() == true)
            {
                this.Services();
            }
            else
            {

                this.Content();
            }
        }

        private bool IsOptionsRequested()
        {
            return input.IsEnterEscapeOrCustom(this.CheckClickables);
        }


        /// <summary>
        /// Both slots are first brought in line with the current positions and then updated. A slot
        /// whose update returns true is reinitialized, and its panel is reset to 0 through its own
        /// progress handler. The method returns true when either slot did this.
        /// </summary>
        private bool UpdateClickables(Microsoft.Xna.Framework.GameTime gameTime)
        {
            this.TrackClickable(Input.Hint(), ref lastFirstIndex, ref firstClickable, this.OnFirstProgress);
            this.TrackClickable(Input.Target(), ref lastSecondIndex, ref secondClickable, this.OnSecondProgress);

            bool listen = false;

            if (firstClickable != null && firstClickable.Update(Input.Hint(), gameTime) == true)
            {
                firstClickable.Initialize();
                this.OnFirstProgress(firstClickable, new ProgressEventArgs(0f, false));
                listen = true;
            }

            if (secondClickable != null && secondClickable.Update(Input.Target(), gameTime) == true)
            {
                secondClickable.Initialize();
                this.OnSecondProgress(secondClickable, new ProgressEventArgs(0f, false));
                listen = true;
            }

            return listen;
        }

        /// <summary>
        /// The ref parameters let one method update either slot's fields. A new clickable comes
        /// from Input.Result() when there is none or the position's index has changed, such as a
        /// hint moving from index 2 to 3. The old clickable's handler is removed first so it stops
        /// driving the panel. A null position drops the clickable and resets the index to -1.
        /// </summary>
        private void TrackClickable(IPositioned position, ref Int32 lastIndex, ref IClickable clickable, System.EventHandler<ProgressEventArgs> handler)
        {
            if (position != null)
            {
                if (clickable == null || position.Index() != lastIndex)
                {
                    if (clickable != null)
                    {
                        clickable.RemoveClicked(handler);
                    }

                    clickable = Input.Result();
                    clickable.Initialize();
                    clickable.AddClicked(handler);

                    lastIndex = position.Index();
                }

            }
            else
            {
                if (clickable != null)
                {
                    clickable.RemoveClicked(handler);
                    clickable = null;
                }
                lastIndex = -1;
            }
        }

        /// <summary>
        /// Progress is compared exactly against 1, and only at full progress on the left is the
        /// right panel cleared; OnSecondProgress mirrors this for the other side.
        /// </summary>
        private void OnFirstProgress(Object sender, ProgressEventArgs e)
        {
            screenManager.LeftPanel.Progress = e.Percent;

            if (e.Percent == 1f)
            {
                screenManager.RightPanel.Progress = 0f;
            }
        }

        private void OnSecondProgress(Object sender, ProgressEventArgs e)
        {
            screenManager.RightPanel.Progress = e.Percent;

            if (e.Percent == 1f)
            {
                screenManager.LeftPanel.Progress = 0f;
            }
        }

        /// <summary>
        /// The &amp;&amp; short-circuits, so an inactive screen returns false without touching the
        /// clickables.
        /// </summary>
        private bool CheckClickables()
        {
            return IsActive && this.UpdateClickables(input.GetGameTime());
        }
    }
}
