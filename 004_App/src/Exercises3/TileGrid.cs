/*
 * Multiple-choice exercise on two-digit numbers. Each choice stands for one digit in a fixed
 * place, units for Primary and tens for Secondary; the last choice stands for numbers whose digit
 * there matches none of them. The constructor builds the choices and the parallel digits array.
 * Start picks a choice with WeightedSelector, generates a fitting number that was not shown
 * recently, and stores it with the choice index as the model.
 */
namespace Exercises3
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using App.Strings;
    using Core;
    using Core2;
    using Game;
    using NumberWords;
    using Choice = Core.Choice;

    internal class TileGrid: ChoiceQuizBase
    {
        /// <summary>
        /// The most recent numbers, oldest first, capped at ten in Start.
        /// </summary>
        private List<int> recentNumbers;
        private TileKind kind;
        /// <summary>
        /// digits[i] is the digit behind the i-th choice this constructor adds; the final -1 marks
        /// the extra choice.
        /// </summary>
        private int[] digits;
        private WeightedSelector selector;
        private const int Base = 10;

        /// <summary>
        /// Next's upper bound is exclusive, so either TileKind member can be picked.
        /// </summary>
        public TileGrid()
            :this((TileKind)RandomUtil.GetRandom().Next(0, Enum.GetValues(typeof (TileKind)).Length))
        {
        }

        internal TileGrid(TileKind kind)
        {
            this.kind = kind;
            ((Stopwatch<ChoiceAnswer>)this).SetTargetCount(20);
            this.recentNumbers = new List<int>(((Stopwatch<ChoiceAnswer>)this).Count());
            // This gives 4 or 5 choices in all: count - 1 distinct digits from 1 to 9, redrawn
            // when one repeats, plus the extra choice.
            int count = RandomUtil.GetRandom().Next(4, 6);
            this.digits = new int[count];
            this.SetCorrectIndex(RandomUtil.GetRandom().Next(5, 7));
            string suffix = kind == TileKind.Primary ? StringTable.of() : StringTable.oF();
            List<int> used = new List<int>(count);
            int index = 0;
            while (index < count - 1)
            {
                int digit = RandomUtil.GetRandom().Next(1, Base);
                if (used.Contains(digit))
                {
                    continue;
                }

                used.Add(digit);
                this.Choices().Add(new Choice(digit + suffix));
                this.digits[index] = digit;
                index++;
            }

            this.digits[this.digits.Length - 1] = -1;
            this.Choices().Add(new Choice(StringTable.mJ()));
            this.selector = new WeightedSelector(this.Choices().Count);
        }

        public override void Start()
        {
            int choice = this.selector.Pick();
            int digit = this.digits[choice];
            int number;
            if (digit != -1)
            {
                // Primary fixes the chosen digit as units and draws tens from 1 to 9, so digit 7
                // with tens 4 gives 47. Secondary fixes it as tens and draws units from 0 to 9, so
                // digit 3 with units 5 gives 35.
                int units = this.kind == TileKind.Primary ? digit : 0;
                int tens = this.kind == TileKind.Secondary ? digit : 0;
                do
                {
                    if (this.kind == TileKind.Primary)
                    {
                        tens = RandomUtil.GetRandom().Next(1, Base);
                    } else
                    {
                        units = RandomUtil.GetRandom().Next(0, Base);
                    }

                    number = units + tens * Base;
                } while (this.recentNumbers.Contains(number));
            } else
            {
                do
                {
                    // For the extra choice, numbers from 10 to 99 are drawn until the digit at the
                    // kind's place is not a choice digit and the number is not recent.
                    number = RandomUtil.GetRandom().Next(Base, 100);
                    int placeDigit = this.kind == TileKind.Primary ? RandomUtil.DigitAt(number, 1) : RandomUtil.DigitAt(number, 2);
                    if (Array.IndexOf(this.digits, placeDigit) == -1 && this.recentNumbers.Contains(number) == false)
                    {
                        break;
                    }
                } while (true);
            }

            if (this.recentNumbers.Count >= Base)
            {
                this.recentNumbers.RemoveAt(0);
            }

            this.recentNumbers.Add(number);
            this.SetModel(new ChoiceAnswer(number.ToString(), choice));
        }

        public override void SetRotation(bool advance)
        {
            int step = this.Attempts();
            this.SetAttempts(step + 1);
            if (advance)
            {
                step = this.Progress();
                ((CountedActivity<ChoiceAnswer>)this).SetProgress(step + 1);
            }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            for (int index = 0; index < this.Choices().Count; index++)
            {
                if (index != 0)
                {
                    sb.Append(StringTable.Gk());
                }

                sb.Append(this.Choices()[index].Text());
            }

            return string.Format(StringTable.oG(), ((ContentItem)this.Model()).Content(), this.Model().Index(), sb);
        }

        internal enum TileKind: int
        {
            Primary = 0,
            Secondary = 1
        }
    }
}
