/*
 * Builds fraction comparison items whose answer is greater, less or equal. Each pair starts as one
 * base fraction scaled by two different factors and is then nudged to make one side larger or
 * smaller. Weighted selectors pick the mode index, the expected answer and the base fraction, and
 * each item text is regenerated until it is absent from ten recent texts. SetValue sets a maximum
 * and a level-dependent scale on the item; SetRotation counts attempts and progress and moves the
 * level.
 */
using Core;
using Core2;
using NumberWords;
using System;
using Game;
using App.Strings;
using Choice = Core2.Choice;
namespace Quiz
{
    internal class ProportionLesson : ChoiceGroup, ICounter
    {
        private readonly AdaptiveLevel level;
        private readonly WeightedSelector modeSelector;
        private readonly WeightedSelector choiceSelector;
        private readonly WeightedSelector baseSelector;
        /// <summary>
        /// Cycles over a one-element Pose array, feeding each item's Ease.
        /// </summary>
        private readonly ShuffledCycle<Pose> poses;
        private readonly BoundedList<string> recentItems;
        /// <summary>
        /// True until the first SetValue call, which scales that first item by 0.5.
        /// </summary>
        private bool firstItem;
        private readonly Fraction[] baseFractions;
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
        public ProportionLesson()
        {
            ((Stopwatch<TweenSettings>)this).SetTargetCount(RandomUtil.DefaultSize ?? 10);
            this.level = new AdaptiveLevel(this.HighestLevel(), this.InitialLevel());
            this.poses = new ShuffledCycle<Pose>(new Pose[1]);
            this.recentItems = new BoundedList<string>(10);
            this.firstItem = true;
            // Sets up three modes for the mode selector built on the next line, which reads its
            // size from base.Progress().
            this.AssignValue(3);
            this.modeSelector = new WeightedSelector(base.Progress());
            // The indices 0, 1 and 2 match CreateItem's switch on Duration(): greater, less,
            // equal.
            base.Choices().Add(new Choice(StringTable.GreaterLabel(), 0));
            base.Choices().Add(new Choice(StringTable.LessLabel(), 1));
            base.Choices().Add(new Choice(StringTable.EqualLabel(), 2));
            this.choiceSelector = new WeightedSelector(base.Choices().Count);
            // Six base fractions, all below 1, picked by weighted choice in CreateEqual.
            this.baseFractions = new[]
            {
                new Fraction(1, 2),
                new Fraction(1, 3),
                new Fraction(2, 3),
                new Fraction(1, 4),
                new Fraction(1, 5),
                new Fraction(1, 10)
            };
            this.baseSelector = new WeightedSelector(this.baseFractions.Length);
        }
        public override void Start()
        {
            this.SetValue(this.level.GetLevel());
        }
        public override void SetRotation(bool flag)
        {
            int count = this.Attempts();
            this.SetAttempts(count + 1);
            // The attempt count rises either way; a correct answer also raises the level and
            // progress, and a wrong one lowers the level.
            if (flag)
            {
                this.level.RecordWin();
                count = ((CountedActivity<TweenSettings>)this).Progress();
                ((CountedActivity<TweenSettings>)this).SetProgress(count + 1);
                return;
            }
            this.level.RecordLoss();
        }
        public void SetValue(int value)
        {
            // The model is set first so Model() below returns this new item.
            this.SetModel(this.CreateItem());
            // Levels 0 and 1 set a maximum of 4 and level 2 a maximum of 3; the value passed to
            // Scale is 10, 7 or 6 by level, or 0.5 on the first item. A value outside 0 to 2 sets
            // neither but still clears firstItem.
            switch (value)
            {
            case 0:
                this.SetMaximum(4f);
                ((Stopwatch<TweenSettings>)this).Model().Scale(this.firstItem ? 0.5f : 10f);
                break;
            case 1:
                this.SetMaximum(4f);
                ((Stopwatch<TweenSettings>)this).Model().Scale(this.firstItem ? 0.5f : 7f);
                break;
            case 2:
                this.SetMaximum(3f);
                ((Stopwatch<TweenSettings>)this).Model().Scale(this.firstItem ? 0.5f : 6f);
                break;
            }
            this.firstItem = false;
        }
        private TweenSettings CreateItem()
        {
            TweenSettings item = new TweenSettings();
            // Delay takes the mode index, Duration the expected answer index and Ease the next
            // pose.
            item.Delay(this.modeSelector.Pick());
            item.Duration(this.choiceSelector.Pick());
            item.Ease(this.poses.Next());
            Fraction first;
            Fraction second;
            // Rebuilds the whole pair until its text is not among the ten recent ones.
            do
            {
                switch (item.Duration())
                {
                case 0:
                    this.CreateGreater(out first, out second);
                    break;
                case 1:
                    this.CreateLess(out first, out second);
                    break;
                default:
                    this.CreateEqual(out first, out second);
                    break;
                }
                item.Content(this.FormatPair(first, second));
            }
            while (this.recentItems.Contains(((ContentItem)item).Content()));
            this.recentItems.Add(((ContentItem)item).Content());
            return item;
        }
        private void CreateLess(out Fraction first, out Fraction second)
        {
            // Each pass starts again from an equal pair, so nudges do not add up across retries; a
            // pair is kept only if every part is positive, neither fraction exceeds 1, and first <
            // second.
            do
            {
                this.CreateEqual(out first, out second);
                bool changeFirst = RandomUtil.NextBool();
                bool changeNumerator = RandomUtil.NextBool();
                // One of four nudges makes the first side smaller: lower its numerator by 1 to 3,
                // raise its denominator by 1 to 2, raise the second numerator by 1 to 3, or lower
                // the second denominator by 1 to 2. For example, from 2/6 and 4/12, lowering the
                // first numerator by 1 gives 1/6.
                if (changeFirst)
                {
                    if (changeNumerator)
                    {
                        first.Numerator -= RandomUtil.GetRandom().Next(1, 4);
                    }
                    else
                    {
                        first.Denominator += RandomUtil.GetRandom().Next(1, 3);
                    }
                }
                else
                {
                    if (changeNumerator)
                    {
                        second.Numerator += RandomUtil.GetRandom().Next(1, 4);
                    }
                    else
                    {
                        second.Denominator -= RandomUtil.GetRandom().Next(1, 3);
                    }
                }
            }
            while (first.Numerator <= 0 || second.Numerator <= 0 || first.Denominator <= 0 || second.Denominator <= 0 || first.Numerator > first.Denominator || second.Numerator > second.Denominator || first >= second);
        }
        private void CreateGreater(out Fraction first, out Fraction second)
        {
            do
            {
                this.CreateEqual(out first, out second);
                bool changeFirst = RandomUtil.NextBool();
                bool changeNumerator = RandomUtil.NextBool();
                // Mirror of CreateLess: raise the first numerator or lower its denominator, or
                // lower the second numerator or raise its denominator, each by 1 to 2, keeping
                // only proper positive pairs with first > second; e.g. 4/12 and 2/6 can become
                // 4/12 and 2/7.
                if (changeFirst)
                {
                    if (changeNumerator)
                    {
                        first.Numerator += RandomUtil.GetRandom().Next(1, 3);
                    }
                    else
                    {
                        first.Denominator -= RandomUtil.GetRandom().Next(1, 3);
                    }
                }
                else
                {
                    if (changeNumerator)
                    {
                        second.Numerator -= RandomUtil.GetRandom().Next(1, 3);
                    }
                    else
                    {
                        second.Denominator += RandomUtil.GetRandom().Next(1, 3);
                    }
                }
            }
            while (first.Numerator <= 0 || second.Numerator <= 0 || first.Denominator <= 0 || second.Denominator <= 0 || first.Numerator > first.Denominator || second.Numerator > second.Denominator || first <= second);
        }
        private void CreateEqual(out Fraction first, out Fraction second)
        {
            Fraction baseFraction = this.baseFractions[this.baseSelector.Pick()];
            // Two different factors from 2 to 5 applied to one base fraction give an equal pair
            // written two ways, e.g. 1/3 with factors 2 and 4.
            int firstFactor = RandomUtil.GetRandom().Next(2, 6);
            int secondFactor;
            do
            {
                secondFactor = RandomUtil.GetRandom().Next(2, 6);
            }
            while (firstFactor == secondFactor);
            first = baseFraction.Scale(firstFactor);
            second = baseFraction.Scale(secondFactor);
        }
        [MethodMarker]
        protected virtual string FormatPair(Fraction first, Fraction second)
        {
            return string.Format(StringTable.FractionPairFormat(), new object[]
            {
                first.Numerator,
                first.Denominator,
                second.Numerator,
                second.Denominator
            });
        }
    }
}
