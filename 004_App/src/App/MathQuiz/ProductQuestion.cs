/*
 * Builds five-option multiplication and division items by level: level 0 draws a factor from {1,
 * 5, 10}, level 1 from 1 to 5, higher levels from 1 to 10, each with a multiplier from 1 to 10.
 * FillItem flips a coin between asking for the product and asking for the quotient. SetValue keeps
 * a generated item only when its text is not in the repeated list.
 */
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;
using System;

namespace App.MathQuiz
{
    internal class ProductQuestion : CoreGridSelector, ICounter
    {
        private BoundedList<string> repeated;
        public ProductQuestion()
        {
            this.category = StringTable.ProductCategory();
            this.leafName = StringTable.ProductQuestionName();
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
            // RetryWhile gets the level's generator and IsRepeatedItem, with 20 as its last
            // argument; the kept item's text is then recorded in repeated.
            base.SetModel(RandomUtil.RetryWhile(generate, IsRepeatedItem, 20));
            repeated.Add(((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content());
        }
        private QuizContent GenerateEasyItem()
        {
            QuizContent currentItem = new QuizContent();
            int factor = RandomUtil.RandomItem(easyItemsSetup);
            int multiplier = RandomUtil.GetRandom().Next(1, 11);
            int product = factor * multiplier;
            this.FillItem(currentItem, factor, multiplier, product);
            return currentItem;
        }
        private QuizContent GenerateNormalItem()
        {
            QuizContent currentItem = new QuizContent();
            int factor = RandomUtil.RandomItem(normalItemsSetup);
            int multiplier = RandomUtil.GetRandom().Next(1, 11);
            int product = factor * multiplier;
            this.FillItem(currentItem, factor, multiplier, product);
            return currentItem;
        }
        private QuizContent GenerateHardItem()
        {
            QuizContent currentItem = new QuizContent();
            int factor = RandomUtil.GetRandom().Next(1, 11);
            int multiplier = RandomUtil.GetRandom().Next(1, 11);
            int product = factor * multiplier;
            this.FillItem(currentItem, factor, multiplier, product);
            return currentItem;
        }
        /// <summary>
        /// In the first branch the options are products and the one equal to product is right; in
        /// the second, product and factor are shown and the options are quotients, with multiplier
        /// right.
        /// </summary>
        private void FillItem(QuizContent currentItem, int factor, int multiplier, int product)
        {
            if (RandomUtil.NextBool())
            {
                ((ContentItem)currentItem).Content(ExpressionFormatter.GetInstance().FormatAtLeast(factor, multiplier));
                foreach (int value in GenerateProducts(factor, multiplier))
                {
                    currentItem.Content().Add(new Answer(value.ToString(), value == product));
                }
                return;
            }
            ((ContentItem)currentItem).Content(ExpressionFormatter.GetInstance().FormatAtMost(product, factor));
            foreach (int value in this.GenerateQuotients(product, factor))
            {
                currentItem.Content().Add(new Answer(value.ToString(), value == multiplier));
            }
        }
        /// <summary>
        /// Five options around correct = constant × cols, e.g. 3 × 4: 12, 15, 9, then two positive
        /// values from 7 to 16 not already earlier in the array, then shuffled. When correct is
        /// 100, the largest that 10 × 10 gives, slot 1 stays zero and is refilled from 95 to 104.
        /// </summary>
        private static int[] GenerateProducts(int constant, int cols)
        {
            int correct = constant * cols;
            int[] products = new int[5];

            products[0] = correct;
            if (correct != 100) products[1] = correct + constant;
            if (correct != 1) products[2] = correct - constant;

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
        /// <summary>
        /// Quotient options around constant / cols, e.g. 12 / 3: 4, 5, 3, then two picks from 1, 2,
        /// 6, 7, 8. The duplicate test covers the whole array, so a refill also avoids preset slots
        /// after it, e.g. for quotient 10, slot 1 avoids the 9 in slot 2.
        /// </summary>
        private int[] GenerateQuotients(int constant, int cols)
        {
            int correct = constant / cols;
            int[] products = new int[5];

            products[0] = correct;
            if (correct != 10) products[1] = correct + 1;
            if (correct != 1) products[2] = correct - 1;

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

        /// <summary>
        /// Calls Contains without a comparer, so letter case takes part in the match.
        /// </summary>
        private bool IsRepeatedItem(QuizContent tileItem)
        {
            return repeated.Contains(((ContentItem)tileItem).Content());
        }
    }
}
