/*
 * Adjusts a difficulty level between 0 and a maximum from a short history of wins and losses. Each
 * win or loss is stored with the level it happened at, and then the last three attempts are
 * checked. Two or more wins out of three raise the level, and two or more losses lower it. Any
 * change empties the history, so three fresh attempts are needed before the next step.
 */
using System;
using App.Strings;

namespace Core2
{
    internal class AdaptiveLevel
    {
        private readonly int minLevel;
        private readonly int maxLevel;
        private readonly int startLevel;
        private readonly int bufferSize;
        /// <summary>
        /// History of recent attempts with the oldest at index 0. Record caps it at bufferSize, and
        /// a level change empties it.
        /// </summary>
        private readonly System.Collections.Generic.List<Attempt> attempts;
        private int level;
        /// <summary>
        /// A step needs a full window of three attempts, and two of them must agree. Because both
        /// windows are three long, the up and down conditions cannot both hold for the same
        /// history.
        /// </summary>
        private readonly int upWindow;
        private readonly int downWindow;
        private readonly int upThreshold;
        private readonly int downThreshold;

        public int GetLevel()
        {
            return level;
        }

        public int GetMinLevel()
        {
            return minLevel;
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException if max is negative or start lies outside 0..max. The
        /// windows and thresholds are fixed here and are not set by the caller.
        /// </summary>
        public AdaptiveLevel(int max, int start)
        {
            upWindow = 3;
            upThreshold = 2;
            downWindow = 3;
            downThreshold = 2;
            minLevel = 0;
            bufferSize = 10;
            if (max < 0)
            {
                throw new ArgumentOutOfRangeException(StringTable.InvalidMaxLevel);
            }
            if (start < 0 || start > max)
            {
                throw new ArgumentOutOfRangeException(StringTable.InvalidStartLevel);
            }
            attempts = new System.Collections.Generic.List<Attempt>(bufferSize);
            maxLevel = max;
            startLevel = start;
            level = start;
        }

        /// <summary>
        /// Records the win, then tries to step up and only tries down if no step up happened.
        /// RecordLoss checks in the opposite order.
        /// </summary>
        public void RecordWin()
        {
            Record(new Attempt(true, level));
            if (!TryLevelUp())
            {
                TryLevelDown();
            }
        }

        public void RecordLoss()
        {
            Record(new Attempt(false, level));
            if (!TryLevelDown())
            {
                TryLevelUp();
            }
        }

        /// <summary>
        /// Counts wins walking back from the newest attempt. checkedCount only reaches upWindow
        /// when at least three attempts exist. Example: W, W, L gives wonCount 2, so the level
        /// rises by one unless it is already at maxLevel.
        /// </summary>
        private bool TryLevelUp()
        {
            var checkedCount = 0;
            var wonCount = 0;
            for (var index = attempts.Count - 1; index >= 0 && checkedCount < upWindow; checkedCount++, index--)
            {
                if (attempts[index].GetWon())
                {
                    wonCount++;
                }
            }
            if (checkedCount == upWindow && wonCount >= upThreshold && level < maxLevel)
            {
                level++;
                // Emptying the history means the attempts that caused this step cannot trigger
                // another one.
                attempts.Clear();
                return true;
            }
            return false;
        }

        private bool TryLevelDown()
        {
            var checkedCount = 0;
            var lostCount = 0;
            for (var index = attempts.Count - 1; index >= 0 && checkedCount < downWindow; checkedCount++, index--)
            {
                if (!attempts[index].GetWon())
                {
                    lostCount++;
                }
            }
            // The level never drops below 0, matching minLevel.
            if (checkedCount == downWindow && lostCount >= downThreshold && level > 0)
            {
                level--;
                attempts.Clear();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns to the level given at construction.
        /// </summary>
        public void Reset()
        {
            level = startLevel;
        }

        /// <summary>
        /// When the buffer is full, the oldest entry is removed before the append, so the eleventh
        /// attempt pushes out the first.
        /// </summary>
        private void Record(Attempt attempt)
        {
            while (attempts.Count >= bufferSize)
            {
                attempts.RemoveAt(0);
            }
            attempts.Add(attempt);
        }

        public override string ToString()
        {
            return string.Format(StringTable.LevelFormat, level, maxLevel);
        }

        private struct Attempt
        {
            private readonly bool won;
            private readonly int level;

            public Attempt(bool won, int level)
            {
                this.won = won;
                this.level = level;
            }

            public bool GetWon()
            {
                return won;
            }

            public int GetLevel()
            {
                return level;
            }

            public override bool Equals(object obj)
            {
                if (obj == null || !(obj is Attempt))
                {
                    return false;
                }
                var other = (Attempt) obj;
                return other.won == won && other.level == level;
            }

            public override int GetHashCode()
            {
                // Mixes won as 0 or 1 with the level, so attempts that Equals treats as equal hash
                // alike.
                return ((unchecked(31*17) + (won ? 1 : 0))*17) + level;
            }

            public override string ToString()
            {
                var builder = new System.Text.StringBuilder();
                builder.Append(won
                    ? StringTable.WonSymbol
                    : StringTable.LostSymbol);
                builder.Append(level);
                return builder.ToString();
            }
        }
    }
}
