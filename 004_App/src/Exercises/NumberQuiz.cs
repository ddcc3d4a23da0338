/*
 * Presents three buttons labelled with five-digit targets and shows a sum or difference whose
 * result equals one of them. The correct button is stored as the model's action. The constructor
 * derives the three targets from one random base number, redrawing one non-leading digit for each,
 * and keeps them distinct. SetValue picks the target and sets which conditions the search must
 * meet. Each accepted pair is recorded in a 100-entry history.
 */
using System;
using System.Linq;
using App.Strings;
using Core2;
using Game;
using NumberWords;

namespace Exercises
{
	class NumberQuiz : CoreNestedSelector, ICounter
	{
		private Pattern[] Buttons;
		private int[] Targets;
		private WeightedSelector Rand;
		private ShuffledCycle<OperationKind> Operations;
		private BoundedList<RandomUtil.UnorderedPair<int, int>> History;
		#region override

		public NumberQuiz()
		{
			category = StringTable.AddSubtractCategory();
			leafName = StringTable.NumberQuizTitle();
			range = new AdaptiveLevel(maximum, minimum);

			Buttons = ActionPicker.PickPatterns(3);
			Rand = new WeightedSelector(Buttons.Length);
			Operations = new ShuffledCycle<OperationKind>(new OperationKind[0]);
			History = new BoundedList<RandomUtil.UnorderedPair<int, int>>(100);

			Targets = new int[Buttons.Length];
			// The base lies in 20000..89999, and because the leading digit is never changed, every
			// target stays in that range. The first redraw must differ from the base, because
			// Targets[0] still holds it at that point.
			Targets[0] = RandomUtil.GetRandom().Next(20000, 90000);

			int[] tmpSingleDigits = RandomUtil.ToDigits((long)Targets[0]);
			int[] tmpSingleDigits2 = new int[tmpSingleDigits.Length];

			for (int i = 0; i < Targets.Length; i++)
			{
				// The position is chosen once per target; only the digit is redrawn on a clash.
				int index = RandomUtil.GetRandom().Next(1, tmpSingleDigits.Length);
				int rnd;

				do
				{
					Array.Copy(tmpSingleDigits, tmpSingleDigits2, tmpSingleDigits.Length);
					tmpSingleDigits2[index] = RandomUtil.GetRandom().Next(0, 10);
					rnd = RandomUtil.FromDigits(tmpSingleDigits2);
				} while(Targets.Contains(rnd));

				Targets[i] = rnd;
				this.Items().Add(new ActionItem(RandomUtil.FormatDigits(rnd), Buttons[i]));
			}

			this.SetModel(new ActionContent());
		}

		public override void SetValue(int index)
		{
			NumberQuiz.SearchState state = new NumberQuiz.SearchState();
			state.Owner = this;

			switch(index)
			{
				case 0:
					state.RequireDifferenceCheck = false;
					state.RequireSumCheck = false;
					break;
				case 1:
				default:
					state.RequireDifferenceCheck = true;
					state.RequireSumCheck = false;
					break;
				case 2:
					state.RequireDifferenceCheck = true;
					state.RequireSumCheck = true;
					break;
			}

			int answer = Rand.Pick();
			((Stopwatch<ActionContent>)this).Model().Action(Buttons[answer]);// the success answer;
			state.Mode = Operations.Next();
			state.Target = Targets[answer];
			state.Pair = RandomUtil.MakeUnorderedPair<int, int>(0, 0);
			RandomUtil.RetryWhile<RandomUtil.UnorderedPair<int, int>>(new Func<RandomUtil.UnorderedPair<int, int>>(state.Search), new Func<RandomUtil.UnorderedPair<int, int>, bool>(state.IsNew), 20);
			History.Add(state.Pair);

			if(state.Mode == OperationKind.Subtract)
			{
				((Stopwatch<ActionContent>)this).Model().Content(string.Format(StringTable.SumOfFormat(), RandomUtil.FormatDigits(state.Pair.First), RandomUtil.FormatDigits(state.Pair.Second)));
				return;
			}

			((Stopwatch<ActionContent>)this).Model().Content(string.Format(StringTable.DifferenceOfFormat(), RandomUtil.FormatDigits(state.Pair.First), RandomUtil.FormatDigits(state.Pair.Second)));
		}

		#endregion

		private sealed class SearchState
		{
			public OperationKind Mode;
			public RandomUtil.UnorderedPair<int, int> Pair;
			public int Target;
			public bool RequireDifferenceCheck;
			public bool RequireSumCheck;
			public NumberQuiz Owner;

			public RandomUtil.UnorderedPair<int, int> Search()
			{
				if(Mode == OperationKind.Subtract)
				{
					for(;;)
					{
						// Subtract mode splits Target into two addends: the first in
						// 10000..Target-10001 and the second the rest, for example 45678 as 12345
						// and 33333. RequireDifferenceCheck decides whether HasCarry must be true
						// or false.
						Pair.First = RandomUtil.GetRandom().Next(10000, Target - 10000);
						Pair.Second = Target - Pair.First;

						bool b1 = RandomUtil.HasCarry(Pair.First, Pair.Second);

						if(RequireDifferenceCheck)
						{
							if(b1)
							{
								break;
							}
							continue;
						}

						if(!b1)
						{
							break;
						}
					}
				}
				else
				{
					for(;;)
					{
						// Otherwise the first operand lies in min(Target+10000, 90000)..99999 and
						// the second is First - Target. For Target 85000 the floor is 90000, so
						// the second can fall below 10000. RequireSumCheck governs HasLowerDigit
						// here.
						Pair.First = RandomUtil.GetRandom().Next(Math.Min(Target + 10000, 90000), 100000);
						Pair.Second = Pair.First - Target;

						bool b1 = RandomUtil.HasLowerDigit(Pair.First, Pair.Second);

						if(RequireSumCheck)
						{
							if(b1)
							{
								break;
							}
							continue;
						}

						if(!b1)
						{
							break;
						}
					}
				}

				return Pair;
			}

			public bool IsNew(RandomUtil.UnorderedPair<int, int> pair)
			{
				return Owner.History.Contains(pair);
			}
		}

		private enum OperationKind
		{
			Subtract = 0,
			Add2 = 1
		}
	}
}
