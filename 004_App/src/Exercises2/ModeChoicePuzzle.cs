/*
 * Builds questions whose answer is one of three choices, each tied to a fixed number: mode 0 to
 * 30, mode 1 to 100, mode 2 to 60. CreateQuestion picks a mode with the weighted selector, draws a
 * multiple of 10, and adds or subtracts the mode's number. Only the start value, the result, the
 * operator and a blank symbol go into the text. The mode index is stored as the settings'
 * Duration, matching the choice values 0 to 2. SetValue then scales the model by ComputeBonus and
 * sets the maximum from StepCount for the level.
 */
using Core;
using Core2;
using App.Strings;
using NumberWords;
using Game;
using Choice = Core2.Choice;
namespace Exercises2
{
    internal class ModeChoicePuzzle : ExerciseBase, ICounter
    {
        /// <summary>
        /// Picks among the three modes; its size of 3 matches the three choices added in the
        /// constructor.
        /// </summary>
        private readonly WeightedSelector modeSelector;

        public ModeChoicePuzzle()
        {
            Category = StringTable.ArithmeticCategory();
            Title2 = StringTable.ModeChoiceName();
            Pacer = new AdaptiveLevel(Stage, Tier);
            ((ChoiceGroup) this).Choices().Add(new Choice(StringTable.ModeChoiceFirst(), 0));
            ((ChoiceGroup) this).Choices().Add(new Choice(StringTable.ModeChoiceSecond(), 1));
            ((ChoiceGroup) this).Choices().Add(new Choice(StringTable.ModeChoiceThird(), 2));
            modeSelector = new WeightedSelector(3);
            // Starting maximum only; SetValue replaces it from StepCount on every question.
            SetMaximum(4f);
        }

        /// <summary>
        /// All three levels end in the same generator, so the level only changes the scale and
        /// maximum. Scale acts on the model just set, so it has to come after SetModel.
        /// </summary>
        public override void SetValue(int p)
        {
            switch (p)
            {
                case 0:
                    SetModel(CreateEasy());
                    break;
                case 1:
                    SetModel(CreateMedium());
                    break;
                default:
                    SetModel(CreateHard());
                    break;
            }
            ((Stopwatch<TweenSettings>) this).Model().Scale(ComputeBonus(p));
            SetMaximum(ExerciseBase.StepCount(p));
        }

        /// <summary>
        /// Redraws while the new settings compare equal to the current model, so back-to-back
        /// questions differ; the medium and hard versions work the same way.
        /// </summary>
        private TweenSettings CreateEasy()
        {
            TweenSettings settings;
            do
            {
                settings = CreateQuestion();
            } while (settings == ((Stopwatch<TweenSettings>) this).Model());
            return settings;
        }

        private TweenSettings CreateMedium()
        {
            TweenSettings settings;
            do
            {
                settings = CreateQuestion();
            } while (settings == ((Stopwatch<TweenSettings>) this).Model());
            return settings;
        }

        private TweenSettings CreateHard()
        {
            TweenSettings settings;
            do
            {
                settings = CreateQuestion();
            } while (settings == ((Stopwatch<TweenSettings>) this).Model());
            return settings;
        }

        private TweenSettings CreateQuestion()
        {
            var flag = RandomUtil.NextBool();
            var mode = modeSelector.Pick();
            var num = 0;
            // Start value: a two-digit number times 10.
            var num2 = (int) RandomUtil.RandomNumberOfLength(2)*10;
            if (mode == 0)
            {
                num = 30;
            }
            else if (mode == 1)
            {
                num = 100;
            }
            else if (mode == 2)
            {
                num = 60;
            }
            int num3;
            if (flag)
            {
                // For addition the start is redrawn until HasCarry is false for it and the mode's
                // number, e.g. mode 2 with 450 gives 450 + 60 = 510.
                while (RandomUtil.HasCarry(num2, num))
                {
                    num2 = (int) RandomUtil.RandomNumberOfLength(2)*10;
                }
                do
                {
                    num3 = num2 + num;
                } while (num3 <= 0 || num3 > 1000);
            }
            else
            {
                // For subtraction the start is redrawn while it equals the mode's number or
                // HasLowerDigit is true, e.g. 450 - 60 = 390.
                while (num2 == num || RandomUtil.HasLowerDigit(num2, num))
                {
                    num2 = (int) RandomUtil.RandomNumberOfLength(2)*10;
                }
                do
                {
                    num3 = num2 - num;
                } while (num3 <= 0 || num3 > 1000);
            }
            var settings = new TweenSettings();
            if (flag)
            {
                settings.Content(FormatAddition(num2, num3));
            }
            else
            {
                settings.Content(FormatSubtraction(num2, num3));
            }
            // Duration carries the mode index, the same value the matching choice was registered
            // with.
            settings.Duration(mode);
            settings.Delay(Pool.Pick());
            settings.Ease(Deck.Next());
            return settings;
        }

        /// <summary>
        /// The mode's number is not a format argument; the blank symbol is passed in its place,
        /// next to the start, the result and the operator.
        /// </summary>
        protected string FormatAddition(int p, int q)
        {
            return string.Format(StringTable.ModeChoiceFormat(), p, q, ExpressionFormatter.GetInstance().plusSymbol, ExpressionFormatter.GetInstance().blankSymbol);
        }

        protected string FormatSubtraction(int p, int q)
        {
            return string.Format(StringTable.ModeChoiceFormat(), p, q, ExpressionFormatter.GetInstance().minusSymbol, ExpressionFormatter.GetInstance().blankSymbol);
        }
    }
}
