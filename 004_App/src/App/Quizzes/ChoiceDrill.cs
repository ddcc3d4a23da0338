/*
 * Builds questions that each target one of three tens values drawn at construction. The
 * constructor shuffles 10 to 50, keeps the first three in numberArray, and adds one choice per
 * value, labeled with the value and tagged with its index. SetValue runs produce through
 * RetryWhile against the recorded texts and records the new text. It then sets scale, delay, ease
 * and maximum on the model. produce stores the picked index as Duration and builds an expression
 * from a number and that number plus or minus the chosen tens value.
 */
using Core;
using Game;
using System;
using System.Collections.Generic;
using Core2;
using NumberWords;
using App.Strings;
namespace App.Quizzes
{
    internal class ChoiceDrill : ExerciseBase
    {
        private WeightedSelector typeSelector;

        /// <summary>
        /// Unlike the bounded lists in the other drills, this is a plain List. The 5 only sets its
        /// starting capacity, so every accepted question text stays in it.
        /// </summary>
        private List<string> queueList;

        private int[] numberArray;
        public ChoiceDrill()
        {
            Category = StringTable.xP();
            Title2 = StringTable.xp();
            Pacer = new AdaptiveLevel(Stage, Tier);
            queueList = new List<string>(5);
            int[] tens = new int[] { 10, 20, 30, 40, 50 };
            RandomUtil.Shuffle<int>(tens);
            numberArray = new int[3];
            Array.Copy(tens, this.numberArray, this.numberArray.Length);
            for (int i = 0; i < this.numberArray.Length; i++)
            {

                ((ChoiceGroup)this).Choices().Add(new Core2.Choice(this.numberArray[i].ToString(), i));
            }
            typeSelector = new WeightedSelector(((ChoiceGroup)this).Choices().Count);
        }

        public override void SetValue(int currentIndex)
        {
            ((Stopwatch<TweenSettings>)this).SetModel(RandomUtil.RetryWhile<TweenSettings>(this.produce, validate, 20));
            queueList.Add(((ContentItem)((Stopwatch<TweenSettings>)this).Model()).Content());
            ((Stopwatch<TweenSettings>)this).Model().Scale(ComputeWeight(currentIndex));
            ((Stopwatch<TweenSettings>)this).Model().Delay(Pool.Pick());
            ((Stopwatch<TweenSettings>)this).Model().Ease(Deck.Next());
            this.SetMaximum(ExerciseBase.Model(currentIndex));
        }


        private TweenSettings produce()
        {
            var result = new TweenSettings();

            result.Duration(typeSelector.Pick());
            // numComparable is the tens value behind the picked choice; for example, index 1 of
            // {30, 10, 50} gives 10.
            int numComparable = numberArray[result.Duration()];

            var tempData = new
            {
                num = 0,
                num2 = 0
            };

            if (RandomUtil.NextBool())
            {
                // num2 is num plus the tens value, kept from 11 to 100 with HasCarry false; for
                // example, 42 and 30 give 72. The pair is then shown with either the
                // FormatAddition or the FormatSubtraction template.
                do
                {
                    tempData = new
                    {
                        num = RandomUtil.GetRandom().Next(1, 101),
                        num2 = default(int)
                    };
                    tempData = new { num = tempData.num, num2 = tempData.num + numComparable };
                } while (tempData.num2 <= 10 || tempData.num2 > 100 || RandomUtil.HasCarry(tempData.num, numComparable));


                if (RandomUtil.NextBool())
                { result.Content(FormatAddition(tempData.num, tempData.num2)); }
                else
                { result.Content(FormatSubtraction(tempData.num, tempData.num2)); }
            }
            else
            {
                // num2 is num minus the tens value and must be more than 10; for example, 75 minus
                // 30 gives 45.
                do
                {
                    tempData = new
                    {
                        num = RandomUtil.GetRandom().Next(1, 101),
                        num2 = default(int)
                    };
                    tempData = new { num = tempData.num, num2 = tempData.num - numComparable };
                } while (tempData.num2 <= 10 || RandomUtil.HasLowerDigit(tempData.num, numComparable));
                result.Content(FormatAlternate(tempData.num, tempData.num2));
            }


            return result;
        }

        protected String FormatAddition(int first, int second)
        {
            return string.Format(StringTable.xQ(), first, second, ExpressionFormatter.GetInstance().blankSymbol, ExpressionFormatter.GetInstance().plusSymbol);
        }

        protected String FormatSubtraction(int first, int second)
        {
            return string.Format(StringTable.UX(), first, second, ExpressionFormatter.GetInstance().plusSymbol, ExpressionFormatter.GetInstance().blankSymbol);
        }

        /// <summary>
        /// FormatSubtraction and FormatAlternate share template UX and differ only in the symbol
        /// passed, plus versus minus.
        /// </summary>
        protected String FormatAlternate(int first, int second)
        {
            return string.Format(StringTable.UX(), first, second, ExpressionFormatter.GetInstance().minusSymbol, ExpressionFormatter.GetInstance().blankSymbol);
        }

        private bool validate(TweenSettings item)
        {
            return queueList.Contains(((ContentItem)item).Content());
        }

    }
}
