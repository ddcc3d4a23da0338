/*
 * Builds multiplication and division statements whose shown result may or may not be right, from a
 * factor in factors (2, 5 and 10 by default) and a multiplier from 1 to 12. The constructor picks
 * two patterns and registers two items, the first answered by correctAction and the second by
 * wrongAction. Each SetValue runs Fill inside RandomUtil.GenerateUnique along with recentTexts,
 * then passes the filled content to SetModel. Fill flips a coin between a product and a quotient
 * statement. modeSelector then decides whether the result shown is the true one or one taken from
 * the option builders, and the statement is tagged with the pattern that matches its truth.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Strings;
using Core2;

namespace App.Quizzes
{
    internal class ChoiceSetQuiz : Game.CoreNestedSelector
    {
        /// <summary>
        /// Pattern of the item whose text comes from Prompt; a statement carries it when the result
        /// it shows is true.
        /// </summary>
        private readonly Core2.Pattern correctAction;

        private readonly Core2.Pattern wrongAction;

        /// <summary>
        /// Factors to draw from; ProductOptions also uses the largest of them times 12 as the top
        /// product that gets no upper neighbour.
        /// </summary>
        protected int[] factors;

        /// <summary>
        /// Two-way selector: a pick of 0 shows the true result, and any other pick shows a value
        /// taken from the option builders.
        /// </summary>
        private Core2.WeightedSelector modeSelector;

        private Core2.BoundedList<string> recentTexts;

        public ChoiceSetQuiz()
        {
            category = Strings.StringTable.Text2468();
            leafName = Strings.StringTable.Text2469();
            factors = new int[3]
            {
                2,
                5,
                10
            };
            // Index 0 becomes the pattern for true statements and index 1 the pattern for false
            // ones, and Items registers them in that order.
            Core2.Pattern[] patterns = ActionPicker.PickPatterns(2);
            correctAction = patterns[0];
            wrongAction = patterns[1];
            range = new Core2.AdaptiveLevel(maximum, minimum);
            modeSelector = new Core2.WeightedSelector(2);
            SetItems(new List<Core2.ActionItem>());
            Items().Add(new Core2.ActionItem(Prompt(), correctAction));
            Items().Add(new Core2.ActionItem(Hint(), wrongAction));
            recentTexts = new Core2.BoundedList<string>(5);
        }

        public override void SetValue(int roundChoice)
        {
            NumberWords.ActionContent content = new NumberWords.ActionContent();
            // The delegate rewrites the same content object on every run and returns its text to
            // GenerateUnique along with recentTexts, so content ends up holding the last statement
            // generated; 20 is passed as the limit.
            RandomUtil.GenerateUnique(recentTexts, delegate
            {
                int factor = RandomUtil.RandomItem(factors);
                int multiplier = RandomUtil.GetRandom().Next(1, 13);
                int product = factor * multiplier;
                Fill(content, factor, multiplier, product);
                return ((Core.ContentItem)content).Content();
            }, 20);
            SetModel(content);
        }

        private void Fill(NumberWords.ActionContent content, int factor, int multiplier, int product)
        {
            if (RandomUtil.NextBool())
            {
                // Option arrays are shuffled, so index 0 is a random one of the five candidates
                // and may be the true product itself.
                int shownProduct = ProductOptions(factor, multiplier)[0];
                if (modeSelector.Pick() == 0)
                {
                    ((Core.ContentItem)content).Content(FormatProduct(factor, multiplier, product));
                    content.Action(correctAction);
                }
                else
                {
                    ((Core.ContentItem)content).Content(FormatProduct(factor, multiplier, shownProduct));
                    // Example: factor 5 and multiplier 3 with shownProduct 20 is tagged
                    // wrongAction, while shownProduct 15 is tagged correctAction.
                    content.Action(shownProduct == product ? correctAction : wrongAction);
                }
                return;
            }
            int shownQuotient = QuotientOptions(product, factor)[0];
            if (modeSelector.Pick() == 0)
            {
                ((Core.ContentItem)content).Content(FormatQuotient(product, factor, multiplier));
                content.Action(correctAction);
            }
            else
            {
                ((Core.ContentItem)content).Content(FormatQuotient(product, factor, shownQuotient));
                content.Action(shownQuotient == multiplier ? correctAction : wrongAction);
            }
        }

        /// <summary>
        /// Slot 0 is the product, slot 1 is product plus factor unless the product equals the
        /// largest factor times 12, and slot 2 is product minus factor. Slots still 0 are refilled
        /// with product plus an offset, and the array is shuffled. Example: factor 5 and multiplier
        /// 3 give 15, 20 and 10, then two more values from 10 to 19 that are not already used.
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
                // 0 marks an unfilled slot, which also catches product minus factor when the
                // multiplier is 1, since that difference is 0.
                if (options[i] != 0)
                {
                    continue;
                }
                do
                {
                    // Random.Next excludes its upper bound, so the offset runs from -5 to 4; the
                    // draw repeats while the value matches an earlier slot or is not positive.
                    options[i] = product + RandomUtil.GetRandom().Next(-5, 5);
                } while (Array.IndexOf(options, options[i], 0, i) != -1 || options[i] <= 0);
            }
            RandomUtil.Shuffle(options);
            return options;
        }

        /// <summary>
        /// Uses the same scheme around the quotient, with neighbours of plus and minus 1 and 12 as
        /// the top value. Example: quotient 1 starts as 1, 2, 0, 0, 0, and slots 2 to 4 can only
        /// become 3, 4 and 5.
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
                    options[i] = quotient + RandomUtil.GetRandom().Next(-5, 5);
                } while (Array.IndexOf(options, options[i], 0, i) != -1 || options[i] <= 0);
            }
            RandomUtil.Shuffle(options);
            return options;
        }

        [MethodMarker]
        protected virtual string FormatProduct(int factor, int multiplier, int product)
        {
            return string.Format(StringTable.Text1200(), factor, multiplier, product);
        }

        [MethodMarker]
        protected virtual string FormatQuotient(int product, int factor, int quotient)
        {
            return string.Format(StringTable.Text1215(), product, factor, quotient);
        }

        [MethodMarker]
        protected virtual string Prompt()
        {
            return StringTable.Text680();
        }

        [MethodMarker]
        protected virtual string Hint()
        {
            return StringTable.Text681();
        }
    }
}
