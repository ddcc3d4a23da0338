/*
 * Asks which three-digit number matches three place-value ranges. Each range holds a digit in low
 * and its power of ten in high. SetValue builds a number with a zero ones digit at level 0, and a
 * number with three random digits at every other level. Each builder describes the digits with
 * FormatRanges. FillAnswers then fills the content's answer list with the correct value at a
 * random position and distinct wrong values. Wrong values come from one of two rules: Distinct
 * rearranges the true digits, while Bounded builds round numbers around one true digit.
 */
using System;
using System.Collections.Generic;
using Core;
using NumberWords;
using Core2;
using App.Strings;

namespace Exercises2 {
    internal class DigitSlotProblem : Game.CoreGridSelector, ICounter {
        protected enum Variant {
            Alpha,
            Beta,
            Gamma
        }

        /// <summary>
        /// Selects which of the two branches in FillAnswers makes the wrong answers.
        /// </summary>
        private enum DigitRule {
            Distinct,
            Bounded
        }

        public DigitSlotProblem() : base() {
            this.category = StringTable.wi();
            this.leafName = StringTable.wJ();
            // maximum is set before AdaptiveLevel is built, so the level object is created from
            // this value.
            this.maximum = 1;
            this.range = new AdaptiveLevel(maximum, minimum);
        }

        public override void SetValue(int level) {
            // Level 1 and every higher level use BuildNumber.
            if (level == 0) {
                base.SetModel(this.BuildRoundNumber());
                return;
            }
            if (level == 1) {
                base.SetModel(this.BuildNumber());
                return;
            }
            base.SetModel(this.BuildNumber());
        }

        private NumberWords.QuizContent BuildRoundNumber() {
            Core2.ExpressionFormatter.IntRange[] digits = new Core2.ExpressionFormatter.IntRange[3];
            // Index 0 holds hundreds and index 2 holds ones. Ones is fixed at 0, so the value is a
            // multiple of ten from 100 to 990.
            digits[2] = new Core2.ExpressionFormatter.IntRange(0, 0);
            digits[1] = new Core2.ExpressionFormatter.IntRange(RandomUtil.GetRandom().Next(0, 10), 1);
            digits[0] = new Core2.ExpressionFormatter.IntRange(RandomUtil.GetRandom().Next(1, 10), 2);

            var content = new QuizContent();
            content.Content(this.Describe(digits, false));

            // Three to five answers, since Next excludes its upper bound.
            this.FillAnswers ( content, RandomUtil.GetRandom ().Next ( 3, 6 ), digits, DigitSlotProblem.DigitRule.Bounded );

            return content;
        }

        private QuizContent BuildNumber() {
            Core2.ExpressionFormatter.IntRange[] digits = new Core2.ExpressionFormatter.IntRange[3];
            digits[2] = new Core2.ExpressionFormatter.IntRange(RandomUtil.GetRandom().Next(0, 10), 0);
            digits[1] = new Core2.ExpressionFormatter.IntRange(RandomUtil.GetRandom().Next(0, 10), 1);
            // Hundreds is 1 to 9, so the value always has three digits; tens and ones may be 0.
            digits[0] = new Core2.ExpressionFormatter.IntRange(RandomUtil.GetRandom().Next(1, 10), 2);

            var content = new QuizContent();
            content.Content(this.Describe(digits, false));
            this.ValueOf(digits);

            this.FillAnswers ( content, RandomUtil.GetRandom ().Next ( 4, 6 ), digits, DigitSlotProblem.DigitRule.Distinct );

            return content;
        }

        private QuizContent BuildShuffledNumber() {
            Core2.ExpressionFormatter.IntRange[] digits = new Core2.ExpressionFormatter.IntRange[3];
            digits[2] = new Core2.ExpressionFormatter.IntRange(RandomUtil.GetRandom().Next(0, 10), 0);
            digits[1] = new Core2.ExpressionFormatter.IntRange(RandomUtil.GetRandom().Next(0, 10), 1);
            digits[0] = new Core2.ExpressionFormatter.IntRange(RandomUtil.GetRandom().Next(1, 10), 2);

            var content = new QuizContent();
            content.Content(this.Describe(digits, true));
            this.ValueOf(digits);

            this.FillAnswers ( content, 5, digits, DigitSlotProblem.DigitRule.Distinct );
            return content;
        }

