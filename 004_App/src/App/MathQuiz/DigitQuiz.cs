/*
 * Poses division-check items: a divisor is taken from three distinct values between 2 and 9 and
 * multiplied by a random multiple, and the multiple and product are formatted into a sentence. The
 * constructor draws the three divisors into the static Divider array and shows them as choices, so
 * every instance shares the array the last constructor filled. SetValue builds the item at a scale
 * chosen by index and halves that scale once on the first run.
 */
using App.Strings;
using Core2;
using Game;
using NumberWords;

namespace App.MathQuiz
{
	class DigitQuiz : ExerciseBase, ICounter
	{
		private WeightedSelector Order;
		private static readonly int[] integers = new int[]{ 2, 3, 4, 5, 6, 7, 8, 9 };

		public DigitQuiz()
		{
			Category = StringTable.MultiplyDivideCategory();
			Title2 = StringTable.DigitQuizTitle();
			Pacer = new AdaptiveLevel(Stage, Tier);
			do
			{
				Divider[0] = RandomUtil.RandomItem<int>(integers);
				Divider[1] = RandomUtil.RandomItem<int>(integers);
			} while(Divider[1] == Divider[0]);
			do
			{
				Divider[2] = RandomUtil.RandomItem<int>(integers);
			} while(Divider[2] == Divider[0] || Divider[2] == Divider[1]);
			((ChoiceGroup)this).Choices().Add(new Core2.Choice(Divider[0].ToString(), 0));
			((ChoiceGroup)this).Choices().Add(new Core2.Choice(Divider[1].ToString(), 1));
			((ChoiceGroup)this).Choices().Add(new Core2.Choice(Divider[2].ToString(), 2));
			Order = new WeightedSelector(3);
			this.SetMaximum(4f);
		}

		public override void SetValue(int index)
		{
			if(index == 0)
			{
				this.SetModel(this.GrandDivision());
			}
			else if(index == 1)
			{
				this.SetModel(this.MediumDivision());
			}
			else
			{
				this.SetModel(this.SmallDivision());
			}

			// FirstRun is cleared here, so the 0.5 scale is applied only to the first item.
			if(FirstRun)
			{
				((Stopwatch<TweenSettings>)this).Model().Scale(0.5f);
				FirstRun = false;
			}
		}

		/// <summary>
		/// Large division.
		/// </summary>
		private TweenSettings GrandDivision()
		{
			TweenSettings settings = new TweenSettings();
			// The same settings object is refilled until == reports that it differs from the
			// current model.
			do
			{
				this.Fill(settings, Divider);
			} while(settings == ((Stopwatch<TweenSettings>)this).Model());

			settings.Scale(10f);
			this.SetMaximum(4f);
			return settings;
		}

		/// <summary>
		/// Medium division.
		/// </summary>
		private TweenSettings MediumDivision()
		{
			TweenSettings settings = new TweenSettings();
			do
			{
				this.Fill(settings, Divider);
			} while(settings == ((Stopwatch<TweenSettings>)this).Model());

			settings.Scale(7f);
			this.SetMaximum(4f);
			return settings;
		}

		/// <summary>
		/// Small division.
		/// </summary>
		private TweenSettings SmallDivision()
		{
			TweenSettings settings = new TweenSettings();
			do
			{
				this.Fill(settings, Divider);
			} while(settings == ((Stopwatch<TweenSettings>)this).Model());

			settings.Scale(6f);
			this.SetMaximum(3f);
			return settings;
		}

		private void Fill(TweenSettings settings, int[] numbers)
		{
			int Index = Order.Pick();
			int index = numbers[Index];
			// The multiple runs from 10 up to 1000/divisor - 1, which keeps the dividend below
			// 1000. For divisor 7 that is 10..141, and multiple 25 gives 175.
			int multiple = RandomUtil.GetRandom().Next(10, 1000 / index);
			int dividend = multiple * index;

			settings.Content(this.FormatPair(multiple, dividend));
			settings.Delay(Pool.Pick());
			// The picked position, not the divisor, is stored as the duration.
			settings.Duration(Index);
			settings.Ease(Deck.Next());
		}

		protected string FormatPair(int n1, int n2)
		{
			return string.Format(StringTable.DivisionCheckFormat(), new object[]
			{
				n1,
				n2,
				ExpressionFormatter.GetInstance().timesSymbol,
				ExpressionFormatter.GetInstance().blankSymbol
			});
		}

		private static readonly int[] Divider = new int[3];
	}
}
