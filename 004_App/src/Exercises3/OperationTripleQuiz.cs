/*
 * Builds three-way tasks in which the pattern attached to each task marks whether its numbers
 * stand in a greater, less or equal relation. The constructor picks three patterns and registers
 * them as items. Start maps the adaptive level to plain number pairs at level 0 or to an equation
 * set against a third number otherwise. SetValue redraws until the content text differs from the
 * previous task's text, then installs the task. RecordAnswers counts the attempt and reports a win
 * or loss to the level.
 */
using System;
using System.Collections.Generic;
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;

namespace Exercises3
{
	internal class OperationTripleQuiz : ActionPicker, ICounter
	{
		/// <summary>
		/// Names selector results 1 and 0; any other pick from the three-way selector means equal.
		/// </summary>
		const int Less           = 1;
		const int Greater        = 0;
		readonly     Pattern greaterPattern;
		readonly     Pattern lessPattern;
		readonly     Pattern equalPattern;
		private              AdaptiveLevel level;
		private              WeightedSelector selector;
		/// <summary>
		/// Content text of the last installed task, null before the first call to SetValue.
		/// </summary>
		private              string lastTask;

		public int HighestLevel() { return 1; }
		public int InitialLevel() { return 0; }

		public OperationTripleQuiz()
		{
			// images[0] marks equal, [1] less and [2] greater, while the items below are added in
			// the order greater, less, equal.
			var images = ActionPicker.PickPatterns(3); //<-- How many pictures are they?
			this.equalPattern = images[0];
			this.lessPattern = images[1];
			this.greaterPattern = images[2];

			// Picks the relation for each task: 0 greater, 1 less, 2 equal.
			this.selector = new WeightedSelector(3);

			// Arguments equal HighestLevel() and InitialLevel(), so the level is 0 for comparisons
			// or 1 for equations.
			this.level = new AdaptiveLevel(1, 0);

			((Stopwatch<ActionContent>)this).SetTargetCount(RandomUtil.DefaultSize ?? 20);

			this.lastTask = null;
			
			this.SetItems(new List<ActionItem>());
			this.Items().Add(new ActionItem(StringTable.LQ(), this.greaterPattern));
			this.Items().Add(new ActionItem(StringTable.Lq(), this.lessPattern));
			this.Items().Add(new ActionItem(StringTable.LR(), this.equalPattern));
		}

		private ActionContent CreateComparison()
		{
			var z       = new ActionContent();			
			var option  = this.selector.Pick();

			int greaterFlower, lowerFlower;
			if(option == 0)                                                      // I want one of the numbers to be GREATER than the other one.
			{
				do {
					greaterFlower = RandomUtil.GetRandom().Next(1, 11);
					lowerFlower   = RandomUtil.GetRandom().Next(1, 11);
				} while(greaterFlower == lowerFlower);

				// The two draws always differ, so after the swap the first value is strictly
				// larger; e.g. draws 3 and 8 become (8, 3).
				if(lowerFlower > greaterFlower) RandomUtil.Swap<int>(ref greaterFlower, ref lowerFlower);
				z.Action(this.greaterPattern);
			}
			else if(option == Less)                                              // I want one of the numbers to be SMALLER than the other one.
			{
				do {
					greaterFlower = RandomUtil.GetRandom().Next(1, 11);
					lowerFlower   = RandomUtil.GetRandom().Next(1, 11);
				} while(greaterFlower == lowerFlower);

				// Swapped the other way, so draws 8 and 3 become (3, 8) with the first value
				// smaller.
				if(lowerFlower < greaterFlower) RandomUtil.Swap<int>(ref greaterFlower, ref lowerFlower);
				z.Action(this.lessPattern);
			}
			else {
			    // The loop body runs exactly once, giving two equal values from 1 to 10.
			    do {
					greaterFlower = RandomUtil.GetRandom().Next(1, 11);
					lowerFlower   = greaterFlower;					
				} while(false);   

				z.Action(this.equalPattern);
			}
			z.Content(this.FormatPair(greaterFlower, lowerFlower));
			return z;
		}
		
		[MethodMarker]
		protected virtual string FormatPair(int x, int y)
		{
			return string.Format(StringTable.MP(), x, y);
		}