        private void FillAnswers(QuizContent content, int count, Core2.ExpressionFormatter.IntRange[] digits, DigitRule rule) {
            // Drops any answers the content already holds before adding count new ones.
            content.Content().Clear();
            int correct = this.ValueOf(digits);
            int correctIndex = RandomUtil.GetRandom().Next(0, count);
            var used = new List<int>(count);
            // Seeding used with the correct value keeps every wrong answer different from it and
            // from each other.
            used.Add(correct);

            for (int i = 0; i < count; i++) {
                if (i != correctIndex) {
                    int candidate = 0;
                    do { 
                        if ( rule == DigitSlotProblem.DigitRule.Distinct ) {
                            // Distinct rearranges the three true digits; a rearrangement equal to
                            // the correct value is rejected by the used check. Example: digits 3,
                            // 5, 7 shuffled to 5, 7, 3 give 573. A zero can land in the hundreds
                            // place, which yields a value under 100.
                            var shuffled = RandomUtil.ShuffledCopy<ExpressionFormatter.IntRange>( digits );
                            int ones = shuffled[2].low, tens = shuffled[1].low, hundreds = shuffled[0].low;

                            // Whenever digits repeat, the redraws below leave three different
                            // digits. Either the odd one is redrawn, or, when all three match, all
                            // are redrawn with hundreds from 1 to 9.
                            if ( (ones == tens && hundreds != ones) || (ones == hundreds && hundreds != tens) ) {
                                do { 
                                    ones = RandomUtil.GetRandom().Next ( 0, 10 );
                                } while ( ones == tens || ones == hundreds );
                            } else if ( tens == hundreds && ones != tens ) {
                                do {
                                    tens = RandomUtil.GetRandom().Next ( 0, 10 );
                                } while ( tens == ones || tens == hundreds );
                            } else if ( ones == hundreds && hundreds == tens ) {
                                do { 
                                    ones = RandomUtil.GetRandom().Next ( 0, 10 );
                                    tens = RandomUtil.GetRandom().Next ( 0, 10 );
                                    hundreds = RandomUtil.GetRandom().Next ( 1, 10 );
                                } while ( ones == tens || ones == hundreds || tens == hundreds );
                            }

                            candidate = ones + tens * 10 + hundreds * 100;

                        } else if ( rule == DigitSlotProblem.DigitRule.Bounded ) {
                            // Bounded takes the hundreds (pick 0) or the tens entry (pick 1),
                            // never ones. Side 0 puts that digit in tens under a random hundreds
                            // digit from 1 to 9. Side 1 puts it in hundreds, raised to 1 if it is
                            // 0, with a random tens digit. Every candidate is a multiple of ten
                            // from 100 to 990. Example: tens 0 with side 1 gives 100 plus a random
                            // multiple of ten.
                            int pick = RandomUtil.GetRandom ().Next ( 0, 2 ), side = RandomUtil.GetRandom ().Next ( 0, 2 );
                            int digit = digits [ pick ].low;

                            if ( side == 0 ) {
                                candidate = Math.Max ( 0, Math.Min ( 9, digit ) ) * 10 + RandomUtil.GetRandom ().Next ( 1, 10 ) * 100;
                            } else {
                                candidate = Math.Max ( 1, Math.Min ( 9, digit ) ) * 100 + RandomUtil.GetRandom ().Next ( 0, 10 ) * 10;
                            }
                        }

                    } while(used.Contains(candidate));

                    used.Add(candidate);
                    content.Content().Add(new Answer(candidate.ToString(), false));
                    
                } else {
                    content.Content().Add ( new Answer ( correct.ToString (), true ) );
                }
            }
        }

        private int ValueOf(Core2.ExpressionFormatter.IntRange[] digits) {
            int value = 0;
            foreach (var digit in digits) {
                // Example: entries (4, 2), (7, 1) and (0, 0) give 400 + 70 + 0 = 470.
                value += digit.low * (int)Math.Pow(10, digit.high);
            }
            return value;
        }

        private string Describe(Core2.ExpressionFormatter.IntRange[] digits, bool shuffle) {
            Core2.ExpressionFormatter.IntRange[] order;
            // Shuffles a copy, so the caller's array keeps hundreds at index 0 and tens at index
            // 1, which the Bounded rule relies on.
            if (shuffle) {
                order = new Core2.ExpressionFormatter.IntRange[digits.Length];
                Array.Copy(digits, order, digits.Length);
                RandomUtil.Shuffle<Core2.ExpressionFormatter.IntRange>(order);
            } else {
                order = digits;
            }
            return ExpressionFormatter.GetInstance().FormatRanges(order[0], order[1], order[2]);
        }
    }
}
