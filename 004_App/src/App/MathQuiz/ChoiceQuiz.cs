/*
 * Builds addition and subtraction items that pair a random number from 1000 to 999999 with itself
 * plus 1000, 10000 or 100000, redrawn while HasCarry reports a carry. The three choices made in
 * the constructor are labelled with those three step sizes. SetValue maps the index to one of
 * three builders. Each builder redraws through RandomAdd until the result differs from the current
 * model, then scales it and sets the maximum.
 */
using App.Strings;
using Core2;
using Game;
using NumberWords;

namespace App.MathQuiz
{
	class ChoiceQuiz : ExerciseBase, ICounter
	{
		/// <summary>
		/// Picks 0, 1 or 2 in RandomAdd; the pick sets the added power of ten and is also stored
		/// through Duration.
		/// </summary>
		private WeightedSelector Order;

		public ChoiceQuiz()
		{
			Category = StringTable.AddSubtractCategory();
			Title2 = StringTable.ChoiceQuizTitle();
			Pacer = new AdaptiveLevel(Stage, Tier);
			((ChoiceGroup)this).Choices().Add(new Core2.Choice(RandomUtil.FormatDigits(1000), 0));
			((ChoiceGroup)this).Choices().Add(new Core2.Choice(RandomUtil.FormatDigits(10000), 1));
			((ChoiceGroup)this).Choices().Add(new Core2.Choice(RandomUtil.FormatDigits(100000), 2));
			Order = new WeightedSelector(3);
			this.SetMaximum(4f);
			((ChoiceGroup)this).AssignValue(3);
		}

		/// <summary>
		/// Indices other than 0 and 1 fall through to SmallAdd. The weight scaling runs after
		/// SetModel, so it applies to the newly built settings.
		/// </summary>
		public override void SetValue(int index)
		{
			if(index == 0)
			{
				this.SetModel(this.GrandAdd());
			}
			else if(index == 1)
			{
				this.SetModel(this.MediumAdd());
			}
			else
			{
				this.SetModel(this.SmallAdd());
			}

			((Stopwatch<TweenSettings>)this).Model().Scale(this.ComputeWeight(index));
		}

		/// <summary>
		/// Large Add.
		/// </summary>
		private TweenSettings GrandAdd()
		{
			TweenSettings settings;

			do
			{
				settings = this.RandomAdd();
			} while(settings == ((Stopwatch<TweenSettings>)this).Model());

			settings.Scale(10f);
			this.SetMaximum(4f);

			return settings;
		}

		/// <summary>
		/// Medium Add.
		/// </summary>
		private TweenSettings MediumAdd()
		{
			TweenSettings settings;

			do
			{
				settings = this.RandomAdd();
			} while(settings == ((Stopwatch<TweenSettings>)this).Model());

			settings.Scale(7f);
			this.SetMaximum(4f);

			return settings;
		}

		/// <summary>
		/// Small Add.
		/// </summary>
		private TweenSettings SmallAdd()
		{
			TweenSettings settings;

			do
			{
				settings = this.RandomAdd();
			} while(settings == ((Stopwatch<TweenSettings>)this).Model());

			settings.Scale(6f);
			this.SetMaximum(3f);

			return settings;
		}

		/// <summary>
		/// Example: a pick of 1 adds 10000, so a drawn 23456 yields 33456 if HasCarry reports no
		/// carry. The text then holds 23456 and 33456, as a sum or, on a coin flip, as a
		/// difference.
		/// </summary>
		private TweenSettings RandomAdd()
		{
			int num3 = Order.Pick();
			int num = 0;
			int num2 = RandomUtil.GetRandom().Next(1000, 1000000);
			if(num3 == 0)
			{
				num = 1000;
			}
			else if(num3 == 1)
			{
				num = 10000;
			}
			else if(num3 == 2)
			{
				num = 100000;
			}
			while(RandomUtil.HasCarry(num2, num))
			{
				num2 = RandomUtil.GetRandom().Next(1000, 1000000);
			}
			int num4 = num2 + num;
			TweenSettings settings = new TweenSettings();
			if(RandomUtil.NextBool())
			{
				settings.Content(this.FormatSum(num2, num4));
			}
			else
			{
				settings.Content(this.FormatDifference(num2, num4));
			}
			settings.Duration(num3);
			settings.Delay(Pool.Pick());
			settings.Ease(Deck.Next());
			return settings;
		}

		[MethodMarker]
		protected virtual string FormatSum(int n1, int n2)
		{
			return RandomUtil.FormatDigits(n1) + StringTable.SumSeparator() + RandomUtil.FormatDigits(n2);
		}

		[MethodMarker]
		protected virtual string FormatDifference(int n1, int n2) {
			return StringTable.DifferencePrefix() + RandomUtil.FormatDigits(n1) + StringTable.DifferenceSeparator() + RandomUtil.FormatDigits(n2);
		}
	}
}
