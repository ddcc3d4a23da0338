/*
 * Generates two-operand addition and subtraction questions with multiple-choice answers at three
 * difficulty modes. Start reads the current level from difficulty and passes it to SetValue.
 * SetValue picks one of three generators and has RetryWhile call it, with IsRecent as the retry
 * test and 20 as the limit. It then stores the result with SetModel and adds its text to
 * recentQuestions. RecordAnswers bumps the attempt count, then the primary or secondary count, and
 * reports a win or loss to difficulty, whose level chooses the mode on the next Start. Each
 * generator flips a coin between a sum and a difference and redraws operands in do-while loops. It
 * then hands a distractor lambda to FillOptions.
 */
using System;
using System.Linq;

namespace Exercises3
{
    internal class AdditionSubtractionPuzzle : Core2.ResultScreenBase, Core2.ICounter
    {
        /// <summary>
        /// Level source for Start. RecordAnswers feeds it a win for a full or half-correct answer
        /// and a loss otherwise.
        /// </summary>
        private Core2.AdaptiveLevel difficulty;
        /// <summary>
        /// Holds the texts of recent questions and is sized 5 at construction. IsRecent checks
        /// candidates against it, and SetValue adds each stored question.
        /// </summary>
        private Core2.BoundedList<string> recentQuestions;
        /// <summary>
        /// Sets a target count of 10 questions and builds difficulty from the two level methods
        /// below, so changing those methods changes the level bounds it receives.
        /// </summary>
        public AdditionSubtractionPuzzle()
        {
            ((NumberWords.Stopwatch<NumberWords.QuizContent>)this).SetTargetCount(10);
            this.difficulty = new Core2.AdaptiveLevel(this.HighestLevel(), this.InitialLevel());
            this.recentQuestions = new Core2.BoundedList<string>(5);
        }
        /// <summary>
        /// Mode values 0 to 2 match the three branches in SetValue.
        /// </summary>
        public int HighestLevel()
        {
            return 2;
        }
        public int InitialLevel()
        {
            return 0;
        }
        public override void Start()
        {
            this.SetValue(this.difficulty.GetLevel());
        }
        public void SetValue(int mode)
        {
            Func<NumberWords.QuizContent> create;
            // Mode 0 builds a tens question and mode 1 a units question; any other value, negative
            // ones included, builds a two-digit question.
            if (mode == 0)
            {
                create = new Func<NumberWords.QuizContent>(this.CreateTensQuestion);
            }
            else
            {
                if (mode == 1)
                {
                    create = new Func<NumberWords.QuizContent>(this.CreateUnitsQuestion);
                }
                else
                {
                    create = new Func<NumberWords.QuizContent>(this.CreateTwoDigitQuestion);
                }
            }
            // IsRecent compares only the question text, so two questions with the same text but
            // different options count as repeats.
            base.SetModel(Core2.RandomUtil.RetryWhile<NumberWords.QuizContent>
                   (
                    create,
                        new Func<NumberWords.QuizContent, bool>(this.IsRecent),
                        20
                    ));
            // Records the text of the model just stored, so later SetValue calls reject it while
            // it stays in the bounded list.
            this.recentQuestions.Add(((Core.ContentItem)((NumberWords.Stopwatch<NumberWords.QuizContent>)this).Model()).Content());
        }
        public override void RecordAnswers(bool correct, bool halfCorrect)
        {
            // The attempt count grows on every call, before the outcome is checked.
            int count = this.Attempts();
            ((NumberWords.Stopwatch<NumberWords.QuizContent>)this).SetAttempts(count + 1);
            if (correct)
            {
                count = this.PrimaryCount();
                this.SetPrimaryCount(count + 1);
                this.difficulty.RecordWin();
                return;
            }
            // A half-correct answer goes to the secondary count but still counts as a win for the
            // difficulty level.
            if (halfCorrect)
            {
                count = base.SecondaryCount();
                this.SetSecondaryCount(count + 1);
                this.difficulty.RecordWin();
                return;
            }
            this.difficulty.RecordLoss();
        }
        private NumberWords.QuizContent CreateTensQuestion()
        {
            NumberWords.QuizContent content = new NumberWords.QuizContent();
            // Next(1, 10) yields 1 to 9, so tensValue is a multiple of ten from 10 to 90.
            int tensValue = Core2.RandomUtil.GetRandom().Next(1, 10) * 10;
            int unitValue;
            int result;
            if (Core2.RandomUtil.NextBool())
            {
                do
                {
                    // unitValue is drawn from 1 to 100. The loop redraws when the sum exceeds 100,
                    // when unitValue is a multiple of ten, or when HasCarry flags the pair. With
                    // tensValue 30 and unitValue 46, the sum 76 passes the first two tests.
                    unitValue = Core2.RandomUtil.GetRandom().Next(1, 101);
                    result = tensValue + unitValue;
                }
                while (result > 100 || unitValue % 10 == 0 || Core2.RandomUtil.HasCarry(tensValue, unitValue));
                ((Core.ContentItem)content).Content(this.FormatSumText(tensValue, unitValue));
            }
            else
            {
                do
                {
                    // In the difference branch unitValue is the minuend and tensValue the
                    // subtrahend, so 57 and 20 give 37. Negative results, minuends that are
                    // multiples of ten and pairs flagged by HasLowerDigit are redrawn.
                    unitValue = Core2.RandomUtil.GetRandom().Next(1, 101);
                    result = unitValue - tensValue;
                }
                while (result < 0 || unitValue % 10 == 0 || Core2.RandomUtil.HasLowerDigit(unitValue, tensValue));
                ((Core.ContentItem)content).Content(this.FormatDifferenceText(unitValue, tensValue));
            }
            // The lambda ignores its index and returns result plus an offset from -10 to 10. It
            // redraws while the option falls outside 0 to 100 or equals an operand or the answer,
            // so for result 37 it yields values from 27 to 47.
            Core2.RandomUtil.FillOptions(content, 4, 5, result, index =>
            {
                int option;
                do
                {
                    option = result + Core2.RandomUtil.GetRandom().Next(-10, 11);
                }
                while (option < 0 || option > 100 || option == tensValue || option == unitValue || option == result);
                return option;
            });
            return content;
        }
        private NumberWords.QuizContent CreateUnitsQuestion()
        {
            NumberWords.QuizContent content = new NumberWords.QuizContent();
            int firstOperand;
            int secondOperand;
            int result;
            if (Core2.RandomUtil.NextBool())
            {
                do
                {
                    // Adds a one-digit number (1 to 9) to a two-digit number (10 to 99) that is
                    // not a multiple of ten, e.g. 43 + 5 = 48. It redraws when the sum exceeds 100
                    // or HasCarry flags the pair.
                    firstOperand = Core2.RandomUtil.GetRandom().Next(10, 100);
                    secondOperand = Core2.RandomUtil.GetRandom().Next(1, 10);
                    result = firstOperand + secondOperand;
                }
                while (result > 100 || firstOperand % 10 == 0 || Core2.RandomUtil.HasCarry(firstOperand, secondOperand));
                ((Core.ContentItem)content).Content(this.FormatSumText(firstOperand, secondOperand));
            }
            else
            {
                do
                {
                    // Uses the same operand ranges for the difference, e.g. 43 - 5 = 38. The first
                    // operand is at least 10 and the second at most 9, so the result stays
                    // positive, and HasLowerDigit decides the other rejections.
                    firstOperand = Core2.RandomUtil.GetRandom().Next(10, 100);
                    secondOperand = Core2.RandomUtil.GetRandom().Next(1, 10);
                    result = firstOperand - secondOperand;
                }
                while (result < 0 || firstOperand % 10 == 0 || Core2.RandomUtil.HasLowerDigit(firstOperand, secondOperand));
                ((Core.ContentItem)content).Content(this.FormatDifferenceText(firstOperand, secondOperand));
            }
            // Distractors here must be at least 10 rather than 0.
            Core2.RandomUtil.FillOptions(content, 5, 5, result, index =>
            {
                int option;
                do
                {
                    option = result + Core2.RandomUtil.GetRandom().Next(-10, 11);
                }
                while (option < 10 || option > 100 || option == firstOperand || option == secondOperand || option == result);
                return option;
            });
            return content;
        }
        private NumberWords.QuizContent CreateTwoDigitQuestion()
        {
            NumberWords.QuizContent content = new NumberWords.QuizContent();
            int firstOperand;
            int secondOperand;
            int result;
            if (Core2.RandomUtil.NextBool())
            {
                do
                {
                    // Both operands are two-digit numbers that are not multiples of ten, and their
                    // sum must not exceed 100, e.g. 23 + 41 = 64.
                    firstOperand = Core2.RandomUtil.GetRandom().Next(10, 100);
                    secondOperand = Core2.RandomUtil.GetRandom().Next(10, 100);
                    result = firstOperand + secondOperand;
                }
                while (result > 100 || firstOperand % 10 == 0 || secondOperand % 10 == 0 || Core2.RandomUtil.HasCarry(firstOperand, secondOperand));
                ((Core.ContentItem)content).Content(this.FormatSumText(firstOperand, secondOperand));
            }
            else
            {
                do
                {
                    // The second operand runs from 10 up to firstOperand - 1, so the difference is
                    // at least 1, e.g. 58 - 23 = 35.
                    firstOperand = Core2.RandomUtil.GetRandom().Next(11, 100);
                    secondOperand = Core2.RandomUtil.GetRandom().Next(10, firstOperand);
                    result = firstOperand - secondOperand;
                }
                while (result < 0 || firstOperand % 10 == 0 || secondOperand % 10 == 0 || Core2.RandomUtil.HasLowerDigit(firstOperand, secondOperand));
                ((Core.ContentItem)content).Content(this.FormatDifferenceText(firstOperand, secondOperand));
            }
            Core2.RandomUtil.FillOptions(content, 5, 5, result, index =>
            {
                int option;
                do
                {
                    // Next(-5, 5) yields -5 to 4, so distractors lie from result - 5 to result +
                    // 4. For 35 that is 30 to 39, minus 35 and the two operands.
                    option = result + Core2.RandomUtil.GetRandom().Next(-5, 5);
                }
                while (option < 0 || option > 100 || option == firstOperand || option == secondOperand || option == result);
                return option;
            });
            return content;
        }
        /// <summary>
        /// The wording can be overridden; the operands go in as format arguments 0 and 1, in that
        /// order.
        /// </summary>
        [Core2.MethodMarker]
        protected virtual string FormatSumText(int firstOperand, int secondOperand)
        {
            return string.Format((App.Strings.StringTable.SumQuestionFormat()), firstOperand, secondOperand);
        }
        [Core2.MethodMarker]
        protected virtual string FormatDifferenceText(int firstOperand, int secondOperand)
        {
            return string.Format((App.Strings.StringTable.DifferenceQuestionFormat()), firstOperand, secondOperand);
        }
        /// <summary>
        /// Matches on question text only.
        /// </summary>
        private bool IsRecent(NumberWords.QuizContent question)
        {
            return this.recentQuestions.Contains(((Core.ContentItem)question).Content());
        }
    }
}
