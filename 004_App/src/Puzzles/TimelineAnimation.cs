using System;
using System.Collections.Generic;
using System.Linq;
using NumberWords;
using Game;
using Microsoft.Xna.Framework;

namespace Puzzles {

    /// <summary>
    /// A set of animations, which are played at their keyframes.
    /// </summary>
    class TimelineAnimation : Exercises.Component2{
        /// <summary>
        /// The current elapsed time in ticks
        /// </summary>
        private long elapsedTicks;

        /// <summary>
        /// The keyframes with their time and animations, sorted by time
        /// </summary>
        private List<TimelineAnimation.TimelineEntry> entries;

        /// <summary>
        /// The currently playing animations
        /// </summary>
        private List<TimelineAnimation.TimelineEntry> playing;

        /// <summary>
        /// The animations waiting for their keyframe
        /// </summary>
        private List<TimelineAnimation.TimelineEntry> waiting;

        /// <summary>
        /// The amount of started animations for the animation set
        /// </summary>
        private int startedCount;

        /// <summary>
        /// Constructor for TimelineAnimation.
        /// </summary>
        /// <param name="keyframes">The keyframes with their time and animations</param>
        public TimelineAnimation(params TimedEntry[] keyframes) {
            // The four lists and the counter must start empty before AddAt runs, because AddAt
            // appends to entries.
            elapsedTicks = 0;
            entries = new List<TimelineAnimation.TimelineEntry>();
            playing = new List<TimelineAnimation.TimelineEntry>();
            waiting = new List<TimelineAnimation.TimelineEntry>();
            startedCount = 0;
            foreach (TimedEntry keyframe in keyframes)
                AddAt(keyframe.delayTicks, keyframe.entity);
        }

        /// <see cref="Exercises.Component2.Update(GameTime)"/>
        public override void Update(GameTime gameTime) {
            // Iterate a snapshot, because entries are moved between waiting and playing inside the
            // loop.
            foreach (TimelineEntry entry in waiting.ToArray())
                if (!entry.IsStarted && entry.StartTicks <= elapsedTicks) {
                    waiting.Remove(entry);
                    playing.Add(entry);
                    entry.Animation.Open();
                    entry.IsStarted = true;
                    startedCount++;
                }
            // The time added here counts only from the next Update, so a keyframe at t starts on
            // the first Update whose accumulated time before that frame is at least t.
            elapsedTicks += gameTime.ElapsedGameTime.Ticks;
            foreach (TimelineEntry entry in playing.ToArray()) {
                entry.Animation.Update(gameTime);
                // A finished animation goes back to waiting. IsStarted is still true, so it will
                // not be started again in this run.
                if (!entry.Animation.IsVisible()) {
                    playing.Remove(entry);
                    waiting.Add(entry);
                }
            }
            // The timeline closes itself only once every entry has started and none is still
            // playing. An empty timeline closes on its first Update, since 0 equals 0.
            if (playing.Count == 0 && startedCount == entries.Count)
                Close();
        }

        /// <summary>
        /// Adds an animation at the given time in seconds for the animation set.
        /// </summary>
        /// <param name="t">Time in seconds when the animation starts</param>
        /// <param name="animation">Animation to add</param>
        public void AddAt(double t, IGameMenu animation) {
            // One second is 10,000,000 ticks (100 ns each), so 1.5 s gives 15,000,000 ticks.
            long ticks = (long)(10e+6 * t);
            AddAt(ticks, animation);
        }

        /// <summary>
        /// Adds an animation at the given time in ticks for the animation set.
        /// </summary>
        /// <param name="t">Time in ticks when the animation starts</param>
        /// <param name="animation">Animation to add</param>
        private void AddAt(long t, IGameMenu animation) {
            // A visible animation is closed so that it only becomes visible when its keyframe
            // starts it.
            if (animation.IsVisible())
                animation.Close();
            animation.SetItems(Items());
            entries.Add(new TimelineEntry { Animation = animation, StartTicks = t, IsStarted = false });
        }

        /// <summary>
        /// Adds an animation flush with the sets beginning.
        /// </summary>
        /// <param name="animation">Animation to add</param>
        public void Add(IGameMenu animation) {
            AddAt(0, animation);
        }

        /// <summary>
        /// Removes all animations from the animation set.
        /// </summary>
        public void Clear() {
            Close();
            entries.Clear();
            playing.Clear();
            waiting.Clear();
        }
        /// <see cref="Exercises.Component2.GetChildren()"/>
        protected override IEnumerable<IGameMenu> GetChildren() {
            return entries.Select(entry => entry.Animation);
        }

        /// <see cref="Exercises.Component2.Open()"/>
        public override void Open() {
            base.Open();
            elapsedTicks = 0;
            // Every entry is reset to not started and rewound, so the timeline can be replayed
            // from time 0.
            for (int i = 0; i < entries.Count; i++) {
                entries[i].IsStarted = false;
                IGameMenu animation = entries[i].Animation;
                if (animation.IsVisible())
                    animation.Close();
                animation.Refresh();
            }
            playing.Clear();
            // Sorting by StartTicks keeps waiting in time order.
            entries.Sort();
            waiting.Clear();
            waiting.AddRange(entries);
            startedCount = 0;
        }

        /// <see cref="Exercises.Component2.Close()"/>
        public override void Close() {
            base.Close();
            for (int i = 0; i < entries.Count; i++) {
                // Marking every entry as started keeps a later Update from restarting anything
                // after the set was closed.
                entries[i].IsStarted = true;
                IGameMenu animation = entries[i].Animation;
                if (animation.IsVisible())
                    animation.Close();
            }
            playing.Clear();
            waiting.AddRange(entries);
        }

        /// <see cref="Exercises.Component2.Refresh()"/>
        public override void Refresh() {
            base.Refresh();
            foreach (TimelineEntry keyframe in entries)
                keyframe.Animation.Refresh();
        }

        /// <summary>
        /// A string that represents the current object.
        /// </summary>
        /// <returns></returns>
        public override string ToString() {
            return string.Format(App.Strings.StringTable.ye(), Caption(), entries.Count);
        }

        /// <summary>
        /// Represents a single keyframe of the animation.
        /// </summary>
        private class TimelineEntry : IComparable<TimelineEntry> {
            /// <summary>
            /// The animation for the keyframe
            /// </summary>
            public IGameMenu Animation;

            /// <summary>
            /// The time in ticks when the animation has to be played
            /// </summary>
            public long StartTicks;

            /// <summary>
            /// Specifies if the keyframe was already played
            /// </summary>
            public bool IsStarted;

            /// <see cref="System.IComparable{T}.CompareTo(T)"/>
            public int CompareTo(TimelineEntry other) {
                // Sorts entries by ascending start time. Equal times compare as 0.
                return (int)(StartTicks - other.StartTicks);
            }

            /// <see cref="object.ToString"/>
            public override string ToString() {
                return String.Format(App.Strings.StringTable.aBW(), StartTicks, Animation);
            }
        }
    }
}
