/*
 * Builds multiple-choice items with four or five answers that ask either for a product or for a
 * product divided by a factor. SetValue runs a generator through RandomUtil.GenerateUnique along
 * with recentTexts, created with size 5. Each run picks a count and a factor, then flips a coin
 * between BuildTableFlipped and BuildTable. Both draw a multiplier from 1 to 12 and take their
 * answers from ProductOptions or QuotientOptions.
 */
using System;
using System.Linq;
using App.Strings;
using Core2;

namespace App.Quizzes
{
    internal class TableQuiz : Game.CoreBalloonSelector
    {
        private Core2.BoundedList<string> recentTexts;

        protected int[] factors;

        public TableQuiz()
        {
            category = Strings.StringTable.Text2464();
            leafName = Strings.StringTable.Text2465();
            factors = new int[3]
            {
                2,
                5,
                10
            };
            recentTexts = new Core2.BoundedList<string>(5);
        }

        public override void SetValue(int roundChoice)
        {
            // content is captured and reassigned on every run of the delegate, so SetModel
            // receives the last item built; 20 is passed to GenerateUnique as its limit.
            NumberWords.QuizContent content = null;
            RandomUtil.GenerateUnique(recentTexts, delegate
            {
                // Next excludes its upper bound, so count is 4 or 5.
                int count = RandomUtil.GetRandom().Next(4, 6);
                int factor = RandomUtil.RandomItem(factors);
                if (RandomUtil.NextBool())
                {
                    content = BuildTableFlipped(factor, count);
                }
                else
                {
                    content = BuildTable(factor, count);
                }
                return ((Core.ContentItem)content).Content();
            }, 20);
            SetModel(content);
        }

        internal NumberWords.QuizContent BuildTable(int factor, int count)
        {
            var content = new NumberWords.QuizContent();
            // A factor of 0 or less is replaced by one from 1 to 12, which keeps the division in
            // QuotientOptions defined.
            if (factor <= 0)
            {
                factor = RandomUtil.GetRandom().Next(1, 13);
            }
            int multiplier = RandomUtil.GetRandom().Next(1, 13);
            int product = factor * multiplier;
            ((Core.ContentItem)content).Content(FormatTable(product, factor));
            foreach (int option in QuotientOptions(product, factor, count))
            {
                content.Content().Add(new Core.Answer(option.ToString(), option == multiplier));
            }
            return content;
        }

        internal NumberWords.QuizContent BuildTableFlipped(int factor, int count)
        {
            if (factor <= 0)
            {
                factor = RandomUtil.GetRandom().Next(1, 13);
            }
            int multiplier = RandomUtil.GetRandom().Next(1, 13);
            int product = factor * multiplier;
            var content = new NumberWords.QuizContent();
            ((Core.ContentItem)content).Content(FormatProduct(factor, multiplier));
            foreach (int option in ProductOptions(factor, multiplier, count))
            {
                content.Content().Add(new Core.Answer(option.ToString(), option == product));
            }
            return content;
        }

        /// <summary>
        /// count sets the array length and must be at least 3, since slots 1 and 2 are assigned
        /// directly. The top-product check uses the largest entry of factors rather than the factor
        /// passed in, which is 120 with the defaults. Example: factor 2, multiplier 4 and count 4
        /// give 8, 10, 6 and one more from 3 to 12.
        /// </summary>
        private int[] ProductOptions(int factor, int multiplier, int count)
        {
            int product = factor * multiplier;
            int[] options = new int[count];
            options[0] = product;
            if (product != Enumerable.Max(factors) * 12)
            {
                options[1] = product + factor;
            }
            // With factor 1 and multiplier 1 the product is 1, so slot 2 stays 0 and is filled
            // from the random draws.
            if (product != 1)
            {
                options[2] = product - factor;
            }
            for (int i = 1; i < options.Length; i++)
            {
                if (options[i] != 0)
                {
                    continue;
                }
                do
                {
                    options[i] = product + RandomUtil.GetRandom().Next(-5, 5);
                } while (Array.IndexOf(options, options[i], 0, i) != -1 || options[i] <= 0);
            }
            RandomUtil.Shuffle(options);
            return options;
        }

        /// <summary>
        /// Example: quotient 1 with count 4 starts as 1, 2, 0, 0, and the two open slots take two
        /// of 3, 4 and 5.
        /// </summary>
        private int[] QuotientOptions(int product, int factor, int count)
        {
            int quotient = product / factor;
            int[] options = new int[count];
            options[0] = quotient;
            if (quotient != 12)
            {
                options[1] = quotient + 1;
            }
            if (quotient != 1)
            {
                options[2] = quotient - 1;
            }
            for (int i = 1; i < options.Length; i++)
            {
                if (options[i] != 0)
                {
                    continue;
                }
                do
                {
                    options[i] = quotient + RandomUtil.GetRandom().Next(-5, 5);
                } while (Array.IndexOf(options, options[i]) != i || Array.LastIndexOf(options, options[i]) != i || options[i] <= 0);
            }
            RandomUtil.Shuffle(options);
            return options;
        }

        [MethodMarker]
        protected virtual string FormatProduct(int factor, int multiplier)
        {
            return string.Format(StringTable.Text1242(), factor, multiplier);
        }

        [MethodMarker]
        protected virtual string FormatTable(int product, int factor)
        {
            return string.Format(StringTable.Text1188(), product, factor);
        }
    }
}
