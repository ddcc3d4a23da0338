/*
 * Shows a number together with that number plus 1000, 10000 or 100000, and asks which of the three
 * step values separates them. Choice ids 0, 1 and 2 match the index that CreateQuestion stores
 * with Duration. SetValue then adds level-dependent tween values on top.
 */
namespace Exercises2
{
	using App.Strings;
	using Core2;
	using Game;
	using NumberWords;

	internal class ScaleComparisonQuestionSet
		: ExerciseBase
	{
		private WeightedSelector stepSelector;

		public ScaleComparisonQuestionSet()
		{
			Category = StringTable.ScaleCategory();
			Title2 = StringTable.ScaleName();

			Pacer = new AdaptiveLevel(Stage, Tier);

			((ChoiceGroup)this).Choices().Add(new Choice(RandomUtil.FormatDigits(1000), 0));
			((ChoiceGroup)this).Choices().Add(new Choice(RandomUtil.FormatDigits(10000), 1));
			((ChoiceGroup)this).Choices().Add(new Choice(RandomUtil.FormatDigits(100000), 2));

			stepSelector = new WeightedSelector(3);
		}

		/// <summary>
		/// Every level builds the question the same way, so the level only changes the Scale and
		/// SetMaximum values. The Ease and Delay set here replace the ones CreateQuestion assigned.
		/// </summary>
		public override void SetValue(int level)
		{
			if (level == 0)
			{
				SetModel(CreateQuestion());
			}
			else if (level == 1)
			{
				SetModel(CreateQuestion());
			}
			else
			{
				SetModel(CreateQuestion());
			}
			((Stopwatch<TweenSettings>)this).Model().Ease(Deck.Next());
			((Stopwatch<TweenSettings>)this).Model().Delay(Pool.Pick());
			((Stopwatch<TweenSettings>)this).Model().Scale(ComputeWeight(level));
			SetMaximum(ExerciseBase.Model(level));
		}

		private TweenSettings CreateQuestion()
		{
			int index = stepSelector.Pick();
			int step = 0;
			// Index 1 with number 23456 gives step 10000 and sum 33456, shown in sum or difference
			// form. It stores Duration 1, which is the id of the 10,000 choice.
			int number = RandomUtil.GetRandom().Next(1000, 1000000);
			if (index == 0)
			{
				step = 1000;
			}
			else if (index == 1)
			{
				step = 10000;
			}
			else if (index == 2)
			{
				step = 100000;
			}
			while (RandomUtil.HasCarry(number, step))
			{
				number = RandomUtil.GetRandom().Next(1000, 1000000);
			}

			int sum = number + step;
			TweenSettings settings = new TweenSettings();
			if (RandomUtil.NextBool())
			{
				settings.Content(FormatSum(number, sum));
			}
			else
			{
				settings.Content(FormatDifference(number, sum));
			}
			settings.Duration(index);
			settings.Delay(RandomUtil.GetRandom().Next(0, 3));
			settings.Ease(Deck.Next());
			return settings;
		}

		[MethodMarker]
		protected virtual string FormatSum(int number, int sum)
		{
			return RandomUtil.FormatDigits(number) + StringTable.PlusSign() + RandomUtil.FormatDigits(sum);
		}

		[MethodMarker]
		protected virtual string FormatDifference(int number, int sum)
		{
			return StringTable.DifferencePrefix() + RandomUtil.FormatDigits(number) + StringTable.DifferenceSeparator() + RandomUtil.FormatDigits(sum);
		}
	}
}
