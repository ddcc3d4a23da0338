/*
 * Stores the choices of a counted activity together with an integer Value and a float Maximum,
 * which subclasses set through protected-internal setters. The float constants are fixed numbers
 * shared by every subclass.
 */
using System.Collections.Generic;
using System.Diagnostics;
using NumberWords;

namespace Core2
{
	abstract class ChoiceGroup : Game.CountedActivity<TweenSettings>
	{
		private readonly IList<Choice> choices;
		public int Value { get; protected set; }
		public float Maximum { get; protected set; }

		public IList<Choice> Choices()
		{
			return choices;
		}

		protected internal void SetMaximum(float value)
		{
			Maximum = value;
		}

		protected internal void AssignValue(int value)
		{
			Value = value;
		}

		public const float MinWeight = 4;
		public const float MaxWeight = 7;
		public const float InitialWeight = 4;
		public const float MaxScore = 10;
		public const float Threshold = 3;
		public const float Limit2 = 6;
		public const float Step = 0.5f;

		public ChoiceGroup()
		{
			choices = new List<Choice>();
		}
	}

	/// <summary>
	/// Index must be unique within a group, because the report writer finds a choice with Single on
	/// Index.
	/// </summary>
	[DebuggerDisplay("{Index}={Text}")]
	class Choice
	{
		public string Text { get; set; }
		public int Index { get; set; }

		public Choice()
		{
		}

		public Choice(string text, int index)
		{
			this.Text = text;
			this.Index = index;
		}
	}
}
