/*
 * Shows a multiplication or division statement and asks whether it is true, using two action
 * patterns picked at construction. Start passes the level to SetValue, which picks a generator,
 * gets a non-repeating question from RetryWhile and records its text. Each generator draws a
 * factor and multiplier and calls Fill, which flips a coin between product and quotient
 * statements. selector then decides whether Fill shows the correct value or the first slot of a
 * shuffled candidate array. The content's Action becomes trueAction or falseAction to match.
 * RecordAnswers reports the outcome to difficulty and counts attempts and full and half-correct
 * answers.
 */
using Core;
using Core2;
using Game;
using NumberWords;
using System;
using System.Collections.Generic;

namespace Exercises3
{
    internal class TimesTableHintPuzzle : ActionPicker, ICounter
    {
        private static readonly int[] EasyFactors = new int[]
        {
            1,
            5,
            10
        };
        private AdaptiveLevel difficulty;
        private static readonly int[] MediumFactors = new int[]
        {
            1,
            2,
            3,
            4,
            5
        };
        private BoundedList<string> recentQuestions;
        /// <summary>
        /// The pattern a true statement expects; its item is labelled with FormatPrompt.
        /// </summary>
        private readonly Pattern trueAction;
        /// <summary>
        /// The pattern a false statement expects; its item is labelled with FormatHintText.
        /// </summary>
        private readonly Pattern falseAction;
        /// <summary>
        /// A two-way choice used in Fill: a pick of 0 forces a correct statement, and anything else
        /// shows a candidate value.
        /// </summary>
        private WeightedSelector selector;
        public TimesTableHintPuzzle()
        {
            // actions[0] and actions[1] become the true and false patterns. They must be assigned
            // before the items below are built from them.
            Pattern[] actions = ActionPicker.PickPatterns(2);
            this.trueAction = actions[0];
            this.falseAction = actions[1];
            this.difficulty = new AdaptiveLevel(this.HighestLevel(), this.InitialLevel());
            this.selector = new WeightedSelector(2);
            int? defaultSize = RandomUtil.DefaultSize;
            ((Stopwatch<ActionContent>)this).SetTargetCount(defaultSize ?? 20);
            // Item 0 pairs the true-answer text with trueAction, and item 1 pairs the false-answer
            // text with falseAction.
            base.SetItems(new List<ActionItem>());
            base.Items().Add(new ActionItem(this.FormatPrompt(), this.trueAction));
            base.Items().Add(new ActionItem(this.FormatHintText(), this.falseAction));
            this.recentQuestions = new BoundedList<string>(5);
        }
        public int HighestLevel()
        {
            return 2;
        }
        public int InitialLevel()
        {
            return 1;
        }
        public override void Start()
        {
            this.SetValue(this.difficulty.GetLevel());
        }
        public void SetValue(int mode)
        {
            Func<ActionContent> create;
            if (mode == 0)
            {
                create = new Func<ActionContent>(this.CreateEasyQuestion);
            }
            else
            {
                if (mode == 1)
                {
                    create = new Func<ActionContent>(this.CreateMediumQuestion);
                }
                else
                {
                    create = new Func<ActionContent>(this.CreateHardQuestion);
                }
            }
            ((Stopwatch<ActionContent>)this).SetModel(RandomUtil.RetryWhile<ActionContent>(create, new Func<ActionContent, bool>(this.IsRecent), 20));
            this.recentQuestions.Add(((ContentItem)((Stopwatch<ActionContent>)this).Model()).Content());
        }
        public override void RecordAnswers(bool correct, bool halfCorrect)
        {
            int count = this.Attempts();
            ((Stopwatch<ActionContent>)this).SetAttempts(count + 1);
            // A full answer goes to the primary count and a half-correct one to the secondary
            // count; both paths report a win to difficulty.
            if (correct)
            {
                this.difficulty.RecordWin();
                count = ((TimedActivity<ActionContent>)this).PrimaryCount();
                ((TimedActivity<ActionContent>)this).SetPrimaryCount(count + 1);
                return;
            }
            if (halfCorrect)
            {
                this.difficulty.RecordWin();
                count = base.SecondaryCount();
                this.SetSecondaryCount(count + 1);
                return;
            }
            this.difficulty.RecordLoss();
        }
        private ActionContent CreateEasyQuestion()
        {
            ActionContent content = new ActionContent();
            // Easy factors include 10, so products reach 100. Medium factors top out at 5 and
            // their products at 50, and the hard level allows any factor from 1 to 10.
            int factor = RandomUtil.RandomItem<int>(TimesTableHintPuzzle.EasyFactors);
            int multiplier = RandomUtil.GetRandom().Next(1, 11);
            int product = factor * multiplier;
            this.Fill(content, factor, multiplier, product);
            return content;
        }
        private ActionContent CreateMediumQuestion()
        {
            ActionContent content = new ActionContent();
            int factor = RandomUtil.RandomItem<int>(TimesTableHintPuzzle.MediumFactors);
            int multiplier = RandomUtil.GetRandom().Next(1, 11);
            int product = factor * multiplier;
            this.Fill(content, factor, multiplier, product);
            return content;
        }
        private ActionContent CreateHardQuestion()
        {
            ActionContent content = new ActionContent();
            int factor = RandomUtil.GetRandom().Next(1, 11);
            int multiplier = RandomUtil.GetRandom().Next(1, 11);
            int product = factor * multiplier;
            this.Fill(content, factor, multiplier, product);
            return content;
        }
        private void Fill(ActionContent content, int factor, int multiplier, int product)
        {
            if (RandomUtil.NextBool())
            {
                // ProductOptions shuffles its five candidates, so slot 0 can be any of them,
                // including the correct product. With 4 × 3 the candidates are 12, 16, 8 and two
                // draws from 7 to 16: a shown 16 yields falseAction, while a shown 12 yields
                // trueAction. The array is built even when the selector then picks the correct
                // branch.
                int shownProduct = TimesTableHintPuzzle.ProductOptions(factor, multiplier)[0];
                // A pick of 0 shows the real product and expects the true action.
                if (this.selector.Pick() == 0)
                {
                    ((ContentItem)content).Content(this.FormatProductText(factor, multiplier, product));
                    content.Action(this.trueAction);
                    return;
                }
                ((ContentItem)content).Content(this.FormatProductText(factor, multiplier, shownProduct));
                content.Action((shownProduct == product) ? this.trueAction : this.falseAction);
                return;

            }
            else
            {
                // Division uses the same scheme: the statement is product ÷ factor = value, and
                // the value is compared with multiplier, the exact quotient.
                int shownQuotient = this.QuotientOptions(product, factor)[0];
                if (this.selector.Pick() == 0)
                {
                    ((ContentItem)content).Content(this.FormatQuotientText(product, factor, multiplier));
                    content.Action(this.trueAction);
                    return;
                }
                ((ContentItem)content).Content(this.FormatQuotientText(product, factor, shownQuotient));
                content.Action((shownQuotient == multiplier) ? this.trueAction : this.falseAction);
            }
        }
        [MethodMarker]
        protected virtual string FormatProductText(int factor, int multiplier, int product)
        {
            return string.Format((App.Strings.StringTable.ProductStatementFormat()), factor, multiplier, product);
        }
        [MethodMarker]
        protected virtual string FormatQuotientText(int dividend, int divisor, int quotient)
        {
            return string.Format((App.Strings.StringTable.QuotientStatementFormat()), dividend, divisor, quotient);
        }
        [MethodMarker]
        protected virtual string FormatPrompt()
        {
            return App.Strings.StringTable.TrueAnswerText();
        }
        [MethodMarker]
        protected virtual string FormatHintText()
        {
            return App.Strings.StringTable.FalseAnswerText();
        }
        /// <summary>
        /// Builds five candidates: the product, and product ± factor where the guards allow. Every
        /// slot left at 0 gets a positive draw from product - 5 to product + 4 that is unequal to
        /// earlier slots, and the array is then shuffled.
        /// </summary>
        private static int[] ProductOptions(int factor, int multiplier)
        {
            int product = factor * multiplier;
            int[] options = new int[5];
            options[0] = product;
            if (product != 100)
            {
                options[1] = product + factor;
            }
            if (product != 1)
            {
                options[2] = product - factor;
            }
            for (int i = 1; i < options.Length; i++)
            {
                if (options[i] == 0)
                {
                    do
                    {
                        options[i] = product + RandomUtil.GetRandom().Next(-5, 5);
                    }
                    while (Array.IndexOf<int>(options, options[i], 0, i) != -1 || options[i] <= 0);
                }
            }
            RandomUtil.Shuffle<int>(options);
            return options;
        }
        /// <summary>
        /// Works like ProductOptions but around the quotient, in steps of 1: quotient + 1 unless it
        /// is 10 and quotient - 1 unless it is 1. The other slots are drawn from quotient - 5 to
        /// quotient + 4, positive and unequal to earlier slots.
        /// </summary>
        private int[] QuotientOptions(int dividend, int divisor)
        {
            int quotient = dividend / divisor;
            int[] options = new int[5];
            options[0] = quotient;
            if (quotient != 10)
            {
                options[1] = quotient + 1;
            }
            if (quotient != 1)
            {
                options[2] = quotient - 1;
            }
            for (int i = 1; i < options.Length; i++)
            {
                if (options[i] == 0)
                {
                    do
                    {
                        options[i] = quotient + RandomUtil.GetRandom().Next(-5, 5);
                    }
                    while (Array.IndexOf<int>(options, options[i], 0, i) != -1 || options[i] <= 0);
                }
            }
            RandomUtil.Shuffle<int>(options);
            return options;
        }
        /// <summary>
        /// Matches on statement text only.
        /// </summary>
        private bool IsRecent(ActionContent question)
        {
            return this.recentQuestions.Contains(((ContentItem)question).Content());
        }
    }
}
