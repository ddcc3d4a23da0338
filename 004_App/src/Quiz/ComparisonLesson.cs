/*
 * Generates questions that ask whether one fraction is greater or less than another. CreateItem
 * picks a pattern by weighted choice, and a fill method then builds a matching pair, repeating
 * until the text is not in the recent list. The adaptive level has two settings: 0 gives pairs
 * with a shared denominator and 1 gives pairs with a shared numerator. RecordAnswers updates the
 * counters, raises the level after either true flag and lowers it when both are false.
 */
using Core;
using Core2;
using NumberWords;
using System;
using System.Linq;
using Game;
using App.Strings;
namespace Quiz
{
    internal class ComparisonLesson : Core2.ActionPicker, Core2.ICounter
    {
        private readonly AdaptiveLevel level;
        private readonly WeightedSelector patternSelector;
        private readonly BoundedList<string> recentItems;
        private readonly Pattern[] patterns;
        private const int FirstPatternIndex = 0;
        private const int SecondPatternIndex = 1;
        [System.Runtime.CompilerServices.SpecialName]
        public int HighestLevel()
        {
            return 1;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public int InitialLevel()
        {
            return 0;
        }
        public ComparisonLesson()
        {
            ((Stopwatch<ActionContent>)this).SetTargetCount(RandomUtil.DefaultSize ?? 10);
            this.level = new AdaptiveLevel(this.HighestLevel(), this.InitialLevel());
            // Holds the texts of recent items, capacity 10, so CreateItem can avoid repeats.
            this.recentItems = new BoundedList<string>(10);
            this.patterns = ActionPicker.PickPatterns(3);
            this.Items().Add(new ActionItem(StringTable.GreaterLabel(), this.patterns[0]));
            this.Items().Add(new ActionItem(StringTable.LessLabel(), this.patterns[1]));
            // Built after the two adds so its size counts them; its picks index this.patterns in
            // CreateItem.
            this.patternSelector = new WeightedSelector(this.Items().Count);
        }
        public override void Start()
        {
            this.SetValue(this.level.GetLevel());
        }
        public void SetValue(int value)
        {
            if (value == 0)
            {
                this.SetModel(this.CreateItem(new Action<ActionContent>(this.FillSameDenominator)));
                return;
            }
            this.SetModel(this.CreateItem(new Action<ActionContent>(this.FillSameNumerator)));
        }
        private ActionContent CreateItem(Action<ActionContent> fill)
        {
            ActionContent item = new ActionContent();
            int index = this.patternSelector.Pick();
            item.Action(this.patterns[index]);
            // Runs the fill again, with fresh random values each pass, until its text is absent
            // from recentItems.
            do
            {
                fill(item);
            }
            while (this.recentItems.Contains(((ContentItem)item).Content()));
            this.recentItems.Add(((ContentItem)item).Content());
            return item;
        }
        private void FillSameDenominator(ActionContent item)
        {
            Fraction first = default(Fraction);
            Fraction second = default(Fraction);
            // One shared denominator from 2 to 9, since Random.Next excludes its upper bound.
            first.Denominator = (second.Denominator = RandomUtil.GetRandom().Next(2, 10));
            // The direction depends on comparing item.Content() with patterns[1], the pattern
            // given to the less label in the constructor; on a match the first fraction is built
            // smaller, otherwise larger.
            if (item.Content() == this.patterns[1])
            {
                do
                {
                    // The first numerator runs from 1 to d-1 and the second from there up to d;
                    // equal numerators fail first >= second and retry, e.g. d = 5 can give 2/5 and
                    // 4/5.
                    first.Numerator = RandomUtil.GetRandom().Next(1, first.Denominator);
                    second.Numerator = RandomUtil.GetRandom().Next(first.Numerator, second.Denominator + 1);
                }
                while (first >= second);
            }
            else
            {
                do
                {
                    // The first numerator runs from 2 to d and the second stays below it, so with
                    // d = 6 a draw of 5 and 2 gives 5/6 against 2/6.
                    first.Numerator = RandomUtil.GetRandom().Next(2, first.Denominator + 1);
                    second.Numerator = RandomUtil.GetRandom().Next(1, first.Numerator);
                }
                while (first <= second);
            }
            item.Content(this.FormatPair(first, second));
        }
        private void FillSameNumerator(ActionContent item)
        {
            Fraction first = default(Fraction);
            Fraction second = default(Fraction);
            // One shared numerator from 1 to 9.
            first.Numerator = (second.Numerator = RandomUtil.GetRandom().Next(1, 10));
            if (item.Content() == this.patterns[1])
            {
                do
                {
                    // The second denominator is drawn below the first, so the second fraction is
                    // larger; a tie, as when Next gets equal bounds, fails and retries, e.g.
                    // numerator 3 with denominators 8 and 5 gives 3/8 against 3/5.
                    first.Denominator = RandomUtil.GetRandom().Next(first.Numerator, 20);
                    second.Denominator = RandomUtil.GetRandom().Next(second.Numerator, first.Denominator);
                }
                while (first >= second);
            }
            else
            {
                do
                {
                    // Mirror of the branch above: the first denominator is drawn below the second,
                    // making the first fraction larger, e.g. 4/7 against 4/12.
                    second.Denominator = RandomUtil.GetRandom().Next(second.Numerator, 20);
                    first.Denominator = RandomUtil.GetRandom().Next(first.Numerator, second.Denominator);
                }
                while (first <= second);
            }
            item.Content(this.FormatPair(first, second));
        }
        public override void RecordAnswers(bool first, bool second)
        {
            int count = this.Attempts();
            ((Stopwatch<ActionContent>)this).SetAttempts(count + 1);
            // When both flags are set, only the primary count rises, because this branch is
            // checked first.
            if (first)
            {
                count = ((TimedActivity<ActionContent>)this).PrimaryCount();
                ((TimedActivity<ActionContent>)this).SetPrimaryCount(count + 1);
            }
            else
            {
                if (second)
                {
                    count = base.SecondaryCount();
                    this.SetSecondaryCount(count + 1);
                }
            }
            // Any true flag counts as a win for the adaptive level; the loss branch runs only when
            // both flags are false.
            if (first || second)
            {
                this.level.RecordWin();
                return;
            }
            if (!first && !second)
            {
                this.level.RecordLoss();
            }
        }
        [MethodMarker]
        protected virtual string FormatPair(Fraction first, Fraction second)
        {
            // The pair format takes four values in order: first numerator, first denominator,
            // second numerator, second denominator.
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
