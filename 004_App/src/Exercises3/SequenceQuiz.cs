/*
 * Builds a number-sequence task with one marked position, whose value goes to FillOptions as the
 * answer; the sequence kind is ascending, descending or stepped depending on the adaptive level.
 * Start passes the level to SetValue, which installs the matching generator's content. SetRotation
 * adds progress and a win on a right answer or records a loss, and counts every attempt. Each
 * generator redraws while its sequence equals the one it produced last, kept in its own slot of
 * previous.
 */
using System;
using App.Strings;
using Core;
using Core2;
using NumberWords;

namespace Exercises3
{
	internal class SequenceQuiz : QuizScreenBase, ICounter
	{
		const int MinNumber      = 1;
		const int MaxNumber      = 10;
		const int MaxLevel       = 2;
		const int MinLevel       = 0;
		/// <summary>
		/// Slot 0 holds the last ascending sequence, slot 1 the last descending and slot 2 the last
		/// stepped; each is null until its generator first runs.
		/// </summary>
		readonly     int[][] previous;
		private              AdaptiveLevel level;

		public int HighestLevel() { return 2; }
		public int InitialLevel() { return MinLevel; }

		public SequenceQuiz()
		{
			((Stopwatch<QuizContent>)this).SetTargetCount(10);
			// The arguments match HighestLevel() and InitialLevel(), so levels run from 0 to 2.
			this.level = new AdaptiveLevel(2, MinLevel);
			this.previous = new int[3][];
		}

		public override void Start()
		{
			this.SetValue(this.level.GetLevel());
		}

		public void SetValue(int option)
		{
			if(option == 0) {
				this.SetModel(this.CreateAscending());
			} else if(option == 1) {
				this.SetModel(this.CreateDescending());	
			}
			else {
			   this.SetModel(this.CreateStepped());	
			}
		}

		public override void SetRotation(bool k)
		{
			int currentRow;
			if(k){
				currentRow = base.Progress();
				this.SetProgress(currentRow + 1);
				this.level.RecordWin(); 
			}
			else
			{
				this.level.RecordLoss(); 
			}
			currentRow = this.Attempts();
			this.SetAttempts(currentRow + 1);
		}

		private QuizContent CreateAscending()
		{
			var insCol = new QuizContent();
			int[] numbers;
			do {
				numbers = RandomUtil.RandomSequence(1, 10, 4, 6, 1, true);
			} while(RandomUtil.ArraysEqual<int>(this.previous[0], numbers));
			this.previous[0] = numbers;

			// Any position from 0 to Length minus 1 can be marked, including the first or last.
			int index = RandomUtil.GetRandom().Next(0, numbers.Length);
			var theOne = numbers[index];

			insCol.Content(RandomUtil.SequenceToString(numbers, index, StringTable.lo(), StringTable.Gk()));
			
			RandomUtil.FillOptions(insCol, 3, 5, theOne, x => RandomUtil.GetRandom().Next(1, 11));
			return insCol;
		}

		private QuizContent CreateDescending() 
		{
			var insCol = new QuizContent();				
			int[] numbers;
			do {
				numbers = RandomUtil.RandomSequence(1, 10, 4, 6, 1, false);
			} while(RandomUtil.ArraysEqual<int>(this.previous[1], numbers));
			this.previous[1] = numbers;

			int index = RandomUtil.GetRandom().Next(0, numbers.Length);
			var theOne = numbers[index];

			insCol.Content(RandomUtil.SequenceToString(numbers, index, StringTable.lo(), StringTable.Gk()));		
 			
			RandomUtil.FillOptions(insCol, 3, 5, theOne, x => RandomUtil.GetRandom().Next(1, 11));
			return insCol;
		}

		private QuizContent CreateStepped()
		{
			var insCol = new QuizContent();
			int maxNum, comingExtra;
			bool order;
			int[] numbers;
			do {
				// The step is 2 or 3, and the direction is chosen half and half.
				maxNum = RandomUtil.GetRandom().Next(2, 4);
				order = RandomUtil.GetRandom().Next(0, 2) == 0;
				// 10/2 gives 5 and 10/3 gives 3.33, rounded up to 4; the count is passed as both
				// length bounds.
				comingExtra = (int)Math.Ceiling(10.0/maxNum);           // How many numbers will I get for 10?
				numbers = RandomUtil.RandomSequence(1, 10, comingExtra, comingExtra, maxNum, order);
			} while(RandomUtil.ArraysEqual<int>(this.previous[2], numbers));
			this.previous[2] = numbers;	  
					
			int index = RandomUtil.GetRandom().Next(0, numbers.Length);
			var theOne = numbers[index];
 			insCol.Content(RandomUtil.SequenceToString(numbers, index, StringTable.lo(), StringTable.Gk()));

			// Stepped tasks use 4 instead of 3 as the lower bound for the option count.
			RandomUtil.FillOptions(insCol, 4, 5, theOne, x => RandomUtil.GetRandom().Next(1, 11));
			return insCol;
		}
	}	
}
