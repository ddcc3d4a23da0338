/*
 * Builds a task that shows the two ends of a three-number sequence and asks for its middle value,
 * with answer lists built by FillAnswers. Start passes the adaptive level to SetValue, which
 * chooses ascending with step 1 at level 0, descending with step 1 at level 1, or descending with
 * step 2 otherwise. SetValue takes content from RetryWhile with IsRepeated and stores its text in
 * recent, the list IsRepeated checks. RecordAnswers counts every attempt and records a win for
 * either key or a loss for neither.
 */
using System;
using System.Collections.Generic;
using App.Strings;
using Core;
using Core2;
using NumberWords;

namespace Exercises3
{
	internal class SplitNumberQuiz : ResultScreenBase, ICounter
	{
		const int Step           = 1;
		/// <summary>
		/// Upper bound for distractors drawn above the sequence.
		/// </summary>
		const int MaxNumber      = 10;
		private              AdaptiveLevel level;
		private readonly     BoundedList<string> recent;

		public int HighestLevel() { return 2; }
		public int InitialLevel() { return 0; }

		public SplitNumberQuiz()
		{
			this.level = new AdaptiveLevel(this.HighestLevel(), this.InitialLevel());

			((Stopwatch<QuizContent>)this).SetTargetCount(10);

			recent = new BoundedList<string>(5);
		}

		public override void Start()
		{
			this.SetValue(this.level.GetLevel());
		}

		public void SetValue(int option)
		{
			Func<QuizContent> challengeStringGenerator;
			if(option == 0) challengeStringGenerator = this.CreateAscending;
			else if(option == 1) challengeStringGenerator = this.CreateDescending;
			else {
			    challengeStringGenerator = this.CreateDescendingWide;
			}
			base.SetModel(RandomUtil.RetryWhile(challengeStringGenerator, this.IsRepeated, 20));
			this.recent.Add(((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content());
		}

		/// <summary>
		/// kpr is checked first, so when both flags are set only the primary count rises.
		/// </summary>
		public override void RecordAnswers(bool kpr, bool kpl)
		{
			int currentRow = this.Attempts();
			((Stopwatch<QuizContent>)this).SetAttempts(currentRow + 1);

			if(kpr)
			{
				this.level.RecordWin();
				currentRow = this.PrimaryCount();
				this.SetPrimaryCount(currentRow + 1);
			}
			else if(kpl)
			{
				this.level.RecordWin();
				currentRow = base.SecondaryCount();
				this.SetSecondaryCount(currentRow + 1);
			}
			else
			{
				this.level.RecordLoss(); 
			}
		}

		private QuizContent CreateAscending()
		{
			var insCol = new QuizContent();
			int[] numbers = RandomUtil.RandomSequence(1, 10, 3, 3, Step, true);

			// The prompt shows numbers[0] and numbers[2], and numbers[1] is the answer passed to
			// FillAnswers.
			insCol.Content(this.FormatSplit(numbers[0], numbers[2]));

			// Sorting the ends gives descending sequences the same bounds; e.g. 7, 6, 5 gives
			// maxNum 5 and maxNum2 7.
			var maxNum = Math.Min(numbers[0], numbers[2]);                       // Ensuring order 
			var maxNum2 = Math.Max(numbers[0], numbers[2]);

			FillAnswers(insCol, 3, 5, numbers[1], maxNum, maxNum2);
			return insCol;
		} 

		[MethodMarker]
		protected virtual string FormatSplit(int maxNum, int maxNum2)
		{
			return StringTable.gr() + maxNum + StringTable.gS() + maxNum2;
		}

		private QuizContent CreateDescending()
		{
			var insCol = new QuizContent();
			int[] numbers = RandomUtil.RandomSequence(1, 10, 3, 3, Step, false);

			insCol.Content(this.FormatSplit(numbers[0], numbers[2]));

			var maxNum = Math.Min(numbers[0], numbers[2]);
			var maxNum2 = Math.Max(numbers[0], numbers[2]);
			
			FillAnswers(insCol, 3, 5, numbers[1], maxNum, maxNum2);
			return insCol;
		} 

		private QuizContent CreateDescendingWide()
		{
			var insCol = new QuizContent();
			int[] numbers = RandomUtil.RandomSequence(1, 10, 3, 3, 2, false);

			insCol.Content(this.FormatSplit(numbers[0], numbers[2]));

			var maxNum = Math.Min(numbers[0], numbers[2]);
			var maxNum2 = Math.Max(numbers[0], numbers[2]);
			
			// The wider step uses 4 rather than 3 as the minimum number of answers.
			FillAnswers(insCol, 4, 5, numbers[1], maxNum, maxNum2);
			return insCol;
		}

		/// <summary>
		/// Makes between minAnswers and maxAnswers rows, with the correct answer at a random slot
		/// rightOne and distractors in every other slot.
		/// </summary>
		private void FillAnswers(QuizContent quiz, int minAnswers, int maxAnswers, int rRes, int maxNum, int maxNum2)
		{
			var howManyAnswers = RandomUtil.GetRandom().Next(minAnswers, maxAnswers + 1);        //Inclusive (one more)
			var rightOne = RandomUtil.GetRandom().Next(0, howManyAnswers);
			var verificatorList = new List<int>(howManyAnswers);				

			// Seeding the list with rRes keeps each distractor different from the answer and from
			// every other distractor.
			verificatorList.Add(rRes);
			for (int i = 0; i < howManyAnswers; ++i) {
				var insRow = new Answer();
				if(i != rightOne) {        
					int z;
					do {
						// Distractors come half and half from 1 to maxNum or from maxNum2 to 10;
						// e.g. ends 5 and 7 with answer 6 allow 1 to 5 and 7 to 10, so the ends
						// themselves may appear.
						if(RandomUtil.NextBool()) z = RandomUtil.GetRandom().Next(1, maxNum + 1);              // Inclusive (one more)
						else z = RandomUtil.GetRandom().Next(maxNum2, MaxNumber + 1);    
					} while (verificatorList.Contains(z) || (z > maxNum && z<maxNum2));

					insRow.Text(z.ToString());				
					insRow.IsCorrect(false);
					verificatorList.Add(z);
				} else {
					insRow.Text(rRes.ToString());
					insRow.IsCorrect(true);
				}				
				quiz.Content().Add(insRow);
			}
		}


		private bool IsRepeated(QuizContent x)
		{
			if (recent.Contains(((ContentItem)x).Content()))
				return true;
			return false;
		}
	}
}
