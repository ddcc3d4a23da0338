using System;
using System.Reflection;
using System.Threading.Tasks;
using App.Strings;
using NumberWords;
using Xunit;
using Assert = Xunit.Assert;

namespace Game.Tests
{
    /// <summary>
    /// Single games' question generators on inputs at the edge of their ranges, each called as
    /// its game calls it.
    /// </summary>
    public class QuestionGeneratorTests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>For a number from 20 to 99, only the number itself is marked as the right option.</summary>
        [Fact]
        public void DigitOptions_TwoDigitNumber_OnlyTheNumberIsRight()
        {
            var drill = new App.Quizzes.DigitOptionDrill();
            var puzzle = new Puzzles.DigitPuzzle();
            var run = Task.Run(() =>
            {
                for (int round = 0; round < 20; round++)
                {
                    drill.SetValue(2);
                    Assert.Single(((Stopwatch<QuizContent>)drill).Model().Content(), a => a.IsCorrect());
                    puzzle.SetValue(2);
                    Assert.Single(((Stopwatch<QuizContent>)puzzle).Model().Content(), a => a.IsCorrect());
                }
            });
            Assert.True(run.Wait(TimeSpan.FromSeconds(5)), "no question within 5 s");
        }

        /// <summary>Sums with only one or two carry-free splits still give a pair once those are recent.</summary>
        [Fact]
        public void SumPairs_FewCarryFreeSplits_StillGiveAPair()
        {
            var pairQuiz = new App.Quizzes.PairQuiz();
            MethodInfo twoDigit = typeof(App.Quizzes.PairQuiz).GetMethod("TwoDigitPair", Private);
            MethodInfo tens = typeof(App.Quizzes.PairQuiz).GetMethod("TensPair", Private);
            var sumPuzzle = new Exercises3.SumPuzzle();
            MethodInfo puzzleTwoDigit = typeof(Exercises3.SumPuzzle).GetMethod("CreateTwoDigitPair", Private);
            var pairSum = new Puzzles.PairSumPuzzle();
            MethodInfo pairSumTwoDigit = typeof(Puzzles.PairSumPuzzle).GetMethod("GetAverageSmallerProblem", Private);
            MethodInfo pairSumTens = typeof(Puzzles.PairSumPuzzle).GetMethod("GetAverageGreaterProblem", Private);
            // Mode 2 keeps the total: 20 splits carry-free only as 10+10 and 20+0, 30 only as 10+20.
            var run = Task.Run(() =>
            {
                for (int i = 0; i < 3; i++)
                {
                    tens.Invoke(pairQuiz, new object[] { 2, 20 });
                    pairSumTens.Invoke(pairSum, new object[] { 2, 20 });
                }
                for (int i = 0; i < 2; i++)
                {
                    twoDigit.Invoke(pairQuiz, new object[] { 2, 30 });
                    puzzleTwoDigit.Invoke(sumPuzzle, new object[] { 2, 30 });
                    pairSumTwoDigit.Invoke(pairSum, new object[] { 2, 30 });
                }
            });
            Assert.True(run.Wait(TimeSpan.FromSeconds(5)), "no pair within 5 s");
        }

        /// <summary>The starting level has two fractions: a question each round, also once both texts of a value are recent.</summary>
        [Fact]
        public void Ratio_TwoFractionLevel_KeepsGivingQuestions()
        {
            var quiz = new Quiz.RatioQuiz();
            var run = Task.Run(() =>
            {
                for (int round = 0; round < 100; round++) quiz.Start();
            });
            Assert.True(run.Wait(TimeSpan.FromSeconds(5)), "no question within 5 s");
        }

        /// <summary>A sum of all nines, with only three distractors in range, gives four options.</summary>
        [Fact]
        public void LargeNumbers_AllNinesSum_GivesTheOptionsInRange()
        {
            var content = new QuizContent();
            typeof(Exercises2.LargeNumberQuestionSet).GetMethod("FillAnswers", Private).Invoke(new Exercises2.LargeNumberQuestionSet(),
                new object[] { content, 5, 400000, 599999, new[] { 100000, -100000, 1, -1, 10, -10 }, 100000, 1000000 });
            Assert.Equal(4, content.Content().Count);
            Assert.Single(content.Content(), a => a.IsCorrect());
        }

        /// <summary>1000, the smallest number the digit sequence game asks for, is spelled as the digit word 1 and the thousand word.</summary>
        [Fact]
        public void NumberWords_OneThousand()
        {
            Assert.Equal(StringTable.DigitWord1() + StringTable.ThousandWord(), new NumberWords.NumberToWords().Format(1000));
        }
    }
}
