/*
 * Writes a UTF-16 text report of the catalog: one banner for each grade, then for each of its
 * themes, then for each item. For each item it prints a header and then a dump chosen by the
 * item's Phase. Every dump runs the item's Start action up to m_ItemsPerType times and prints the
 * model each run produces. Items that implement ICounter are sampled once for each level from 0
 * through HighestLevel. ShuffledCycle<T> hands out enum values in shuffled rounds and refuses
 * values picked recently.
 */
using System;
using System.Linq;
using App.Strings;
using Core;
using NumberWords;

namespace Core2
{
	// =====================================================================================================================
	class ReportWriter
	{
		/// <summary>
		/// Number of samples written for each item, or for each level of a counted item. With zero
		/// or less, only headers and choice lists are written.
		/// </summary>
		private readonly int m_ItemsPerType;
		private readonly bool m_Extended;

		public ReportWriter(int itemsPerType, bool extended)
		{
			m_ItemsPerType = itemsPerType;
			m_Extended = extended;
		}

		// =============================================================================================================

		public void Write(string path)
		{
			Save(path);
		}

		// =============================================================================================================

		void Save(string path)
		{
			// This text is centred in the top banner of the report.
			string statement = string.Format(StringTable.Text334(), StringTable.Text335());

			Grade[] grades = ItemRegistry.GetCatalog().GetCategories();

			// FileMode.Create truncates an existing file. Encoding.Unicode writes UTF-16, and
			// disposing the writer also closes the FileStream.
			using (var stream = new global::System.IO.StreamWriter(
				new global::System.IO.FileStream(path, global::System.IO.FileMode.Create),
				global::System.Text.Encoding.Unicode))
			{
				stream.WriteLine(Compose(statement));
				foreach (Grade grade in grades)
				{
					Save(stream, grade);
				}
			}
		}

		/// <summary>
		/// 80 '=' characters, the same fixed width that Decorate centres text into.
		/// </summary>
		static readonly string Separator = new string('=', 80);

		/// <summary>
		/// Each AppendLine ends its line, so the text returned already ends with a newline.
		/// WriteLine then adds another, which leaves a blank line after every banner.
		/// </summary>
		static string Compose(string middle, bool above = true, bool under = true)
		{
			var result = new global::System.Text.StringBuilder((Separator.Length + Environment.NewLine.Length) * 3);
			if (above)
			{
				result.AppendLine(Separator);
			}
			result.AppendLine(Decorate(middle));
			if (under)
			{
				result.AppendLine(Separator);
			}
			return result.ToString();
		}

		static string Decorate(string middle)
		{
			int middleLength = middle.Length;
			// rest is the number of '=' left after the text and its two spaces, and the rounded-up
			// half goes before the text. Example: text of 11 characters gives rest 67, with 34
			// signs before and 33 after. Text longer than 78 characters makes the counts negative,
			// and new string throws.
			int rest = (80 - middleLength - 2);
			int decoratorRight = (int)global::System.Math.Ceiling(rest / 2.0);
			int decoratorLeft = rest - decoratorRight;
			var result = new global::System.Text.StringBuilder(80);
			result.Append(new string('=', decoratorRight));
			result.Append(' ');
			result.Append(middle);
			result.Append(' ');
			result.Append(new string('=', decoratorLeft));
			return result.ToString();
		}

		void Save(global::System.IO.StreamWriter writer, Grade grade)
		{
			writer.WriteLine(Compose(grade.Label, above: true, under: true));
			writer.WriteLine();

			// grade.Count() is enumerated as the grade's MasterTheme list.
			foreach (MasterTheme theme in grade.Count())
			{
				Save(writer, theme);
			}
		}

		void Save(global::System.IO.StreamWriter writer, MasterTheme course)
		{
			// The theme banner uses the value of course.Count() as its title.
			writer.WriteLine(Compose(course.Count(), above: true, under: true));
			writer.WriteLine();
			foreach (IDescribedItem ware in course.games)
			{
				// Descriptor() picks the dump format, and the cast requires every item to be both
				// IDescribedItem and ITimedItem.
				Save(writer, (ITimedItem)ware, ware.Descriptor());
			}
		}

		string FormatHeader(ITimedItem ware, Phase type)
		{
			var course = (IDescribedItem)ware;
			return Compose(string.Format(StringTable.Text340(), ModeConverter.ToText(type), course.Caption(), course.Label()), above: true, under: true);
		}

