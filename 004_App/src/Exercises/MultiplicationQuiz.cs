/*
 * Each question shows a pair of numbers together with one of two action patterns, chosen by the
 * mode taken from a shuffled cycle. In Product mode the second number is a multiple of the first.
 * In Adjusted mode one of the numbers is nudged so that the second no longer divides evenly by the
 * first. Recent pairs are kept so the same pair is not repeated soon.
 */
using System;
using System.Linq;
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;

namespace Exercises
{
    class MultiplicationQuiz : CoreNestedSelector
    {
        Pattern[] items;
        ShuffledCycle<Mode> random;
        BoundedList<RandomUtil.Pair<int, int>> pairs;

        public MultiplicationQuiz()
        {
            category = StringTable.MultiplicationCategory();
            leafName = StringTable.PairDescription();

            items = ActionPicker.PickPatterns(2);
            random = new ShuffledCycle<Mode>(new Mode[0]);

            // The order matters: Mode values 0 and 1 index items, so Product uses items[0] and
            // Adjusted uses items[1].
            Items().Add(new ActionItem(StringTable.ProductModeLabel(), items[0]));
            Items().Add(new ActionItem(StringTable.AdjustedModeLabel(), items[1]));

            SetModel(new ActionContent());

            pairs = new BoundedList<RandomUtil.Pair<int, int>>(10);
        }

        enum Mode
        {
            Product = 0,
            Adjusted = 1
        }

        public override void SetValue(int level)
        {
            Mode mode = random.Next();

            ((Stopwatch<ActionContent>)this).Model().Action(items[(int)mode]);

            RandomUtil.Pair<int, int> pair = RandomUtil.MakePair(0, 0);
            RandomUtil.RetryWhile(() =>
            {
                // Second is First times 2..9, so before any change it is a multiple of First, for
                // example 4 and 28.
                pair.First = RandomUtil.GetRandom().Next(2, 10);
                int factor = RandomUtil.GetRandom().Next(2, 10);
                pair.Second = pair.First * factor;

                if (mode == Mode.Adjusted)
                {
                    bool changeFirst;
                    int changed;
                    // A change of ±1..3 is redrawn while it leaves the value at 1 or below, above
                    // 100, or still divisible. For 4 and 28, changing First to 5 is kept because
                    // 28 % 5 is 3, while changing Second to 32 is rejected because 32 % 4 is 0.
                    do
                    {
                        changeFirst = RandomUtil.NextBool();
                        if (changeFirst)
                        {
                            changed = pair.First + RandomUtil.NextSign() * RandomUtil.GetRandom().Next(1, 4);
                        }
                        else
                        {
                            changed = pair.Second + RandomUtil.NextSign() * RandomUtil.GetRandom().Next(1, 4);
                        }
                    }
                    while (changed <= 1 || changed > 100 ||
                        (changeFirst ? pair.Second % changed == 0 : changed % pair.First == 0));

                    if (changeFirst)
                    {
                        pair.First = changed;
                    }
                    else
                    {
                        pair.Second = changed;
                    }
                }
                return pair;
            }, p => pairs.Contains(p), 20);

            // The pair is recorded only after RetryWhile, which was given a limit of 20, has
            // checked it against the recent list.
            pairs.Add(pair);

            ((Stopwatch<ActionContent>)this).Model().Content(string.Format(StringTable.PairFormat(), pair.First, pair.Second));
        }
    }
}
