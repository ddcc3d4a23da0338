/*
 * Asks for a fraction of a number, where the answer is one of four or five distinct integer
 * choices from 2 to 10. The constructor draws the choices once. Start picks the fraction list for
 * the current level, and CreateQuestion builds a prompt whose answer is one of the choices,
 * redrawing while the text is still in the history. SetRotation counts attempts and correct
 * answers and moves the level.
 */
using System;
using System.Linq;
using App.Strings;
using Core2;

namespace Quiz
{
    /// <summary>
    /// 分數的比例題目。
    /// </summary>
    internal class RatioQuiz : Core.ChoiceQuizBase
    {
        #region 欄位

        private Core2.AdaptiveLevel level;
        private Core2.BoundedList<string> history;
        private int[] numbers;
        private Core2.WeightedSelector selector;
        private Core2.Fraction[] easyFractions;
        private Core2.Fraction[] mediumFractions;
        private Core2.Fraction[] hardFractions;

        #endregion

        #region 建構函式

        public RatioQuiz()
        {
            this.level = new Core2.AdaptiveLevel(2, 1);
            // Created with a size of 6; CreateQuestion checks it before accepting a prompt and
            // adds each accepted one.
            this.history = new Core2.BoundedList<string>(6);

            ((NumberWords.Stopwatch<NumberWords.ChoiceAnswer>)this).SetTargetCount(20);

            int numc = RandomUtil.GetRandom().Next(4, 6);
            this.numbers = new int[numc];

            // Draws distinct values from 2 to 10; on a repeat, --i makes the loop redraw the same
            // slot.
            for (int i = 0; i < numc; i++)
            {
                numbers[i] = RandomUtil.GetRandom().Next(2, 11);

                if (Array.IndexOf(numbers, numbers[i], 0, i) != -1)
                {
                    --i;
                    continue;
                }
            }

            base.SetCorrectIndex(5);

            foreach (int n in numbers)
            {
                this.Choices().Add(new Core.Choice(n.ToString()));
            }

            // Sized to the choices, so Pick gives a choice index.
            this.selector = new Core2.WeightedSelector(numc);
            this.easyFractions = new Core2.Fraction[] { new Core2.Fraction(1, 2), new Core2.Fraction(1, 4) };
            this.mediumFractions = new Core2.Fraction[] { new Core2.Fraction(1, 3), new Core2.Fraction(1, 5) };
            this.hardFractions = new Core2.Fraction[] { new Core2.Fraction(1, 6), new Core2.Fraction(1, 7), new Core2.Fraction(1, 8), new Core2.Fraction(1, 9) };
        }

        #endregion

        #region 方法

        public override void Start()
        {
            // Level 0 uses halves and quarters, 1 thirds and fifths, and anything else sixths to
            // ninths.
            if (this.level.GetLevel() == 0)
            {
                SetModel(CreateQuestion(easyFractions));
            }
            else if (this.level.GetLevel() == 1)
            {
                SetModel(CreateQuestion(mediumFractions));
            }
            else
            {
                SetModel(CreateQuestion(hardFractions));
            }
        }

        private NumberWords.ChoiceAnswer CreateQuestion(Core2.Fraction[] fracs)
        {
            NumberWords.ChoiceAnswer gd = new NumberWords.ChoiceAnswer();
            // The answer index and the fraction are both drawn again on each retry, so a value
            // whose texts are all recent gives way to another.
            do
            {
                gd.Index(selector.Pick());
                int value = numbers[gd.Index()];
                Core2.Fraction frac = RandomUtil.RandomElement<Core2.Fraction>(fracs);
                // other is the whole number shown in the prompt. Every listed numerator is 1, so
                // it is the denominator times the value: value 7 and 1/4 give 28, the prompt asks
                // for 1/4 of 28, and the answer is choice 7.
                int other = (frac.Denominator * value) / frac.Numerator;

                gd.Content(string.Format(StringTable.FractionOfFormat(), frac.Numerator, frac.Denominator, other));
            }
            while (this.history.Contains(((Core.ContentItem)gd).Content()));

            this.history.Add(((Core.ContentItem)gd).Content());

            return gd;
        }

        public override void SetRotation(bool correct)
        {
            // 增加總回合數。
            int r = Attempts();
            this.SetAttempts(r + 1);

            if (correct)
            {
                r = this.Progress();
                ((Game.CountedActivity<NumberWords.ChoiceAnswer>)this).SetProgress(r + 1);

                this.level.RecordWin();
            }
            else
            {
                this.level.RecordLoss();
            }
        }
        #endregion
    }
}