		void Save(global::System.IO.StreamWriter stream, ITimedItem ware, Phase type)
		{
			stream.WriteLine(this.FormatHeader(ware, type));
			stream.WriteLine();
			// Each Phase is tied to one concrete type, and a mismatched item throws
			// InvalidCastException. A Phase not listed gets only its header and a blank line.
			switch (type)
			{
				case Phase.Active:
					Save(stream, (QuizScreenBase)ware);
					break;
				case Phase.Paused:
					Save(stream, (ResultScreenBase)ware);
					break;
				case Phase.Resumed:
					Save(stream, (ChoiceGroup)ware);
					break;
				case Phase.Failed:
					Save(stream, (Question)ware);
					break;
				case Phase.Completed:
					Save(stream, (ActionPicker)ware);
					break;
				case Phase.Exited:
					Save(stream, (ChoiceQuizBase)ware);
					break;
			}
			stream.WriteLine();
		}

		/// <summary>
		/// With HighestLevel 2, indexes 0, 1 and 2 get named labels. With HighestLevel 1, indexes 0 and 1 do. Any
		/// other case falls back to a numbered "index of HighestLevel" label.
		/// </summary>
		static string DescribeIndex(int index, ICounter ask)
		{
			if ((ask.HighestLevel() == 2) && (index <= ask.HighestLevel()))
			{
				if (index == 0)
				{
					return StringTable.Text341();
				}
				else if (index == 1)
				{
					return StringTable.Text342();
				}
				else
				{
					return StringTable.Text343();
				}
			}
			else if ((ask.HighestLevel() == 1) && (index <= ask.HighestLevel()))
			{
				if (index == 0)
				{
					return StringTable.Text342();
				}
				else
				{
					return StringTable.Text343();
				}
			}
			else
			{
				// Example: index 3 with HighestLevel 5 falls through to here and is formatted with
				// 3 and 5.
				return string.Format(StringTable.Text344(), index, ask.HighestLevel());
			}
		}

		/// <summary>
		/// A counted item gets one section per value from 0 to HighestLevel inclusive. The action passed
		/// to save sets Value to i for that section. Other items use the given next action
		/// unchanged.
		/// </summary>
		void Save<T>(
			global::System.IO.StreamWriter stream,
			T ask,
			global::System.Action<global::System.IO.StreamWriter, T, global::System.Action> save,
			global::System.Action next)
		{
			// save is one of the per-type sampling overloads, passed as a method group. For a
			// counted item, next (the item's Start) is not passed on: each sample only calls
			// SetValue(i) and then reads the model.
			if (ask is ICounter labeled)
			{
				for (int i = 0; i <= labeled.HighestLevel(); i++)
				{
					if (i != 0)
					{
						stream.WriteLine();
					}

					stream.WriteLine(Decorate(DescribeIndex(i, labeled)));

					// The lambda captures the loop variable i. It still sees the right level,
					// because save runs it within this same iteration.
					save(stream, ask, () => { labeled.SetValue(i); });
				}
			}
			else
			{
				save(stream, ask, next);
			}
		}

		void Save(global::System.IO.StreamWriter stream, ChoiceGroup ask)
		{
			// Guarda en 'stream' un volcado de 'ask', lo más completo posible.

			stream.WriteLine(StringTable.Text345());
			// The choice texts are listed before the samples, one per line.
			foreach (var answer in ask.Choices())
			{
				stream.WriteLine(answer.Text);
			}
			stream.WriteLine();

			Save(stream, ask, this.Save, ask.Start);
		}

		void Save(global::System.IO.StreamWriter stream, ChoiceGroup ask, global::System.Action next)
		{
			// Each pass runs next to produce a new model and then prints it. If next throws, the
			// message is written and sampling of this item stops, but the report goes on with the
			// next item.
			for (int i = 0; i < m_ItemsPerType; i++)
			{
				global::System.Action generate = delegate ()
				{
					next();
				};

				try
				{
					generate();
				}
				catch (Exception ex)
				{
					stream.WriteLine(StringTable.Text346(), ex.Message);
					break;
				}

				// The model's Duration() selects the choice whose Index matches. Single throws if
				// there is no match or more than one, and because that happens outside the try, it
				// ends the whole report.
				var objective = ((Stopwatch<TweenSettings>)ask).Model();
				var chosen = ask.Choices().Single(w => w.Index == objective.Duration());
				stream.WriteLine(StringTable.Text347(), objective.Content(), ((ContentItem)objective).Content(), chosen.Text);
			}
		}

