/*
 * Shows a factor, a number and a claimed product, and the answer is one of two patterns: primary
 * when the product is exact, secondary when it has been multiplied by an extra value. An adaptive
 * level starting at 1 picks the factor range: 10 at level 0, 30 or 40 at level 1, and 50 to 90
 * above that. A two-way weighted selector decides which case each item gets, and RecordAnswers
 * counts attempts and results and moves the level.
 */
using Core;
using Core2;
using NumberWords;
using Game;
using App.Strings;
namespace Quiz
{
    internal class SeriesLesson : ActionPicker, Core2.ICounter
    {
        private const int LevelCount = 2;
        private const int LevelFloor = 1;
        private readonly Pattern primaryPattern;
        private readonly Pattern secondaryPattern;
        private readonly AdaptiveLevel level;
        private readonly WeightedSelector modeSelector;
        [System.Runtime.CompilerServices.SpecialName]
        public int HighestLevel()
        {
            return 2;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public int InitialLevel()
        {
            return 1;
        }
        public SeriesLesson()
        {
            ((Stopwatch<ActionContent>)this).SetTargetCount(RandomUtil.DefaultSize ?? 20);
            Pattern[] patterns = ActionPicker.PickPatterns(2);
            this.primaryPattern = patterns[0];
            this.secondaryPattern = patterns[1];
            this.level = new AdaptiveLevel(2, 1);
            this.modeSelector = new WeightedSelector(2);
            // Replaces the item list with a new empty one before adding the two labelled patterns.
            this.SetItems(new System.Collections.Generic.List<ActionItem>());
            this.Items().Add(new ActionItem(this.PrimaryLabel(), this.primaryPattern));
            this.Items().Add(new ActionItem(this.SecondaryLabel(), this.secondaryPattern));
        }
        private ActionContent CreateBasic()
        {
            ActionContent item = new ActionContent();
            int factor = 10;
            // Level 0 always uses factor 10 with a number from RandomNumberOfLength(3).
            int number = (int)RandomUtil.RandomNumberOfLength(3);
            // A pick of 0 gives an exact product; any other pick gives a multiplied one.
            bool primary = this.modeSelector.Pick() == 0;
            // A wrong item multiplies the product by 10 or 100, e.g. 10 × 235 shown as 23500
            // instead of 2350.
            int[] multipliers =
            {
                10,
                100
            };
            this.Fill(item, factor, number, primary, multipliers);
            return item;
        }
        private ActionContent CreateMedium()
        {
            ActionContent item = new ActionContent();
            int factor = RandomUtil.RandomItem<int>(SeriesLesson.MediumFactors);
            int number = (int)RandomUtil.RandomLeadingDigitNumber(3);
            bool primary = this.modeSelector.Pick() == 0;
            // Wrong products are multiplied by 10 or 40.
            int[] multipliers =
            {
                10,
                40
            };
            this.Fill(item, factor, number, primary, multipliers);
            return item;
        }
        private ActionContent CreateHard()
        {
            ActionContent item = new ActionContent();
            int factor = RandomUtil.RandomItem<int>(SeriesLesson.HighFactors);
            int number = (int)RandomUtil.RandomLeadingDigitNumber(4);
            bool primary = this.modeSelector.Pick() == 0;
            // Wrong products use the tens on either side of the factor, e.g. factor 70 and number
            // 1234 give 86380 when exact and 5182800 or 6910400 when multiplied by 60 or 80.
            int[] multipliers =
            {
                factor - 10,
                factor + 10
            };
            this.Fill(item, factor, number, primary, multipliers);
            return item;
        }
        public override void Start()
        {
            this.SetValue(this.level.GetLevel());
        }
        public void SetValue(int value)
        {
            if (value == 0)
            {
                this.SetModel(this.CreateBasic());
                return;
            }
            if (value == 1)
            {
                this.SetModel(this.CreateMedium());
                return;
            }
            this.SetModel(this.CreateHard());
        }
        public override void RecordAnswers(bool first, bool second)
        {
            int count = this.Attempts();
            ((Stopwatch<ActionContent>)this).SetAttempts(count + 1);
            // Either flag is a win, with the primary flag checked first; both false is a loss.
            if (first)
            {
                this.level.RecordWin();
                count = ((TimedActivity<ActionContent>)this).PrimaryCount();
                ((TimedActivity<ActionContent>)this).SetPrimaryCount(count + 1);
                return;
            }
            if (second)
            {
                this.level.RecordWin();
                count = base.SecondaryCount();
                this.SetSecondaryCount(count + 1);
                return;
            }
            this.level.RecordLoss();
        }
        private void Fill(ActionContent item, int factor, int number, bool primary, int[] multipliers)
        {
            int left = factor;
            int right = number;
            int product = left * right;
            if (!primary)
            {
                // Only the product changes; factor and number stay as drawn.
                product *= RandomUtil.RandomItem<int>(multipliers);
            }
            // The product is already computed, so the swap only changes the operand order in the
            // text.
            if (RandomUtil.NextBool())
            {
                int swap = left;
                left = right;
                right = swap;
            }
            item.Content(this.FormatVolume(left, right, product));
            // The pattern records which case was built: primary for an exact product.
            item.Action(primary ? this.primaryPattern : this.secondaryPattern);
        }
        [MethodMarker]
        protected virtual string PrimaryLabel()
        {
            return StringTable.SeriesPrimaryLabel();
        }
        [MethodMarker]
        protected virtual string SecondaryLabel()
        {
            return StringTable.SeriesSecondaryLabel();
        }
        [MethodMarker]
        protected virtual string FormatVolume(int first, int second, int product)
        {
            return string.Format(StringTable.VolumeFormat(), RandomUtil.FormatDigits(first), RandomUtil.FormatDigits(second), RandomUtil.FormatDigits(product));
        }
        /// <summary>
        /// Factors for level 1.
        /// </summary>
        private static readonly int[] MediumFactors = new int[]
        {
            30,
            40
        };
        /// <summary>
        /// Factors for level 2 and above; with factor 50, the wrong multipliers are 40 and 60.
        /// </summary>
        private static readonly int[] HighFactors = new int[]
        {
            50,
            60,
            70,
            80,
            90
        };
    }
}