		private ActionContent CreateEquation()
		{
		    var z = new ActionContent();
			var option = this.selector.Pick();

			int a, result, coin;
			// Addition or subtraction is chosen half and half, independently of the relation
			// picked above.
			if(RandomUtil.NextBool()) {  // Addition
				if(option == 0)                                                   
				{            
					// result_ is the sum and a plus result are its two addends; e.g. result_ 6 and
					// a 2 give result 4, shown as a, result, coin.
					var result_ = RandomUtil.GetRandom().Next(2, 9);             //Being so big the image will not fit on the screen
					a      = RandomUtil.GetRandom().Next(1, result_);
					result = result_ - a;									     // < a
					// coin lies between 1 and result_ minus 1, so it is always below the sum; e.g.
					// sum 6 allows coin 1 to 5.
					coin   = RandomUtil.GetRandom().Next(1, result_);

					z.Action(this.greaterPattern);
				}
				else if(option == 1)                                                
				{ 
				    var result_ = RandomUtil.GetRandom().Next(2, 9);             //Being so big the image will not fit on the screen
					a      = RandomUtil.GetRandom().Next(1, result_);
					result = result_ - a;
					// result_ is at most 8, so the range result_+1 to 10 is never empty.
					coin   = RandomUtil.GetRandom().Next(result_ + 1, 11);       //coin > sum
					z.Action(this.lessPattern);
				}
				else {
					var result_ = RandomUtil.GetRandom().Next(2, 9);
					a      = RandomUtil.GetRandom().Next(1, result_);
					result = result_ - a;
					coin   = result_;											 //coin == sum
					z.Action(this.equalPattern);
				}
				z.Content(this.FormatTriple(a, result, coin));
			}
			else {  // Subtraction			
				if (option == 0)                                                   
				{            
					// two_Nums is the difference, result the minuend and a the subtrahend; e.g.
					// two_Nums 4, result 9 and a 5 allow coin 1 to 3, below the difference.
					var two_Nums = RandomUtil.GetRandom().Next(2, 9);
					result = RandomUtil.GetRandom().Next(two_Nums+1, 11);
					a      = result - two_Nums;
					coin   = RandomUtil.GetRandom().Next(1, two_Nums);

					z.Action(this.greaterPattern);
				}
				else if (option == 1)                                                
				{            
					// Here coin is drawn above the difference; e.g. difference 3, result 7 and a 4
					// allow coin 4 to 10.
					var two_NumsCoin = RandomUtil.GetRandom().Next(1, 9);
					result = RandomUtil.GetRandom().Next(two_NumsCoin+1, 11);
					a      = result - two_NumsCoin;
					coin   = RandomUtil.GetRandom().Next(two_NumsCoin+1, 11);

					z.Action(this.lessPattern); 
				}
				else {			
					// coin is set to result minus a, so the difference and coin are equal.
					result = RandomUtil.GetRandom().Next(3, 11);
					a      = RandomUtil.GetRandom().Next(1, result);
					coin   = result - a;

					z.Action(this.equalPattern);
				}

				// The minuend goes into the first parameter and the subtrahend into the second;
				// e.g. 9, 5, 3 for the greater example above.
				z.Content(this.FormatTripleAlternate(result, a, coin));
			}
			return z;
		}

		[MethodMarker]
		protected virtual string FormatTriple(int a, int result, int coin)
		{
			return string.Format(StringTable.Mp(), a, result, coin);
		}

		[MethodMarker]
		protected virtual string FormatTripleAlternate(int a, int result, int coin)
		{
			return string.Format(StringTable.MQ(), a, result, coin);
		}

		public override void Start()
		{
			this.SetValue(level.GetLevel());
		}

		/// <summary>
		/// Level 0 yields comparisons, and any other value yields equations.
		/// </summary>
		public void SetValue(int option)
		{
			Func<ActionContent> generator;
			if(option == 0) generator = this.CreateComparison;
			else            generator = this.CreateEquation;

			ActionContent task;														// Controling repetition 
			// Each draw is compared ordinally with the previous task's text, and only an exact
			// repeat forces another draw.
			do {
				task = generator.Invoke(); 
			} while (String.Equals(((ContentItem)task).Content(), lastTask, StringComparison.Ordinal));

			lastTask = ((ContentItem)task).Content();
			this.SetModel(task);
		}

		/// <summary>
		/// Attempts rise on every call; the left key is checked first and adds to the primary
		/// count, the right key to the secondary count, both recording a win, and neither records a
		/// loss.
		/// </summary>
		public override void RecordAnswers(bool keyPressedLeft, bool keyPressedRight)
		{
			int currentRow = this.Attempts();
			((Stopwatch<ActionContent>)this).SetAttempts(currentRow + 1);

			if(keyPressedLeft)
			{
				level.RecordWin();							
				currentRow = ((TimedActivity<ActionContent>)this).PrimaryCount();
				((TimedActivity<ActionContent>)this).SetPrimaryCount(currentRow + 1);
			}
			else if(keyPressedRight) {
				level.RecordWin();
				currentRow = base.SecondaryCount();
				this.SetSecondaryCount(currentRow + 1);
			}
			else
			{ 
				level.RecordLoss();
			}
		}
	}
}
