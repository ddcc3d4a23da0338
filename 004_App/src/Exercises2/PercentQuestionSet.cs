/*
 * Asks whether a given number is below, above or equal to a percent of a base, using three
 * patterns as the choices. Each level builder fixes the kind with kindSelector, fills percent,
 * base and answer into a PercentState, and redraws while usedStates already holds an equal state.
 * SetValue then sets the expected pattern and question text on a single ActionContent, which it
 * creates once and reuses. RecordAnswers updates the attempt and result counts and reports wins
 * and losses to range, and Start asks range for the level.
 */
namespace Exercises2
{
	using App.Strings;
	using Core2;
	using Game;
	using NumberWords;
	using System;
	using System.Collections.Generic;

	internal class PercentQuestionSet
		: CoreNestedSelector, ICounter
	{
		private const int KindBelow = 0;
		private const int KindAbove = 1;
		private const int KindEqual = 2;

		/// <summary>
		/// patterns[0] is above, [1] is below and [2] is equal, while the items are listed below,
		/// above, equal. Each item keeps its own pattern, so the two orders do not need to match.
		/// </summary>
		private readonly Pattern abovePattern;
		private readonly Pattern belowPattern;
		private readonly Pattern equalPattern;

		private WeightedSelector kindSelector;
		private BoundedList<PercentState> usedStates;

		public PercentQuestionSet()
		{
			category = StringTable.PercentCategory();
			leafName = StringTable.PercentName();

			Pattern[] patterns = ActionPicker.PickPatterns(3);
			abovePattern = patterns[0];
			belowPattern = patterns[1];
			equalPattern = patterns[2];

			range = new AdaptiveLevel(maximum, minimum);
			kindSelector = new WeightedSelector(3);

			SetItems(new List<ActionItem>());
			Items().Add(new ActionItem(StringTable.BelowLabel(), belowPattern));
			Items().Add(new ActionItem(StringTable.AboveLabel(), abovePattern));
			Items().Add(new ActionItem(StringTable.EqualLabel(), equalPattern));

			usedStates = new BoundedList<PercentState>(5);
		}

		public override void SetValue(int level)
		{
			if (((Stopwatch<ActionContent>)this).Model() == null)
			{
				SetModel(new ActionContent());
			}

			PercentState state;
			if (level == 0)
			{
				state = CreateTenPercentState();
			}
			else if (level == 1)
			{
				state = CreateQuarterOrHalfState();
			}
			else
			{
				state = CreateMixedState();
			}

			if (state.Kind == KindAbove)
			{
				((Stopwatch<ActionContent>)this).Model().Action(abovePattern);
			}
			else if (state.Kind == KindBelow)
			{
				((Stopwatch<ActionContent>)this).Model().Action(belowPattern);
			}
			else
			{
				((Stopwatch<ActionContent>)this).Model().Action(equalPattern);
			}
			((Stopwatch<ActionContent>)this).Model().Content(FormatQuestion(state.Percent, state.Base, state.Answer));
		}

		private PercentState CreateTenPercentState()
		{
			// The kind is chosen before the loop and kept, so a redraw only changes base and
			// answer.
			PercentState state = default(PercentState);
			state.Percent = 10;
			state.Kind = kindSelector.Pick();

			do
			{
				state = CompleteState(state, 1);
			} while (usedStates.Contains(state));
			usedStates.Add(state);

			return state;
		}

		private PercentState CompleteState(PercentState state, int divisor)
		{
			// Bases are a digit from 1 to 9 times 10 or 100, so they range over 10 to 90 or 100 to
			// 900.
			int[] multipliers = new int[] { 10, 100 };

			int digit;
			// Redraws until the base divides by divisor and, for below, the amount is not 1. For
			// example, 10% of 10 is 1, and a below answer would then have to be 0.
			do
			{
				digit = RandomUtil.GetRandom().Next(1, 10);
				state.Base = digit * RandomUtil.RandomItem<int>(multipliers);
			} while (state.Base % divisor != 0 || (state.Kind == KindBelow && state.ComputeAmount() == 1));

			int amount = state.ComputeAmount();
			int offset;
			// For bases of 100 or more, the offsets are 5% or 10% of the amount, truncated. With
			// 10% of 300, the amount is 30 and the offset is 1 or 3.
			decimal[] fractions = new decimal[] { 0.05m * amount, 0.1m * amount };
			if (state.Kind == KindBelow)
			{
				// Redraws until the offset is positive and the answer lands strictly between 0 and
				// amount. The above branch only needs a positive offset.
				do
				{
					offset = PickOffset(state.Base, digit, fractions);
					state.Answer = amount - offset;
				} while (offset == 0 || state.Answer <= 0 || amount <= state.Answer);
			}
			else if (state.Kind == KindAbove)
			{
				do
				{
					offset = PickOffset(state.Base, digit, fractions);
					state.Answer = amount + offset;
				} while (offset == 0 || state.Answer <= 0 || amount >= state.Answer);
			}
			else
			{
				state.Answer = amount;
			}
			return state;
		}

		private int PickOffset(int baseValue, int digit, decimal[] fractions)
		{
			int offset;
			// Small bases take an offset from 1 to digit, or from 1 to 9 when digit is 1. For 25%
			// of 40 (digit 4), the offset is 1 to 4.
			if (baseValue < 100)
			{
				if (digit > 1)
				{
					offset = RandomUtil.GetRandom().Next(1, digit + 1);
				}
				else
				{
					offset = RandomUtil.GetRandom().Next(1, 10);
				}
			}
			else
			{
				offset = (int)RandomUtil.RandomItem<decimal>(fractions);
			}
			return offset;
		}

		private PercentState CreateQuarterOrHalfState()
		{
			PercentState state = default(PercentState);
			state.Kind = kindSelector.Pick();

			do
			{
				int divisor;
				// 25% needs a base divisible by 4 and 50% needs one divisible by 2. Quarter bases
				// drawn from tens are therefore 20, 40, 60 or 80.
				if (RandomUtil.NextBool())
				{
					state.Percent = 25;
					divisor = 4;
				}
				else
				{
					state.Percent = 50;
					divisor = 2;
				}

				state = CompleteState(state, divisor);
			} while (usedStates.Contains(state));
			usedStates.Add(state);

			return state;
		}

		private PercentState CreateMixedState()
		{
			PercentState state = default(PercentState);
			state.Kind = kindSelector.Pick();

			do
			{
				state = CompleteMixedState(state);
			} while (usedStates.Contains(state) || state.Answer <= 0);
			usedStates.Add(state);

			return state;
		}

		private PercentState CompleteMixedState(PercentState state)
		{
			int maxOffset;
			if (RandomUtil.NextBool())
			{
				maxOffset = 5;
				state.Percent = 20;
				// 20% of these bases is 1 to 5. 75% of the other list is 3, 6, 12, 15 or 18.
				state.Base = RandomUtil.RandomItem<int>(new int[] { 5, 10, 15, 20, 25 });
			}
			else
			{
				maxOffset = 4;
				state.Percent = 75;
				state.Base = RandomUtil.RandomItem<int>(new int[] { 4, 8, 16, 20, 24 });
			}

			int amount = state.ComputeAmount();
			// Next's upper bound is exclusive, so the offset is 1-4 for 20% and 1-3 for 75%;
			// amounts are at least 1 and 3, so a below answer can reach 0 or less, which
			// CreateMixedState redraws.
			int offset = RandomUtil.GetRandom().Next(1, maxOffset);
			if (state.Kind == KindBelow)
			{
				state.Answer = amount - offset;
			}
			else if (state.Kind == KindAbove)
			{
				state.Answer = amount + offset;
			}
			else
			{
				state.Answer = amount;
			}
			return state;
		}

		public override void Start()
		{
			SetValue(range.GetLevel());
		}

		/// <summary>
		/// Attempts always go up by one. A correct or a partial answer counts as a win and
		/// increments its own counter; anything else counts as a loss.
		/// </summary>
		public override void RecordAnswers(bool correct, bool partial)
		{
			int steps = Attempts();
			((Stopwatch<ActionContent>)this).SetAttempts(steps + 1);
			if (correct)
			{
				range.RecordWin();
				steps = ((TimedActivity<ActionContent>)this).PrimaryCount();
				((TimedActivity<ActionContent>)this).SetPrimaryCount(steps + 1);
				return;
			}
			if (partial)
			{
				range.RecordWin();
				steps = ((TimedActivity<ActionContent>)this).SecondaryCount();
				SetSecondaryCount(steps + 1);
				return;
			}
			range.RecordLoss();
		}

		[MethodMarker]
		protected virtual string FormatQuestion(decimal percent, decimal baseValue, int answer)
		{
			return string.Format(StringTable.PercentQuestionFormat(), percent, baseValue, answer);
		}

		/// <summary>
		/// Equals and GetHashCode use only Percent and Base, so usedStates treats states with the
		/// same pair as repeats whatever their kind or answer.
		/// </summary>
		private struct PercentState
		{
			public int Percent;
			public int Base;
			public int Answer;
			public int Kind;

			public int ComputeAmount()
			{
				// Decimal math truncated to int: 75% of 4 gives 3 and 10% of 10 gives 1.
				return (int)((decimal)Percent / 100m * Base);
			}

			public override int GetHashCode()
			{
				return (17 * 31 + Percent) * 31 + Base;
			}

			public override bool Equals(object obj)
			{
				if (!(obj is PercentState))
				{
					return false;
				}
				PercentState other = (PercentState)obj;
				return Percent == other.Percent && Base == other.Base;
			}
		}
	}
}
