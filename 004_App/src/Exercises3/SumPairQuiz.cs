/*
 * Builds an addition or subtraction task whose third shown value is either the true result or a
 * wrong one, paired with one of two patterns registered as items in the constructor. Start passes
 * the adaptive level to SetValue, which picks the small or wide generator, takes content from
 * RetryWhile with IsRepeated and adds the text to recent. CreateTask attaches firstPattern when
 * the true result is shown and secondPattern when the wrong value is. RecordAnswers counts each
 * attempt, records a win for the left or right key and a loss for neither.
 */
using System;
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;

namespace Exercises3
{
	internal class SumPairQuiz : ActionPicker, ICounter
	{
		private readonly     Pattern firstPattern;
		private readonly     Pattern secondPattern;
		private              AdaptiveLevel level;
		private              WeightedSelector selector;
		private readonly     BoundedList<string> recent;

		public int HighestLevel() { return 1; }
		public int InitialLevel() { return 0; }		

		public SumPairQuiz()
		{
			var images = ActionPicker.PickPatterns(2); //<-- How many pictures are they?
			this.firstPattern = images[0];
			this.secondPattern = images[1];

			((Stopwatch<ActionContent>)this).SetTargetCount(RandomUtil.DefaultSize ?? 20);

			this.recent = new BoundedList<string>(5);	

			this.level = new AdaptiveLevel(this.HighestLevel(), this.InitialLevel());
			// Picks the operation: 0 for addition, 1 for subtraction.
			this.selector = new WeightedSelector(2);


			// Labels are paired with patterns in order: FirstOperandLabel with firstPattern,
			// SecondOperandLabel with secondPattern.
			this.Items().Add(new ActionItem(this.FirstOperandLabel(), this.firstPattern));
			this.Items().Add(new ActionItem(this.SecondOperandLabel(), this.secondPattern));
		}

		public override void Start()
		{
			this.SetValue(this.level.GetLevel());
		}

		public void SetValue(int option)
		{
			Func<ActionContent> challengeStringGenerator;
			if(option == 0)
				challengeStringGenerator = this.CreateSmallTask;
			else
				challengeStringGenerator = this.CreateWideTask;
			((Stopwatch<ActionContent>)this).SetModel(RandomUtil.RetryWhile(challengeStringGenerator, this.IsRepeated, 20));
			this.recent.Add(((ContentItem)((Stopwatch<ActionContent>)this).Model()).Content());
		}

		/// <summary>
		/// keyPressedLeft is checked first, so when both are set only the primary count rises.
		/// </summary>
		public override void RecordAnswers(bool keyPressedLeft, bool keyPressedRight)
		{
			int currentRow = this.Attempts();
			((Stopwatch<ActionContent>)this).SetAttempts(currentRow + 1);

			if(keyPressedLeft)
			{
				currentRow = ((TimedActivity<ActionContent>)this).PrimaryCount();
				((TimedActivity<ActionContent>)this).SetPrimaryCount(currentRow + 1);
				this.level.RecordWin(); 
			}
			else if(keyPressedRight) {
				currentRow = base.SecondaryCount();
				this.SetSecondaryCount(currentRow + 1);
				this.level.RecordWin();
			}
			else
			{
				this.level.RecordLoss(); 
			}
		}

		private ActionContent CreateSmallTask()
		{
			// Operands up to 5 with no required gap between them.
			return CreateTask(5);
		} 

		private ActionContent CreateWideTask()
		{
			// Operands up to 10 that must differ by at least 2.
			return CreateTask(10, 2);
		}

		private ActionContent CreateTask(int maxNum, int broadness = 0)
		{							
			int number1, number2, result, oddThing;			
			int direction = this.selector.Pick();                               // What direction?
			var imageIsFirst = RandomUtil.NextBool();                           // True for images first. False for images later.
			if(direction == 0) {                                                // Addition
				// The sum limit of 5 holds in both sizes, so in wide mode operands stay at most 4;
				// e.g. 1 and 3 pass (sum 4, gap 2) while 2 and 2 fail the gap.
				do {
					number1 = RandomUtil.GetRandom().Next(1, maxNum + 1);
					number2 = RandomUtil.GetRandom().Next(1, maxNum + 1);		
					result = number1 + number2;
				} while (result > 5 || Math.Abs(number1 - number2) < broadness); // The sum must not exceed 5
			} else {                                                            // Subtraction
				do {
					number1 = RandomUtil.GetRandom().Next(2, maxNum+1);
					// number2 never exceeds number1, so result is never negative and can be 0,
					// e.g. 4 minus 4 in small mode; wide mode needs a gap of at least 2, e.g. 9
					// minus 3.
					number2 = RandomUtil.GetRandom().Next(1, number1 + 1);				
					result = number1 - number2;
				} while (result < 0 || Math.Abs(number1 - number2) < broadness);
			}
			// The wrong value differs from the result and both operands; e.g. 2 + 3 = 5 in small
			// mode leaves 1 or 4.
			do {
				oddThing = RandomUtil.GetRandom().Next(1, maxNum + 1);
			} while(oddThing == result || oddThing == number1 || oddThing == number2);

			var challengeString = new ActionContent();		
			// imageIsFirst decides both the shown value and the pattern, so the true result always
			// goes with firstPattern.
			int randomNumber = imageIsFirst ? result : oddThing;           
			if(direction == 0) {
				challengeString.Content(this.BuildProblem(number1, number2, randomNumber));
			} else {
				challengeString.Content(this.FormatDifferenceEquation(number1, number2, randomNumber));
			}
			challengeString.Action(imageIsFirst ? this.firstPattern : this.secondPattern);
			return challengeString;
		}

		[MethodMarker]
		protected virtual string FirstOperandLabel()
		{
			return StringTable.Lt();
		}

		[MethodMarker]
		protected virtual string SecondOperandLabel()
		{
			return StringTable.LU();
		}

		[MethodMarker]
		protected virtual string BuildProblem(int number1, int number2, int result)
		{
			return string.Format(StringTable.MN(), number1, number2, result);
		}

		[MethodMarker]
		protected virtual string FormatDifferenceEquation(int number1, int number2, int result)
		{
			return string.Format(StringTable.Mn(), number1, number2, result);
		}

		private bool IsRepeated(ActionContent x)
		{
			if (this.recent.Contains(((ContentItem)x).Content()))
				return true;
			return false;
		}
	}
}