		void Save(global::System.IO.StreamWriter stream, ResultScreenBase ask)
		{
			// Guarda en 'stream' un volcado de 'ask', lo más completo posible.

			this.Save(stream, ask, this.Save, ask.Start);
		}

		void Save(global::System.IO.StreamWriter stream, ResultScreenBase ask, global::System.Action next)
		{
			for (int i = 0; i < m_ItemsPerType; i++)
			{
				global::System.Action generate = delegate ()
				{
					next();
				};

				try
				{
					generate();
				}
				catch (Exception ex)
				{
					stream.WriteLine(StringTable.Text346(), ex.Message);
					break;
				}

				// The model is printed in the same QuizContent format that the QuizScreenBase dump
				// uses.
				Save(stream, ((Stopwatch<QuizContent>)ask).Model());
			}
		}

		void Save(global::System.IO.StreamWriter stream, Question ask)
		{
			// Guarda en 'stream' un volcado de 'ask', lo más completo posible.

			if (!string.IsNullOrEmpty(ask.Owner))
			{
				stream.WriteLine(ask.Owner);
			}
			else
			{
				stream.WriteLine(StringTable.Text348(), ask.Hint);
				stream.WriteLine(StringTable.Text349(), ask.Explanation);
			}
			stream.WriteLine(StringTable.Text350(), ask.TimeLimit.TotalSeconds);

			this.Save(stream, ask, this.Save, ask.Start);
		}

		void Save(global::System.IO.StreamWriter stream, Question ask, global::System.Action next)
		{
			for (int i = 0; i < m_ItemsPerType; i++)
			{
				global::System.Action generate = delegate ()
				{
					next();
				};

				try
				{
					generate();
				}
				catch (Exception ex)
				{
					stream.WriteLine(StringTable.Text346(), ex.Message);
					break;
				}

				var objective = ((Stopwatch<Placement>)ask).Model();
				// The default text covers layouts other than Wide and Stacked, such as Compact.
				// Without an Owner, the sides show the question's own Hint and Explanation texts;
				// with an Owner, they show fixed table texts.
				string position = StringTable.Text032();
				if (string.IsNullOrEmpty(ask.Owner))
				{
					if (objective.Position == Layout.Wide)
					{
						position = ask.Hint;
					}
					else if (objective.Position == Layout.Stacked)
					{
						position = ask.Explanation;
					}
				}
				else
				{
					if (objective.Position == Layout.Wide)
					{
						position = StringTable.Text351();
					}
					else if (objective.Position == Layout.Stacked)
					{
						position = StringTable.Text352();
					}
				}

				stream.WriteLine(StringTable.Text353(), ((ContentItem)objective).Content(), position);
			}
		}

		void Save(global::System.IO.StreamWriter stream, ActionPicker ask)
		{
			stream.WriteLine(StringTable.Text354());
			// Each action item is listed with its action and its text.
			foreach (ActionItem associated in ask.Items())
			{
				stream.WriteLine(StringTable.Text355(), associated.Action(), associated.Text());
			}
			stream.WriteLine();

			Save(stream, ask, this.Save, ask.Start);
		}

		void Save(global::System.IO.StreamWriter stream, ActionPicker ask, global::System.Action next)
		{
			for (int i = 0; i < m_ItemsPerType; i++)
			{
				global::System.Action generate = delegate ()
				{
					next();
				};

				try
				{
					generate();
				}
				catch (Exception ex)
				{
					stream.WriteLine(StringTable.Text346(), ex.Message);
					break;
				}

				var objective = ((Stopwatch<ActionContent>)ask).Model();
				// The item whose Action() equals the model's Content() is looked up. As with
				// choices, zero or several matches make Single throw outside the try.
				var chosen = ask.Items().Single(w => w.Action() == objective.Content());
				stream.WriteLine(StringTable.Text353(), ((ContentItem)objective).Content(), chosen.Text());
			}
		}

		void Save(global::System.IO.StreamWriter stream, ChoiceQuizBase ask)
		{
			stream.WriteLine(StringTable.Text356());
			stream.WriteLine();
			foreach (Core.Choice answer in ask.Choices())
			{
				stream.WriteLine(answer.Text());
			}
			stream.WriteLine();

			Save(stream, ask, this.Save, ask.Start);
		}

		void Save(global::System.IO.StreamWriter stream, ChoiceQuizBase ask, global::System.Action next)
		{
			for (int i = 0; i < m_ItemsPerType; i++)
			{
				global::System.Action generate = delegate ()
				{
					next();
				};

				try
				{
					generate();
				}
				catch (Exception ex)
				{
					stream.WriteLine(StringTable.Text346(), ex.Message);
					break;
				}

				var objective = ask.Model();
				// The model's Index() indexes the choice list directly, so an index out of range
				// also throws outside the try.
				var chosen = ask.Choices()[objective.Index()];
				stream.WriteLine(StringTable.Text353(), ((ContentItem)objective).Content(), chosen.Text());
			}
		}

