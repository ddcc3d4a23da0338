/*
 * Builds timed parity questions from a pair of small numbers. SetValue sets the time limit from
 * the level and copies the layout from Parent() into the placement. It then chooses the pair by
 * layout: Stacked yields at least one even number, and any other layout yields two odd ones. Pairs
 * are compared in either order against a bounded recent list.
 */
using App.Strings;
using Core2;
using Game;
using NumberWords;

namespace App.MathQuiz {
    class SquareQuestion : TimedExerciseBase {
        private readonly BoundedList<PairKey> used_pairs;

        public SquareQuestion() {
            Category = StringTable.ParityCategory();
            Title4 = StringTable.ParityTitle();
            Pacer = new AdaptiveLevel(2, 1);

            SetModel(new Placement());

            Hint = StringTable.ParityHint();
            Explanation = StringTable.ParityExplanation();

            used_pairs = new BoundedList<PairKey>(10);
        }

        /// <summary>
        /// diff is unused, and the level from Pacer sets the time limit.
        /// </summary>
        public override void SetValue(int diff) {
            ((Question)this).Model(TimedExerciseBase.Model(Pacer.GetLevel()));

            var placement = ((Stopwatch<Placement>)this).Model();
            placement.Position = ((Question)this).Parent();

            var key = default(PairKey);
            RandomUtil.RetryWhile<PairKey>(() => {
                if (placement.Position == Layout.Stacked) {
                    // Next(1, 6) * 2 gives an even number from 2 to 10, and subtracting 1 gives an
                    // odd one from 1 to 9. The swap applies only to the mixed case, so the even
                    // number can come either first or second.
                    key.First = RandomUtil.GetRandom().Next(1, 6) * 2;
                    if (RandomUtil.NextBool()) {
                        key.Second = RandomUtil.GetRandom().Next(1, 6) * 2;
                    }
                    else {
                        key.Second = RandomUtil.GetRandom().Next(1, 6) * 2 - 1;
                        if (RandomUtil.NextBool()) {
                            RandomUtil.Swap(ref key.First, ref key.Second);
                        }
                    }
                }
                else {
                    key.First = RandomUtil.GetRandom().Next(1, 6) * 2 - 1;
                    key.Second = RandomUtil.GetRandom().Next(1, 6) * 2 - 1;
                }
                return key;
            }, candidate => used_pairs.Contains(candidate), 20);
            used_pairs.Add(key);

            placement.Content(string.Concat(key.First, StringTable.Text330(), key.Second));
        }

        /// <summary>
        /// Equality ignores order and the hash is the product, so (3, 5) and (5, 3) count as the
        /// same recent pair.
        /// </summary>
        private struct PairKey {
            public int First;
            public int Second;

            public override bool Equals(object obj) {
                var other = (PairKey)obj;
                return First == other.First && Second == other.Second || First == other.Second && Second == other.First;
            }

            public override int GetHashCode() {
                return First * Second;
            }
        }
    }
}
