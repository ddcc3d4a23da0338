/*
 * Builds same-or-different questions. The selector picks one of two patterns, the first tied to
 * the Same item and the second to Different, and the numbers drawn are equal exactly when the
 * first pattern was chosen. Easy shows the pair directly, medium shows the first number split into
 * two addends beside the second, and hard splits both. Each generator loops through RetryWhile
 * against a ten-entry history and then records the final text.
 */
using System.Linq;
using Core;
using Core2;
using App.Strings;
using NumberWords;
using Game;
namespace Exercises2
{
    internal class NumberPairPuzzle : CoreNestedSelector, ICounter
    {
        private readonly WeightedSelector selector;
        private readonly Pattern[] patterns;
        private readonly BoundedList<string> history;

        public NumberPairPuzzle()
        {
            category = StringTable.PairCategory();
            leafName = StringTable.PairName();
            // Index 0 belongs to the Same item and 1 to Different; the generators compare against
            // patterns[0] to decide whether the numbers must match.
            patterns = ActionPicker.PickPatterns(2);
            Items().Add(new ActionItem(StringTable.SameChoice(), patterns[0]));
            Items().Add(new ActionItem(StringTable.DifferentChoice(), patterns[1]));
            // A weighted pick of 0 or 1 that chooses the pattern, and with it whether the answer
            // is Same or Different.
            selector = new WeightedSelector(2);
            range = new AdaptiveLevel(maximum, minimum);
            history = new BoundedList<string>(10);
        }

        public override void SetValue(int p)
        {
            switch (p)
            {
                case 0:
                    SetModel(CreateEasy());
                    return;
                case 1:
                    SetModel(CreateMedium());
                    return;
                default:
                    SetModel(CreateHard());
                    return;
            }
        }

        private ActionContent CreateEasy()
        {
            var bnVar = new ActionContent();
            // The pattern is fixed before the retry loop, so redraws change only the numbers,
            // never the expected answer.
            bnVar.Action(patterns[selector.Pick()]);
            RandomUtil.RetryWhile<string>(() =>
            {
                int num;
                int num2;
                // The Same pattern gets two equal numbers; for Different, the second is redrawn
                // until it differs from the first.
                if (bnVar.Content() == patterns[0])
                {
                    num = num2 = RandomUtil.GetRandom().Next(1, 20);
                }
                else
                {
                    num = RandomUtil.GetRandom().Next(1, 20);
                    do
                    {
                        num2 = RandomUtil.GetRandom().Next(1, 20);
                    } while (num == num2);
                }
                bnVar.Content(string.Format(StringTable.PairFormat(), num, num2));
                return ((ContentItem) bnVar).Content();
            }, text => history.Contains(text), 20);
            // Recorded after the loop, so only the text actually shown enters the history.
            history.Add(((ContentItem) bnVar).Content());
            return bnVar;
        }

        private ActionContent CreateMedium()
        {
            var bnVar = new ActionContent();
            bnVar.Action(patterns[selector.Pick()]);
            RandomUtil.RetryWhile<string>(() =>
            {
                int num;
                int num2;
                if (bnVar.Content() == patterns[0])
                {
                    // Medium draws from 2 up, leaving room for the split below to start its first
                    // addend at 2.
                    num = num2 = RandomUtil.GetRandom().Next(2, 20);
                }
                else
                {
                    num = RandomUtil.GetRandom().Next(2, 20);
                    do
                    {
                        num2 = RandomUtil.GetRandom().Next(2, 20);
                    } while (num == num2);
                }
                // num3 + num4 always equals num, e.g. num 9 with num3 4 is shown as 4 + 5 beside
                // num2.
                var num3 = RandomUtil.GetRandom().Next(2, num);
                var num4 = num - num3;
                bnVar.Content(string.Format(StringTable.PairSplitFormat(), num3, num4, num2));
                return ((ContentItem) bnVar).Content();
            }, text => history.Contains(text), 20);
            history.Add(((ContentItem) bnVar).Content());
            return bnVar;
        }

        private ActionContent CreateHard()
        {
            var bnVar = new ActionContent();
            bnVar.Action(patterns[selector.Pick()]);
            RandomUtil.RetryWhile<string>(() =>
            {
                int num;
                int num2;
                if (bnVar.Content() == patterns[0])
                {
                    num = num2 = RandomUtil.GetRandom().Next(2, 20);
                }
                else
                {
                    num = RandomUtil.GetRandom().Next(2, 20);
                    do
                    {
                        num2 = RandomUtil.GetRandom().Next(2, 20);
                    } while (num == num2);
                }
                // Both numbers are split with first addends from 1, so two sums are compared, e.g.
                // 3 + 6 against 7 + 2 when both are 9.
                var num3 = RandomUtil.GetRandom().Next(1, num);
                var num4 = num - num3;
                var num5 = RandomUtil.GetRandom().Next(1, num2);
                var num6 = num2 - num5;
                bnVar.Content(string.Format(StringTable.PairSplitsFormat(), num3, num4, num5, num6));
                return ((ContentItem) bnVar).Content();
            }, text => history.Contains(text), 20);
            history.Add(((ContentItem) bnVar).Content());
            return bnVar;
        }
    }
}