		void Save(global::System.IO.StreamWriter stream, QuizScreenBase ask)
		{
			this.Save(stream, ask, this.Save, ask.Start);
		}

		void Save(global::System.IO.StreamWriter stream, QuizScreenBase ask, global::System.Action next)
		{
			for (int i = 0; i < m_ItemsPerType; i++)
			{
				global::System.Action generate = delegate ()
				{
					next();
				};

				try
				{
					generate();
				}
				catch (Exception ex)
				{
					stream.WriteLine(StringTable.Text346(), ex.Message);
					break;
				}

				var objective = ask.Model();
				Save(stream, objective);
			}
		}

		static void Save(global::System.IO.StreamWriter stream, QuizContent objective)
		{
			// The marker texts are loaded once and reused for every answer line.
			string right = StringTable.Text357();
			string wrong = StringTable.Text358();

			// The ContentItem cast selects its string Content(). The uncast objective.Content()
			// below instead yields the Answer list.
			stream.WriteLine(((ContentItem)objective).Content());
			foreach (Answer variable in objective.Content())
			{
				stream.WriteLine(StringTable.Text353(), variable.Text(), variable.IsCorrect() ? right : wrong);
			}
			stream.WriteLine();
		}
	}

	// =====================================================================================================================
	class ShuffledCycle<T>
	{
		/// <summary>
		/// m_Values is the current shuffled round and m_Index is the next slot to hand out. m_Last
		/// holds the most recent picks, oldest first, and m_FirstTime lets the first pick skip the
		/// recent-value check.
		/// </summary>
		private readonly T[] m_Values;
		private int m_Index;
		private global::System.Collections.Generic.List<T> m_Last;
		private bool m_FirstTime;

		public ShuffledCycle(params T[] excluding)
		{
			// T must be an enum, and at least two values must remain after exclusion.
			Assert.AssertTrue(typeof(T).IsEnum, StringTable.Text359());

			var values = Enum.GetValues(typeof(T));
			// The subtraction assumes that excluding lists distinct members of T; any other entry
			// makes the count disagree with the values actually kept.
			int valuesLength = values.Length - excluding.Length;

			Assert.AssertTrue(valuesLength >= 2, StringTable.Text360());

			var includedValues = new T[valuesLength];
			{
				int i = 0;
				foreach (var value in values)
				{
					if (!global::System.Linq.Enumerable.Contains(excluding, (T)value))
					{
						includedValues[i] = (T)value;
						i++;
					}
				}
			}
			m_Values = new T[valuesLength];
			Array.Copy(includedValues, 0, m_Values, 0, valuesLength);
			RandomUtil.Shuffle(m_Values);

			// The window holds half the values, rounded up, and at least 1. For example, 5 values
			// give a window of 3, and 2 values give 1, so the same value never comes twice in a
			// row. Its Capacity serves as the limit: removing before each Add keeps Count at or
			// below it, so the list never grows.
			int lastValuesLength = global::System.Math.Max(1, (int)global::System.Math.Ceiling(valuesLength * 0.5));
			m_Last = new global::System.Collections.Generic.List<T>(lastValuesLength);

			m_Index = 0;
			m_FirstTime = true;
		}

		public T Next()
		{
			T value;
			do
			{
				// The next value is drawn until it is not in the recent window. The draws that are
				// skipped are used up from the current round.
				value = this.TakeNext();
			}
			while (!m_FirstTime && m_Last.Contains(value));

			m_FirstTime = false;
			// When the window is full, the oldest pick is dropped before the new one is recorded.
			if (m_Last.Count == m_Last.Capacity)
			{
				m_Last.RemoveAt(0);
			}
			m_Last.Add(value);

			return value;
		}

		/// <summary>
		/// Returns the current slot and moves on. After the last slot it starts again at 0 with a
		/// fresh shuffle, so the value just returned may come first again; Next's window then
		/// rejects it.
		/// </summary>
		private T TakeNext()
		{
			T tag = m_Values[m_Index];
			if (m_Index + 1 < m_Values.Length)
			{
				m_Index++;
				return tag;
			}
			m_Index = 0;
			RandomUtil.Shuffle(m_Values);
			return tag;
		}
	}
}
