/*
 * Builds roll questions whose answer is one of three distinct digits, chosen at construction and
 * registered as choices 0 to 2. SetValue picks a choice index with the selector, stores it as
 * Duration, and sets the scale and maximum from the pacer's level. It then builds a triple from a
 * number drawn by Next(11, 21), that number minus 10, and 10 minus the chosen digit, and formats
 * it after randomly swapping the last two values. A five-entry history of unswapped triples makes
 * repeated draws try again.
 */
using System;
using Core;
using Core2;
using App.Strings;
using Game;
using NumberWords;
using Choice = Core2.Choice;

namespace Exercises2
{
    internal class TripleRollPuzzle : ExerciseBase
    {
        private int[] digits;
        private WeightedSelector selector;
        private BoundedList<RollTriple> history;

        public TripleRollPuzzle()
        {
            Category = StringTable.RollCategory();
            Title2 = StringTable.RollName();
            digits = new int[3];
            Pacer = new AdaptiveLevel(2, 1);
            for (var i = 0; i < digits.Length; i++)
            {
                int num;
                do
                {
                    num = RandomUtil.GetRandom().Next(1, 10);
                } while (Array.IndexOf(digits, num, 0, i) != -1);
                digits[i] = num;
                ((ChoiceGroup) this).Choices().Add(new Choice(digits[i].ToString(), i));
            }
            // One weight per digit, so each pick is an index into digits and a choice value.
            selector = new WeightedSelector(digits.Length);
            history = new BoundedList<RollTriple>(5);
        }

        public override void SetValue(int p)
        {
            var settings = new TweenSettings();
            settings.Duration(selector.Pick());
            settings.Delay(Pool.Pick());
            settings.Ease(Deck.Next());
            // Level 0 uses scale 10 and maximum 4, level 1 scale 7 and maximum 4, and any other
            // level scale 6 and maximum 3.
            switch (Pacer.GetLevel())
            {
                case 0:
                    settings.Scale(10.0f);
                    SetMaximum(4f);
                    break;
                case 1:
                    settings.Scale(7.0f);
                    SetMaximum(4f);
                    break;
                default:
                    settings.Scale(6.0f);
                    SetMaximum(3f);
                    break;
            }
            // On the first run Scale(0.5f) is applied after the level's scale, and FirstRun is
            // cleared so that only one question gets it.
            if (FirstRun)
            {
                settings.Scale(0.5f);
                FirstRun = false;
            }
            var triple = default(RollTriple);
            var num = digits[settings.Duration()];
            var attempts = 0;
            // Only first varies between draws, e.g. digit 3 with first 14 gives (14, 4, 7). The
            // loop redraws while the triple is in the history and gives up once attempts passes
            // 30, even if the last draw is still a repeat.
            do
            {
                triple.first = RandomUtil.GetRandom().Next(11, 21);
                triple.second = triple.first - 10;
                triple.third = 10 - num;
                attempts++;
            } while (attempts <= 30 && history.Contains(triple));
            // The unswapped triple is stored, so a later draw counts as a repeat even if it would
            // be shown in the other order.
            history.Add(triple);
            triple = triple.Swapped();
            settings.Content(string.Format(StringTable.RollFormat(), triple.first, triple.second, triple.third));
            SetModel(settings);
        }

        private struct RollTriple
        {
            public int first;
            public int second;
            public int third;

            public override bool Equals(object p)
            {
                // Compares the three fields one by one.
                var other = (RollTriple) p;
                return first == other.first && second == other.second && third == other.third;
            }

            /// <summary>
            /// Half the time returns the triple as it is; otherwise second and third trade places,
            /// e.g. (14, 4, 7) becomes (14, 7, 4).
            /// </summary>
            public RollTriple Swapped()
            {
                if (RandomUtil.NextBool())
                {
                    return this;
                }
                return new RollTriple
                {
                    first = first,
                    second = third,
                    third = second
                };
            }

            /// <summary>
            /// Combines the same three fields that Equals compares, so equal triples get equal hash
            /// codes.
            /// </summary>
            public override int GetHashCode()
            {
                var num = 17;
                num = num*31 + first;
                num = num*31 + second;
                return num*31 + third;
            }
        }
    }
}
