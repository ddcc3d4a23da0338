/*
 * Builds expression questions answered by one of two choices. SetValue picks operand and result
 * bounds by level. CreateQuestion draws operand pairs until Operation.CreateRules yields a
 * candidate inside those bounds and of the kind chosen by kindSelector. That kind becomes the
 * Duration value 0 or 2, the same values carried by the two choices the constructor adds.
 */
using System;
using System.Linq;
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;

namespace App.Quizzes
{
    internal class OperationQuizPanel : ExerciseBase
    {
        public OperationQuizPanel() : base()
        {
            this.Category = StringTable.xX();
            this.Title2 = StringTable.xx();
            this.kindSelector = new WeightedSelector(2);
            ((ChoiceGroup)this).Choices().Add(new Core2.Choice(StringTable.Text329(), 0));
            ((ChoiceGroup)this).Choices().Add(new Core2.Choice(StringTable.Text048(), 2));
        }

        public override void SetValue(int p)
        {
            // Level 0 keeps operands in 1..9 and results at most 10, and level 1 widens these to
            // 1..19 and 20. Higher levels also flip the isAddition filter and require operands at
            // least 5 apart.
            if (p == 0)
            {
                this.SetModel(this.CreateQuestion(1, 9, 10, false, 0));
            }
            else if (p == 1)
            {
                this.SetModel(this.CreateQuestion(1, 19, 20, false, 0));
            }
            else
            {
                this.SetModel(this.CreateQuestion(1, 19, 20, true, 5));
            }
            ((Stopwatch<TweenSettings>)this).Model().Delay(this.Pool.Pick());
            ((Stopwatch<TweenSettings>)this).Model().Ease(this.Deck.Next());
            ((Stopwatch<TweenSettings>)this).Model().Scale(this.ComputeWeight(p));
            this.SetMaximum(ExerciseBase.StepCount(p));
        }

        private TweenSettings CreateQuestion(int minOperand, int maxOperand, int maxSum, bool isAddition, int minDifference = 0)
        {
            // Selector index 0 means Shown; any other index means Hidden.
            Visibility2 kind = (this.kindSelector.Pick() == 0) ? Visibility2.Shown : Visibility2.Hidden;
            int num;
            int num2;
            Operation[] array;
            while (true)
            {
                num = RandomUtil.GetRandom().Next(minOperand, maxOperand + 1);
                num2 = RandomUtil.GetRandom().Next(minOperand, maxOperand + 1);
                if (num + num2 > maxSum && Math.Abs(num - num2) > maxSum)
                {
                    continue;
                }
                // Keeps distinct candidates whose IsSatisfied equals isAddition and whose result
                // and both sides lie inside the bounds. The chosen Kind is also required, along
                // with a size difference of at least minDifference. An empty result sends the loop
                // back to draw new operands.
                array = Operation.CreateRules(num, num2).Distinct<Operation>()
                    .Where(n => isAddition == n.IsSatisfied && n.Result >= minOperand && n.Result <= maxSum && n.Left >= minOperand && n.Left <= maxOperand && n.Right >= minOperand && n.Right <= maxOperand && n.Kind == kind && Math.Abs(Math.Abs(n.Left) - Math.Abs(n.Right)) >= minDifference)
                    .ToArray();
                if (array.Length != 0)
                {
                    break;
                }
            }
            Operation operation = array[RandomUtil.GetRandom().Next(0, array.Length)];
            // A Shown operation with the larger number on the right is rebuilt with its sides
            // swapped, so 3 and 8 become 8 and 3.
            if (operation.Kind == Visibility2.Shown && operation.Right > operation.Left)
            {
                operation = new Operation(operation.Right, operation.Kind, operation.Left);
            }
            var settings = new TweenSettings();
            settings.Content(ExpressionFormatter.GetInstance().FormatSumCompare(operation.Left, operation.Right, operation.Result));
            // 0 and 2 match the values of the two choices added in the constructor.
            settings.Duration((operation.Kind == Visibility2.Shown) ? 0 : 2);
            return settings;
        }

        private WeightedSelector kindSelector;
    }
}
