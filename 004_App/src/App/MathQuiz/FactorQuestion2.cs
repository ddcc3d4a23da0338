/*
 * Builds multiple-choice multiplication and division items by level: level 0 uses a factor from
 * {1, 5, 10} with 3 or 4 options, level 1 a factor from 1 to 5 with 3 to 5 options, and higher
 * levels a factor from 1 to 10 with five options. Each generator flips a coin between asking for a
 * product and asking for a quotient. SetValue regenerates while the item's text is in the repeated
 * list, compared without regard to case, then records the new text.
 */
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;
using System;
using System.Linq;

namespace App.MathQuiz
{
    internal class FactorQuestion2 : CoreBalloonSelector, ICounter
    {
        private BoundedList<string> repeated;
        public FactorQuestion2()
        {
            this.category = StringTable.ProductCategory();
            this.leafName = StringTable.FactorQuestionName();
            this.range = new AdaptiveLevel(this.maximum, this.minimum);
            this.repeated = new BoundedList<string>(5);
        }
        public override void SetValue(int level)
        {
            Func<QuizContent> generate;
            if (level == 0)
            {
                generate = GenerateEasyItem;
            }
            else if (level == 1)
            {
                generate = GenerateNormalItem;
            }
            else
            {
                generate = GenerateHardItem;
            }
            // RetryWhile receives the level's generator and IsRepeatedItem, with 20 as its last
            // argument; its result becomes the model whose text is recorded next.
            base.SetModel(RandomUtil.RetryWhile(generate, IsRepeatedItem, 20));
            repeated.Add(((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content());
        }
        private QuizContent GenerateEasyItem()
        {
            int optionCount = RandomUtil.GetRandom().Next(3, 5);
            int factor = RandomUtil.RandomItem(easyItemsSetup);

            if (RandomUtil.NextBool())
                return this.BuildDivisionOptions(factor, optionCount);
            return this.BuildProductOptions(factor, optionCount);
        }
        private QuizContent GenerateNormalItem()
        {
            int optionCount = RandomUtil.GetRandom().Next(3, 6);
            int factor = RandomUtil.RandomItem(normalItemsSetup);

            if (RandomUtil.NextBool())
                return this.BuildDivisionOptions(factor, optionCount);
            return this.BuildProductOptions(factor, optionCount);
        }
        private QuizContent GenerateHardItem()
        {
            int factor = RandomUtil.GetRandom().Next(1, 11);

            if (RandomUtil.NextBool())
                return this.BuildDivisionOptions(factor, 5);
            return this.BuildProductOptions(factor, 5);
        }
        /// <summary>
        /// The answer options here are quotients: product = factor × quotient is shown with the
        /// factor through FormatAtMost, and the option equal to quotient is marked right. A
        /// non-positive factor is replaced by a random 1 to 10.
        /// </summary>
        internal QuizContent BuildProductOptions(int factor, int optionCount)
        {
            QuizContent currentItem = new QuizContent();

            if (factor <= 0)
                factor = RandomUtil.GetRandom().Next(1, 11);

            int quotient = RandomUtil.GetRandom().Next(1, 11);

            int product = factor * quotient;

            ((ContentItem)currentItem).Content(ExpressionFormatter.GetInstance().FormatAtMost(product, factor));
            foreach (int value in this.GeneratePendandProducts(product, factor, optionCount))
            {
                currentItem.Content().Add(new Answer(value.ToString(), value == quotient));
            }

            return currentItem;
        }
        /// <summary>
        /// Shows factor and multiplier through FormatAtLeast and offers product options, marking
        /// the one equal to factor × multiplier as right.
        /// </summary>
        internal QuizContent BuildDivisionOptions(int factor, int optionCount)
        {
            if (factor <= 0)
                factor = RandomUtil.GetRandom().Next(1, 11);

            int multiplier = RandomUtil.GetRandom().Next(1, 11);
            int product = factor * multiplier;

            QuizContent currentItem = new QuizContent();
            ((ContentItem)currentItem).Content(ExpressionFormatter.GetInstance().FormatAtLeast(factor, multiplier));
            foreach (int value in GenerateMinuendProducts(factor, multiplier, optionCount))
            {
                currentItem.Content().Add(new Answer(value.ToString(), value == product));
            }

            return currentItem;
        }

        /// <summary>
        /// Returns rows options around correct = constant × cols: slot 0 is correct, slot 1 correct
        /// + constant and slot 2 correct − constant, then shuffles them. rows must be at least 3,
        /// since slots 1 and 2 are written directly.
        /// </summary>
        private static int[] GenerateMinuendProducts(int constant, int cols, int rows)
        {
            int correct = constant * cols;
            int[] products = new int[rows];

            products[0] = correct;
            if (correct != 100) products[1] = correct + constant;
            if (correct != 1) products[2] = correct - constant;

            // A zero slot counts as unset: slot 1 stays zero when correct is 100, and slot 2
            // becomes zero when cols is 1, e.g. constant 4, cols 1 gives 4, 8, 0, so slot 2 is
            // refilled from 4 + (−5 to 4) with a positive value not already earlier in the array:
            // 1, 2, 3, 5, 6 or 7.
            for (int i = 1; i < products.Length; i++)
            {
                if (products[i] == 0)
                {
                    do
                    {
                        products[i] = correct + RandomUtil.GetRandom().Next(-5, 5);
                    } while (Array.IndexOf(products, products[i], 0, i) != -1 || products[i] <= 0);
                }
            }
            RandomUtil.Shuffle(products);
            return products;
        }
        private int[] GeneratePendandProducts(int constant, int cols, int rows)
        {
            int correct = constant / cols;
            int[] products = new int[rows];

            products[0] = correct;
            if (correct != 10) products[1] = correct + 1;
            if (correct != 1) products[2] = correct - 1;

            // Here the duplicate test scans the whole array, so a refill also avoids preset slots
            // after it; e.g. for correct 10, slot 1 stays unset and is refilled from 5 to 14 while
            // avoiding both 10 and the 9 already in slot 2.
            for (int i = 1; i < products.Length; i++)
            {
                if (products[i] == 0)
                {
                    do
                    {
                        products[i] = correct + RandomUtil.GetRandom().Next(-5, 5);
                    } while (Array.IndexOf(products, products[i]) != i || Array.LastIndexOf(products, products[i]) != i || products[i] <= 0);
                }
            }
            RandomUtil.Shuffle(products);
            return products;
        }
        private static readonly int[] easyItemsSetup = new[] { 1, 5, 10 };
        private static readonly int[] normalItemsSetup = new[] { 1, 2, 3, 4, 5 };

        private bool IsRepeatedItem(QuizContent tileItem)
        {
            return repeated.Contains(((ContentItem)tileItem).Content(), StringComparer.OrdinalIgnoreCase);
        }
    }
}
