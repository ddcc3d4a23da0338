/*
 * Creates addition or subtraction items at three sizes and offers 3 to 5 numeric options. The
 * wrong options differ from the answer in one non-leading digit. SetValue fixes the operand size,
 * whether a carry or a HasLowerDigit condition must hold, and the option count. Generate then
 * alternates sum and difference through the shuffled cycle, and each builder loops until its pair
 * meets the condition before handing the correct result to AddOptions.
 */
using System;
using System.Linq;
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;

namespace App.MathQuiz
{
	class SequenceQuiz : CoreBalloonSelector, ICounter
	{
		private ShuffledCycle<VariantKind> Variants;
		private BoundedList<RandomUtil.UnorderedPair<int, int>> History;

		private enum VariantKind
		{
			Basic = 0,
			Extended = 1
		}

		public SequenceQuiz()
		{
			category = StringTable.AddSubtractCategory();
			leafName = StringTable.SequenceQuizTitle();
			range = new AdaptiveLevel(maximum, minimum);
			Variants = new ShuffledCycle<VariantKind>(new VariantKind[0]);
			History = new BoundedList<RandomUtil.UnorderedPair<int, int>>(100);
			this.SetModel(new QuizContent());
		}

		public override void SetValue(int index)
		{
			((Stopwatch<QuizContent>)this).Model().Content().Clear();

			// Index 0 uses four-digit operands with neither condition required. Index 1 uses
			// five-digit operands and requires a carry for sums. Index 2 uses six-digit operands
			// and requires both conditions. Any other index leaves the option list empty.
			switch(index)
			{
				default:
					return;

				case 0:
					Generate(1000, 10000, false, false, 3, 4);
					return;

				case 1:
					Generate(10000, 100000, true, false, 4, 5);
					return;

				case 2:
					Generate(100000, 1000000, true, true, 4, 5);
					return;
			}
		}

		private void Generate(int n, int limit, bool sumCheck, bool differenceCheck, int min, int max)
		{
			if(Variants.Next() == VariantKind.Basic)
			{
				this.GenerateSum(n, limit, sumCheck, min, max);
				return;
			}

			this.GenerateDifference(n, limit, differenceCheck, min, max);
		}

		private void GenerateDifference(int n, int limit, bool requireCheck, int min, int max)
		{
			RandomUtil.UnorderedPair<int, int> pair = RandomUtil.MakeUnorderedPair<int, int>(0, 0);
			int num;
			bool b1;
			for(;;)
			{
				// The first operand is at least 2n and the second lies in n..first-n-1, so the
				// second operand and the difference both exceed n. With n = 1000, a first operand
				// of 5432 allows a second of 1000..4431.
				pair.First = RandomUtil.GetRandom().Next(n + n, limit);
				pair.Second = RandomUtil.GetRandom().Next(n, pair.First - n);
				num = pair.First - pair.Second;
				b1 = RandomUtil.HasLowerDigit(pair.First, pair.Second);
				if(requireCheck)
				{
					if(b1)
					{
						break;
					}
					continue;
				}
				else
				{
					if(!b1)
					{
						break;
					}
					continue;
				}
			}
			((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(string.Format(StringTable.DifferenceFormat(), RandomUtil.FormatDigits(pair.First), RandomUtil.FormatDigits(pair.Second)));
			int n2 = RandomUtil.GetRandom().Next(min, max + 1);
			this.AddOptions(n2, n, limit, num);
		}

		private void GenerateSum(int n, int limit, bool requireCheck, int min, int max)
		{
			RandomUtil.UnorderedPair<int, int> pair = RandomUtil.MakeUnorderedPair<int, int>(0, 0);
			int num;
			bool b1;
			for(;;)
			{
				// The sum lies in 2n..limit-1 and the first addend in n..sum-n-1, so both addends
				// are at least n and the sum stays below limit. Example: sum 6000 with first
				// addend 2500 gives 3500.
				num = RandomUtil.GetRandom().Next(n + n, limit);
				pair.First = RandomUtil.GetRandom().Next(n, num - n);
				pair.Second = num - pair.First;
				b1 = RandomUtil.HasCarry(pair.First, pair.Second);
				if(requireCheck)
				{
					if(b1)
					{
						break;
					}
					continue;
				}
				else
				{
					if(!b1)
					{
						break;
					}
					continue;
				}
			}
			((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(string.Format(StringTable.SumFormat(), RandomUtil.FormatDigits(pair.First), RandomUtil.FormatDigits(pair.Second)));
			int n2 = RandomUtil.GetRandom().Next(min, max + 1);
			this.AddOptions(n2, n, limit, num);
		}

		private void AddOptions(int count, int n, int limit, int correct)
		{
			int[] array = new int[count];
			array[0] = correct;
			int[] array2 = RandomUtil.ToDigits((long)correct);
			int[] array3 = new int[array2.Length];
			int i = 1;
			while(i < count)
			{
				Array.Copy(array2, array3, array2.Length);
				int num;
				// Position 0 is never changed, so every option keeps the answer's leading digit. A
				// redraw equal to the old digit yields the answer itself and is rejected by the
				// Contains check.
				int index = RandomUtil.GetRandom().Next(1, array2.Length);
				array3[index] = RandomUtil.GetRandom().Next(0, 10);
				num = RandomUtil.FromDigits(array3);
				if(!Enumerable.Contains<int>(array, num))
				{
					array[i] = num;
					i++;
				}
			}
			for(int j = 0; j < array.Length; j++)
			{
				((Stopwatch<QuizContent>)this).Model().Content().Add(new Answer(RandomUtil.FormatDigits(array[j]), j == 0));
			}
			RandomUtil.Shuffle<Answer>(((Stopwatch<QuizContent>)this).Model().Content());
		}
	}
}
