/*
 * Builds a multiple-choice arithmetic task over five distinct numbers from 2 to 9, each shown as
 * one choice, where every task's answer is the index of the number it hides. The constructor fixes
 * the numbers and a weighted selector over them. Start hands the adaptive level to SetValue, which
 * picks one of three generators, takes a task from RetryWhile together with IsRepeated, and stores
 * the task text in recent for later IsRepeated checks. SetRotation counts the attempt and reports
 * right or wrong to the level, so the next Start may switch generator.
 */
using System;
using System.Linq;
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;
using Choice = Core.Choice;

namespace Exercises3
{
	internal class MultiplicationTableQuiz : ChoiceQuizBase, ICounter
	{
		/// <summary>
		/// Built with HighestLevel 2 and InitialLevel 1; its GetLevel value selects the generator
		/// in SetValue.
		/// </summary>
		private              AdaptiveLevel level;
		private              WeightedSelector selector;
		/// <summary>
		/// Choice i shows numbers[i], so an index into this array is also an index into Choices and
		/// serves as the answer a ChoiceAnswer carries.
		/// </summary>
		private readonly     int[] numbers;
		/// <summary>
		/// Holds the content text of tasks installed by SetValue, which IsRepeated compares new
		/// tasks against.
		/// </summary>
		private readonly     BoundedList<string> recent;

		public int HighestLevel() { return 2; }
		public int InitialLevel() { return 1; }

		public MultiplicationTableQuiz()
		{
			((Stopwatch<ChoiceAnswer>)this).SetTargetCount(20);

			this.recent = new BoundedList<string>(5);
			this.level = new AdaptiveLevel(this.HighestLevel(), this.InitialLevel());
			
			this.SetCorrectIndex(4);

			this.numbers = new int[5];
			for(var i = 0; i < numbers.Length; ++i) {
				// Array.IndexOf returns the first match, so this repeats until numbers[i] equals
				// no earlier entry; e.g. with 3 and 7 already drawn, a new 7 gives IndexOf 1
				// rather than 2 and is redrawn. Unfilled slots still hold 0, which Next(2, 10)
				// never returns.
				do {
					this.numbers[i] = this.numbers[i] = RandomUtil.GetRandom().Next(2, 10);
				} while(Array.IndexOf(numbers, numbers[i]) != i);
				this.Choices().Add(new Choice(this.numbers[i].ToString()));
			}
			// Sized to the five choices, so each Pick yields a position shared by numbers and
			// Choices.
			this.selector = new WeightedSelector(this.Choices().Count);
		}

		public override void Start()
		{
			this.SetValue(this.level.GetLevel());
		}

		/// <summary>
		/// Option 0 gives mixed tasks, 1 gives sums, and any other value gives differences.
		/// </summary>
		public void SetValue(int option)
		{
			Func<ChoiceAnswer> generator;
			if(option == 0) {
				generator = this.CreateMixedTask;
			} else if(option == 1) {
				generator = this.CreateSumTask;
			} else {
				generator = this.CreateDifferenceTask;
			}
			((Stopwatch<ChoiceAnswer>)this).SetModel(RandomUtil.RetryWhile(generator, this.IsRepeated, 20));
			// The stored text is what IsRepeated later matches, so a task is only flagged as
			// repeated after it has been installed here.
			this.recent.Add(((ContentItem)base.Model()).Content());
		}

		/// <summary>
		/// The attempt count rises on every call; progress and a win are recorded only for a right
		/// answer, otherwise a loss.
		/// </summary>
		public override void SetRotation(bool keyPressedRight)
		{
			int currentRow = this.Attempts();
			this.SetAttempts(currentRow + 1);

			if(keyPressedRight)
			{
				currentRow = base.Progress();
				((CountedActivity<ChoiceAnswer>)this).SetProgress(currentRow + 1);
				this.level.RecordWin(); 
			}
			else
			{
				this.level.RecordLoss(); 
			}
		}

		private ChoiceAnswer CreateMixedTask()
		{
			var  number   = RandomUtil.NextBool();                                 // Addition (true) or subtraction (false)?
			int  index    = selector.Pick();                                       // Which of our numbers?
			int  divisor  = numbers[index];                                        // What is the number?

			int a, result;                                                         // Produce an addition.
			if(number)
			{
				do                                                                 // I want the result to be at most 10.
				{
					// Since divisor is at least 2, only a from 1 to 10 minus divisor passes; e.g.
					// divisor 3 and a 4 give result 7, the task is formatted from (4, 7), and the
					// answer is index.
					a      = RandomUtil.GetRandom().Next(1, 11);
					result = a + divisor;
				} while (result > 10);
				return new ChoiceAnswer(this.FormatSum(a, result), index);
			}
			// number == false
			do                                                                     // Result must not be negative.
			{
				// Only a at least divisor passes; e.g. divisor 5 accepts a from 5 to 10, and a 8
				// gives result 3.
				a      = RandomUtil.GetRandom().Next(1, 11);
				result = a - divisor;
			} while (result < 0 || a > 10);
			return new ChoiceAnswer(this.FormatDifference(a, result), index); 
		}

		/// <summary>
		/// The four format methods are virtual, so a subclass can replace the wording; each fills
		/// two values into its own string-table template.
		/// </summary>
		[MethodMarker]
		protected virtual string FormatSum(int a, int result)
		{
			return string.Format(StringTable.lz(), a, result);
		}

		[MethodMarker]
		protected virtual string FormatDifference(int a, int result)
		{
			return string.Format(StringTable.MA(), a, result);
		}

		[MethodMarker]
		protected virtual string FormatSumAlternate(int a, int result)
		{
			return string.Format(StringTable.ML(), a, result);
		}

		[MethodMarker]
		protected virtual string FormatDifferenceAlternate(int a, int result)
		{
			return string.Format(StringTable.Ml(), a, result);
		}

		private ChoiceAnswer CreateSumTask()
		{
			int  index    = selector.Pick();                                       // Which of our numbers?
			int  divisor  = numbers[index];                                        // What is the number?

			int a, result;                                                         // Produce an addition.
			do {                                                                   // I want the result to be at most 10.
				a      = RandomUtil.GetRandom().Next(1, 11);
				// The sum is passed first here, unlike CreateMixedTask; e.g. divisor 4 and a 3
				// give FormatSumAlternate(7, 3).
				result = a + divisor;
			} while (result > 10 || a > 10);
			
			return new ChoiceAnswer(this.FormatSumAlternate(result, a), index);
		}

		private ChoiceAnswer CreateDifferenceTask()
		{
			int  index    = selector.Pick();                                       // Which of our numbers?
			int  divisor  = numbers[index];                                        // What is the number?

			int a, result;
			do {                                                                   // Result must not be negative.
				a      = RandomUtil.GetRandom().Next(1, 11);
				// The hidden number is the minuend, so a cannot exceed divisor; e.g. divisor 6 and
				// a 2 give result 4 and FormatDifferenceAlternate(4, 2).
				result = divisor - a;
			} while (result < 0 || a > 10);
			
			return new ChoiceAnswer(this.FormatDifferenceAlternate(result, a), index);
		}

		/// <summary>
		/// Matches the candidate's content text against the texts SetValue stored in recent.
		/// </summary>
		private bool IsRepeated(ChoiceAnswer x)
		{
			if (this.recent.Contains(((ContentItem)x).Content()))
				return true;
			return false;
		}
	}
}
