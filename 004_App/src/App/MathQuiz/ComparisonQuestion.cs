/*
 * Builds true-or-false equation questions. Each round shows a multiplication or division equation,
 * either correct or carrying a nearby wrong value, and tags it with one of two picked patterns
 * saying whether it holds. SetValue picks a generator by difficulty. Each generator draws a factor
 * pair and passes it to FillRequest, which chooses the operation, decides whether to show the true
 * value and formats the text. The text of each produced question is added to used_combinations.
 * IsAvailableOnAppearance checks that list and is the condition SetValue hands to RetryWhile.
 */
using System;
using System.Collections.Generic;
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;

namespace App.MathQuiz {
    class ComparisonQuestion : CoreNestedSelector, ICounter {
        /// <summary>
        /// Texts of recently produced questions, bounded at 5. SetValue adds each new one and
        /// IsAvailableOnAppearance looks them up.
        /// </summary>
        private readonly BoundedList<string> used_combinations;

        /// <summary>
        /// First-factor pool for difficulty 0 (Get1). Get2 draws from numbers2, and Get3 draws both
        /// factors from 1 to 10.
        /// </summary>
        private static readonly int[] numbers = new int[] { 1, 5, 10 };
        private static readonly int[] numbers2 = new int[] {  1, 2, 3, 4, 5 };

        /// <summary>
        /// text_use marks an equation that holds and text_unuse one that does not. FillRequest
        /// assigns one of them as the model's action, and the constructor pairs each with a
        /// displayed label.
        /// </summary>
        private readonly Pattern text_use;
        private readonly Pattern text_unuse;

        /// <summary>
        /// In FillRequest, a Pick result of 0 shows the true value and any other result shows a
        /// value taken from the variant arrays.
        /// </summary>
        private readonly WeightedSelector UsedBoard;

        public ComparisonQuestion() {
            category = StringTable.MultiplicationCategory();
            leafName = StringTable.ComparisonTitle();

            Pattern[] patterns = ActionPicker.PickPatterns(2);
            text_use = patterns[0];
            text_unuse = patterns[1];

            range = new AdaptiveLevel(maximum, minimum);
            UsedBoard = new WeightedSelector(2);

            // The items are betweenStart with text_use, then betweenEnd with text_unuse. The
            // Action set in FillRequest names one of these two patterns.
            base.SetItems(new List<ActionItem>());
            Items().Add(new ActionItem(ExpressionFormatter.GetInstance().betweenStart, text_use));
            Items().Add(new ActionItem(ExpressionFormatter.GetInstance().betweenEnd, text_unuse));

            used_combinations = new BoundedList<string>(5);
        }

        /// <summary>
        /// Difficulty 0 uses Get1, 1 uses Get2, and any other value, negatives included, uses Get3.
        /// </summary>
        public override void SetValue(int diff) {
            Func<ActionContent> localize;

            if (diff == 0) {
                localize = Get1;
            }
            else if(diff == 1) {
                localize = Get2;
            }
            else {
                localize = Get3;
            }

            ((Stopwatch<ActionContent>)this).SetModel(RandomUtil.RetryWhile<ActionContent>(localize, IsAvailableOnAppearance, 20));
            // The text is recorded after the model is set, so the next call's check against
            // used_combinations includes it.
            used_combinations.Add(((ContentItem)((Stopwatch<ActionContent>)this).Model()).Content());
        }

        private ActionContent Get1() {
            var request = new ActionContent();

            int first = RandomUtil.RandomItem(numbers);
            int second = RandomUtil.GetRandom().Next(1, 11);
            int local = first * second;

            this.FillRequest(request, first, second, local);

            return request;
        }

        private ActionContent Get2() {
            var request = new ActionContent();

            int first = RandomUtil.RandomItem(numbers2);
            int second = RandomUtil.GetRandom().Next(1, 11);
            int local = first * second;

            this.FillRequest(request, first, second, local);

            return request;
        }

        private ActionContent Get3() {
            var call = new ActionContent();

            int first = RandomUtil.GetRandom().Next(1, 11);
            int second = RandomUtil.GetRandom().Next(1, 11);
            int local = first * second;

            this.FillRequest(call, first, second, local);

            return call;
        }

