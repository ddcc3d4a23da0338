/*
 * Shows a fraction equal to 25%, 50% or 75% and asks the player to pick that percent from three
 * choices. The constructor shuffles the percents once and gives each choice its array position as
 * its id. Each builder stores the picked index with Duration, so the question carries the id of
 * its matching choice. SetValue picks the builder by level, sets Scale and SetMaximum for that
 * level, and adds an extra Scale(0.5f) on the first run.
 */
namespace Exercises2
{
	using App.Strings;
	using Core2;
	using Game;
	using NumberWords;
	using System.Collections.Generic;

	internal class FractionQuestionSet
		: ExerciseBase, ICounter
	{
		private WeightedSelector percentSelector;
		private int[] percents;
		private Dictionary<int, KeyValuePair<int, int>> fractions;

		public FractionQuestionSet()
		{
			Category = StringTable.FractionCategory();
			Title2 = StringTable.FractionName();

			Pacer = new AdaptiveLevel(Stage, Tier);

			percents = new int[] { 25, 50, 75 };
			fractions = new Dictionary<int, KeyValuePair<int, int>>();
			fractions[25] = new KeyValuePair<int, int>(1, 4);
			fractions[50] = new KeyValuePair<int, int>(1, 2);
			fractions[75] = new KeyValuePair<int, int>(3, 4);
			// Because the shuffle happens before the choices are added, the index-to-percent
			// mapping varies per instance. Builders must therefore go through percents[index] and
			// not assume a fixed order.
			RandomUtil.Shuffle<int>(percents);
			for (int i = 0; i < percents.Length; i++)
			{
				((ChoiceGroup)this).Choices().Add(new Choice(percents[i] + StringTable.PercentSign(), i));
			}

			percentSelector = new WeightedSelector(percents.Length);
		}

		public override void SetValue(int level)
		{
			TweenSettings previous = ((Stopwatch<TweenSettings>)this).Model();
			// Regenerates while the new model compares equal, by ==, to the model that was set
			// before the call.
			do
			{
				if (level == 0)
				{
					SetModel(CreateSmallFactorQuestion());
					((Stopwatch<TweenSettings>)this).Model().Scale(10f);
					SetMaximum(4f);
				}
				else if (level == 1)
				{
					SetModel(CreateMediumFactorQuestion());
					((Stopwatch<TweenSettings>)this).Model().Scale(7f);
					SetMaximum(4f);
				}
				else
				{
					SetModel(CreateLargeFactorQuestion());
					((Stopwatch<TweenSettings>)this).Model().Scale(6f);
					SetMaximum(3f);
				}
			} while (previous == ((Stopwatch<TweenSettings>)this).Model());

			// FirstRun is cleared here, so the extra Scale(0.5f) applies only to the first
			// question.
			if (FirstRun)
			{
				((Stopwatch<TweenSettings>)this).Model().Scale(0.5f);
				FirstRun = false;
			}
			((Stopwatch<TweenSettings>)this).Model().Delay(Pool.Pick());
			((Stopwatch<TweenSettings>)this).Model().Ease(Deck.Next());
		}

		private TweenSettings CreateSmallFactorQuestion()
		{
			TweenSettings settings = new TweenSettings();
			int index = percentSelector.Pick();
			KeyValuePair<int, int> fraction = fractions[percents[index]];
			// Factor is 1 or 2. With percents shuffled to {75, 25, 50}, index 1 and factor 2 show
			// 2/8 and store Duration 1, which is the id of the 25% choice.
			int factor = RandomUtil.GetRandom().Next(1, 3);
			settings.Duration(index);
			settings.Content(FormatFraction(fraction.Key * factor, fraction.Value * factor));
			return settings;
		}

		private TweenSettings CreateMediumFactorQuestion()
		{
			TweenSettings settings = new TweenSettings();
			int index = percentSelector.Pick();
			KeyValuePair<int, int> fraction = fractions[percents[index]];
			// The medium level uses factors 2 or 3 and the large level uses 2 to 4, so only level
			// 0 can show the unscaled fraction.
			int factor = RandomUtil.GetRandom().Next(2, 4);
			settings.Duration(index);
			settings.Content(FormatFraction(fraction.Key * factor, fraction.Value * factor));
			return settings;
		}

		private TweenSettings CreateLargeFactorQuestion()
		{
			TweenSettings settings = new TweenSettings();
			int index = percentSelector.Pick();
			KeyValuePair<int, int> fraction = fractions[percents[index]];
			int factor = RandomUtil.GetRandom().Next(2, 5);
			settings.Duration(index);
			settings.Content(FormatFraction(fraction.Key * factor, fraction.Value * factor));
			return settings;
		}

		[MethodMarker]
		protected virtual string FormatFraction(int numerator, int denominator)
		{
			return string.Format(StringTable.FractionFormat(), numerator, denominator);
		}
	}
}
