/*
 * Base for timed activities over ActionContent. It holds a list of ActionItems and draws a random
 * set of distinct Patterns. PickPatterns keeps cumulative upper bounds: 0.1, 0.3, 0.65 and 1 give
 * Sixth, Third, Fifth and Fourth shares of 0.1, 0.2, 0.35 and 0.35. After each draw, it removes
 * the chosen pattern together with its bound and rescales the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Strings;
using Game;
using NumberWords;

namespace Core2
{
    abstract class ActionPicker : TimedActivity<ActionContent>
    {
        private IList<ActionItem> items;

        public ActionPicker()
        {
            this.SetItems((IList<ActionItem>)new List<ActionItem>());
        }

        public IList<ActionItem> Items()
        {
            return items;
        }

        protected internal void SetItems(IList<ActionItem> value)
        {
            items = value;
        }

        protected static Pattern[] PickPatterns(int count)
        {
            // Only four patterns exist, so more than four cannot all be distinct. A count of zero
            // returns an empty array.
            if (count > 4)
            {
                throw new ArgumentOutOfRangeException(StringTable.Text322());
            }

            Pattern[] result = new Pattern[count];
            List<Pattern> patterns = new List<Pattern>() { Pattern.Sixth, Pattern.Third, Pattern.Fifth, Pattern.Fourth };
            List<double> weights = new List<double>() { 0.1, 0.3, 0.65, 1d };
            Random random = new Random();

            for (int i = 0; i < count; i++)
            {
                double roll = random.NextDouble();
                int index = PickIndex(roll, weights);
                result[i] = patterns[index];
                patterns.RemoveAt(index);

                // Example: drawing Third, at index 1, gives lower 0.1 and removed 0.2. The bounds
                // go from [0.1, 0.65, 1] to [0.1, 0.45, 0.8] after the shift, then to [0.125,
                // 0.5625, 1] after dividing by 0.8.
                double lower = index == 0 ? 0d : weights[index - 1];
                double removed = weights[index] - lower;
                weights.RemoveAt(index);

                for (int j = index; j < weights.Count; j++)
                {
                    weights[j] -= removed;
                }

                double sum = 1d - removed;

                for (int j = 0; j < weights.Count; j++)
                {
                    // The remaining bounds are rescaled so the last one is 1 again, keeping each
                    // remaining pattern's share in proportion to its former size.
                    weights[j] /= sum;
                }
            }

            return result;
        }

        /// <summary>
        /// Maps a roll to the bucket whose bounds contain it; for example, 0.5 against [0.1, 0.3,
        /// 0.65, 1] returns 2, since 0.3 &lt;= 0.5 &lt; 0.65. When only one bound is left, it
        /// returns 0 whatever the roll is.
        /// </summary>
        private static int PickIndex(double roll, List<double> weights)
        {
            if (weights.Count == 1)
            {
                return 0;
            }

            for (int i = 0; i < weights.Count; i++)
            {
                if (i == 0)
                {
                    if (roll < weights[0])
                    {
                        return 0;
                    }
                }
                else if (i == weights.Count - 1)
                {
                    if (roll > weights[i - 1])
                    {
                        return i;
                    }
                }
                else if (roll >= weights[i - 1] && roll < weights[i])
                {
                    return i;
                }
            }

            throw new ArgumentException(StringTable.Text323());
        }
    }
}