        private void FillRequest(ActionContent request, int first, int second, int local) {
            // NextBool chooses multiplication (true) or division (false). Example: with first 4,
            // second 6 and local 24, multiplication shows 4, 6 and 24 or a variant product, and
            // division shows 24, 4 and 6 or a variant quotient.
            if (RandomUtil.NextBool()) {
                // Index 0 of the shuffled array can be the true product itself, so the action is
                // chosen by comparing wrong with local, not assumed false.
                int wrong = GetWrongValue(first, second)[0];

                if (UsedBoard.Pick() == 0) {
                    request.Content(this.FormatAnswer(first, second, local));
                    request.Action(text_use);
                }
                else {
                    request.Content(this.FormatAnswer(first, second, wrong));
                    request.Action((wrong == local) ? text_use : text_unuse);
                }

                return;
            }

            int wrongQuotient = this.GetWrongQuotient(local, first)[0];

            if (UsedBoard.Pick() == 0) {
                request.Content(this.FormatDivisionAnswer(local, first, second));
                request.Action(text_use);
            }
            else {
                request.Content(this.FormatDivisionAnswer(local, first, wrongQuotient));
                request.Action((wrongQuotient == second) ? text_use : text_unuse);
            }
        }

        /// <summary>
        /// Builds five candidate products and shuffles them: the true one, one step of firstSP
        /// above, one step below, and random fills near the result. Example: 5×3 gives 15, 20 and
        /// 10, and the two remaining slots get values from 10 to 19. The step up is skipped at 100
        /// and the step down at 1, leaving 0 for the fill loop.
        /// </summary>
        private static int[] GetWrongValue(int firstSP, int secondSP) {
            int Result = firstSP * secondSP;

            int[] variants = new int[5];
            variants[0] = Result;

            if(Result != 100) {
                variants[1] = Result + firstSP;
            }

            if(Result != 1) {
                variants[2] = Result - firstSP;
            }

            // A 0 marks an unset slot. This includes Result - firstSP when secondSP is 1. Next(-5,
            // 5) yields -5 to 4, so fills lie from Result-5 to Result+4, must be positive and must
            // not match any earlier slot.
            for (int i = 1; i < variants.Length; i++) {
                if(variants[i] == 0) {
                    do {
                        variants[i] = Result + RandomUtil.GetRandom().Next(-5, 5);
                    }
                    while (Array.IndexOf(variants, variants[i], 0, i) != -1 || variants[i] <= 0);
                }
            }

            RandomUtil.Shuffle<int>(variants);

            return variants;
        }

        /// <summary>
        /// Same scheme as GetWrongValue for the quotient, stepping by 1 and skipping the step up at
        /// 10 and the step down at 1. Example: 24 / 4 gives 6, 7 and 5, plus two fills from 1 to
        /// 10.
        /// </summary>
        private int[] GetWrongQuotient(int dividend, int divisor) {
            int Result = dividend / divisor;

            int[] variants = new int[5];
            variants[0] = Result;

            if(Result != 10) {
                variants[1] = Result + 1;
            }

            if(Result != 1) {
                variants[2] = Result - 1;
            }

            for (int i = 1; i < variants.Length; i++) {
                if(variants[i] == 0) {
                    do {
                        variants[i] = Result + RandomUtil.GetRandom().Next(-5, 5);
                    }
                    while (Array.IndexOf(variants, variants[i], 0, i) != -1 || variants[i] <= 0);
                }
            }

            RandomUtil.Shuffle<int>(variants);

            return variants;
        }

        /// <summary>
        /// Fills ComparisonFormat with the two factors, the shown product and the times symbol as
        /// argument 3.
        /// </summary>
        protected string FormatAnswer(int result, int bcd, int replacement) {
            return string.Format(StringTable.ComparisonFormat(), result, bcd, replacement, ExpressionFormatter.GetInstance().timesSymbol);
        }

        /// <summary>
        /// Same format string, filled with dividend, divisor, shown quotient and the divide symbol.
        /// </summary>
        protected string FormatDivisionAnswer(int result, int bcd, int replacement) {
            return string.Format(StringTable.ComparisonFormat(), result, bcd, replacement, ExpressionFormatter.GetInstance().divideSymbol);
        }

        /// <summary>
        /// Returns true when the text is already in the recent list. This is the condition passed
        /// to RetryWhile.
        /// </summary>
        private bool IsAvailableOnAppearance(ActionContent range) {
            return used_combinations.Contains(((ContentItem)range).Content());
        }
    }
}
