/*
 * Builds a five-answer multiple-choice item from a random entry of factors and a multiplier from 1
 * to 12. Fill flips a coin between asking for the product of factor and multiplier and asking for
 * product divided by factor. It fills the answers from ProductOptions or QuotientOptions. Each
 * answer is marked correct when it equals the value asked for.
 */
using System;
using System.Linq;
using App.Strings;
using Core2;

namespace App.Quizzes
{
    internal class TableChoiceQuiz : Game.CoreGridSelector
    {
        private Core2.BoundedList<string> recentTexts;

        protected int[] factors;

        public TableChoiceQuiz()
        {
            category = Strings.StringTable.Text2466();
            leafName = Strings.StringTable.Text2467();
            recentTexts = new Core2.BoundedList<string>(5);
            factors = new int[3]
            {
                2,
                5,
                10
            };
        }

        public override void SetValue(int roundChoice)
        {
            NumberWords.QuizContent content = new NumberWords.QuizContent();
            int factor = RandomUtil.RandomItem(factors);
            int multiplier = RandomUtil.GetRandom().Next(1, 13);
            int product = factor * multiplier;
            Fill(content, factor, multiplier, product);
            SetModel(content);
        }

        private void Fill(NumberWords.QuizContent content, int factor, int multiplier, int product)
        {
            if (RandomUtil.NextBool())
            {
                ((Core.ContentItem)content).Content(FormatProduct(factor, multiplier));
                foreach (int option in ProductOptions(factor, multiplier))
                {
                    content.Content().Add(new Core.Answer(option.ToString(), option == product));
                }
            }
            else
            {
                ((Core.ContentItem)content).Content(FormatTable(product, factor));
                foreach (int option in QuotientOptions(product, factor))
                {
                    content.Content().Add(new Core.Answer(option.ToString(), option == multiplier));
                }
            }
        }

        /// <summary>
        /// Slot 0 is the product, slot 1 is product plus factor unless the product equals the
        /// largest factor times 12, and slot 2 is product minus factor. Slots still 0 are filled
        /// with product plus an offset from -5 to 4 that does not repeat an earlier slot. Example:
        /// 5 × 3 gives 15, 20, 10 and two more from 10 to 19, then shuffles them.
        /// </summary>
        private int[] ProductOptions(int factor, int multiplier)
        {
            int product = factor * multiplier;
            int[] options = new int[5];
            options[0] = product;
            if (product != Enumerable.Max(factors) * 12)
            {
                options[1] = product + factor;
            }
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
        /// Uses the same scheme around the quotient, with neighbours of plus and minus 1 and 12 as
        /// the top. Example: quotient 1 starts as 1, 2, 0, 0, 0, and slots 2 to 4 can only become
        /// 3, 4 and 5.
        /// </summary>
        private int[] QuotientOptions(int product, int factor)
        {
            int quotient = product / factor;
            int[] options = new int[5];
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
                    // The candidate must appear only at slot i, checked from both ends of the
                    // whole array; later slots are still 0 and cannot match a positive value.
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
