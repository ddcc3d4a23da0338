/*
 * Question picks whether each round is Wide or Stacked, using two counters that shrink on correct
 * answers so the two sides stay balanced. It also records attempts and correct answers. Placement
 * pairs content text with that Layout. Template lists phases, resolves each to an item and clones
 * itself by reflection; SingleItemTemplate serves one phase and throws LookupException for any
 * other. BoundedList is a fixed-capacity list that drops its first item when Add finds it full.
 * ExpressionFormatter builds arithmetic strings from its symbols and is created lazily as a single
 * shared LocalizedStrings instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using App.Strings;
using Audio;
using Core;
using Core2;
using NumberWords;

namespace NumberWords
{
	// =====================================================================================================================
	[DebuggerDisplay("{Content} => {Position}")]
	class Placement : ContentItem
	{
		public Layout Position { get; set; }

		public Placement()
		{
			// A new Placement starts as Compact, which is neither of the two sides Question
			// balances.
			this.Position = Layout.Compact;
		}

		public Placement(string content, Layout position)
		{
			this.Content(content);
			this.Position = position;
		}
	}
}

namespace Core2
{
	// =====================================================================================================================
	[DebuggerDisplay("{Question}")]
	abstract class Question : Game.CountedActivity<Placement>
	{
		public string Owner { get => m_Statement; set => m_Statement = value; }
		public string Hint { get => m_Left; set => m_Left = value; }
		public string Explanation { get => m_Right; set => m_Right = value; }
		/// <summary>
		/// Only subclasses set the limit, either directly or through Model(TimeSpan).
		/// </summary>
		public TimeSpan TimeLimit { get => m_ReferenceTime; protected set => m_ReferenceTime = value; }
		public TimeSpan GetTimeLimit() => TimeLimit;
		protected internal void Model(TimeSpan value) => TimeLimit = value;
		protected static readonly TimeSpan LongLimit = TimeSpan.FromSeconds(25);
		protected static readonly TimeSpan MediumLimit = TimeSpan.FromSeconds(17);
		protected static readonly TimeSpan ShortLimit = TimeSpan.FromSeconds(10);
		/// <summary>
		/// Each side counter starts at half of this value, 8.
		/// </summary>
		protected const int MaxRounds = 16;

		/// <summary>
		/// m_N goes down on a correct answer in a Wide round, and m_RN goes down on a correct
		/// answer in a Stacked round. m_IsLeft records whether the last chosen side was Wide.
		/// </summary>
		private int m_N;
		private int m_RN;
		private bool m_IsLeft;
		private string m_Statement;
		private string m_Left;
		private string m_Right;
		private TimeSpan m_ReferenceTime;

		public Question()
		{
			this.Owner = string.Empty;
			this.Hint = string.Empty;
			this.Explanation = string.Empty;

			this.TimeLimit = TimeSpan.FromSeconds(10);

			m_N = MaxRounds / 2;
			m_RN = MaxRounds / 2;

			// The starting side is random, and it matters only if SetRotation is called before
			// Parent or Model.
			m_IsLeft = RandomUtil.NextBool();
		}

		protected internal Layout Parent()
		{
			Layout next;
			if (m_N > 0 && m_RN > 0)
			{
				// The chance of Wide is 0.5 + (m_RN − m_N) / Count(). Example: with Count() at 16,
				// m_RN at 8 and m_N at 5, it is 0.5 + 3/16 = 0.6875. Values past 0 or 1 make the
				// choice certain.
				double threshold = 0.5 + (1.0 / Count()) * (m_RN - m_N);
				next = RandomUtil.GetRandom().NextDouble() <= threshold ? Layout.Wide : Layout.Stacked;
				m_IsLeft = next == Layout.Wide;
			}
			else if (m_N == 0)
			{
				// Once one counter reaches zero, every later round goes to the other side.
				next = Layout.Stacked;
				m_IsLeft = false;
			}
			else
			{
				next = Layout.Wide;
				m_IsLeft = true;
			}
			return next;
		}

		/// <summary>
		/// Draws a side the same way Parent does, then calls factory until it returns a Placement
		/// for that side. The factory must be able to produce that layout, or the loop never ends.
		/// If both counters are zero, nothing is drawn and null is returned.
		/// </summary>
		protected internal Placement Model(Func<Placement> factory)
		{
			Placement objectiveNext = null;
			if (m_N > 0 && m_RN > 0)
			{
				double threshold = 0.5 + (1.0 / Count()) * (m_RN - m_N);
				Layout next = RandomUtil.GetRandom().NextDouble() <= threshold ? Layout.Wide : Layout.Stacked;
				m_IsLeft = next == Layout.Wide;

				do
				{
					objectiveNext = factory();
				}
				while (objectiveNext.Position != next);
			}
			else if (m_N > 0)
			{
				// Only Stacked is refused here, so a Compact placement is accepted as a Wide
				// round.
				do
				{
					objectiveNext = factory();
				}
				while (objectiveNext.Position == Layout.Stacked);
				m_IsLeft = true;
			}
			else if (m_RN > 0)
			{
				do
				{
					objectiveNext = factory();
				}
				while (objectiveNext.Position == Layout.Wide);
				m_IsLeft = false;
			}
			return objectiveNext;
		}

		/// <summary>
		/// Attempts counts every attempt and Progress counts the correct ones. A side's counter drops
		/// only when the answer was correct, so wrong answers leave the balance unchanged.
		/// </summary>
		public override void SetRotation(bool correct)
		{
			int associated = this.Attempts();
			this.SetAttempts(associated + 1);

			if (correct)
			{
				int succesful = base.Progress();
				base.SetProgress(succesful + 1);

				// The side credited is the one chosen by the last Parent or Model call.
				if (m_IsLeft)
				{
					m_N--;
				}
				else
				{
					m_RN--;
				}
			}
		}
	}
}

namespace Core2
{
	// =====================================================================================================================
	public abstract class Template
	{
		protected Phase[] items;
		protected string name;
		protected string description;

		public abstract ITimedItem Resolve(Phase phase);
		public Phase[] Items => items;
		public string Description => description;
		public string Name => name;

		/// <summary>
		/// Clone needs a public parameterless constructor. Without one it logs a warning and
		/// returns this same instance, which then stays shared. The name and a copy of items are
		/// set on the clone; description keeps whatever the new instance's constructor gives it.
		/// </summary>
		public virtual Template Clone()
		{
			var constructor = this.GetType().GetConstructor(Type.EmptyTypes);
			if (constructor == null)
			{
				Log.LogWarning(string.Format(StringTable.Text324(), this.GetType()));
				return this;
			}

			var clone = (Template)constructor.Invoke(null);
			clone.name = this.name;
			// items is copied into a new array, so later changes to the clone's phases leave the
			// original untouched.
			clone.items = new Phase[this.items.Length];
			Array.Copy(this.items, clone.items, this.items.Length);
			return clone;
		}
	}

	// =====================================================================================================================
	class LookupException : Exception
	{
		public LookupException(Phase phase) 
			: this(phase, null)
		{ }

		/// <summary>
		/// The message joins two table texts around the phase's text.
		/// </summary>
		public LookupException(Phase phase, Exception inner) 
			: base(string.Concat(StringTable.Text325(), ModeConverter.ToText(phase), StringTable.Text326()), inner)
		{ }

		/// <summary>
		/// This is the standard constructor for exception serialization.
		/// </summary>
		protected LookupException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) 
			: base(info, context)
		{ }
	}

	// =====================================================================================================================
	public class BoundedList<T> : IList<T>
	{
		/// <summary>
		/// m_Array's length is the fixed capacity, and only the first m_Count slots are live. Slots
		/// past the count keep old or default values.
		/// </summary>
		T[] m_Array;
		int m_Count;

		/// <summary>
		/// The indexer reads m_Array directly and does not check against Count, so indexes up to
		/// the capacity reach slots that are not live.
		/// </summary>
		public T this[int index]
		{
			get
			{
				return m_Array[index];
			}
			set
			{
				m_Array[index] = value;
			}
		}

		public int Count
		{
			get
			{
				return m_Count;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		public BoundedList(int capacity)
		{
			m_Array = new T[capacity];
			m_Count = 0;
		}

		public int IndexOf(T item)
		{
			// The search covers only the live slots.
			return Array.IndexOf(m_Array, item, 0, m_Count);
		}

		public void Insert(int index, T item)
		{
			// Insert needs two free slots, because the shift below also moves the slot at m_Count.
			// Example: capacity 5 with 3 items passes this check, but 4 items throws.
			if (m_Count + 1 >= m_Array.Length)
			{
				throw new NotSupportedException(StringTable.Text327());
			}

			// Only existing positions 0..Count−1 are accepted, so Insert cannot append; Add does
			// that.
			if (index<0 || index >= m_Count)
			{
				throw new ArgumentOutOfRangeException(StringTable.Text328());
			}

			// The shift runs from the end down to index. Example: count 3 and index 1 move slot
			// 3→4, 2→3 and 1→2, then the item goes into slot 1.
			for (int i = m_Count; i >= index; i--)
			{
				m_Array[i + 1] = m_Array[i];
			}
			m_Array[index] = item;
			m_Count++;
		}

		public void RemoveAt(int index)
		{
			if (index < 0 || index >= m_Count)
			{
				throw new ArgumentOutOfRangeException(StringTable.Text328());
			}

			// Later items move left by one, and the old last slot keeps its value but is no longer
			// live.
			for (int i = index; i < m_Count - 1; i++)
			{
				m_Array[i] = m_Array[i + 1];
			}
			m_Count--;
		}

		public void Add(T item)
		{
			// On a full list, Add shifts everything left, dropping slot 0, and writes the item at
			// the end, so Count stays at capacity. Example: [a,b,c] plus d gives [b,c,d].
			if (m_Count == m_Array.Length)
			{
				for (int i = 1; i < m_Count; i++)
				{
					m_Array[i - 1] = m_Array[i];
				}
				m_Array[m_Count - 1] = item;
				return;
			}
			m_Array[m_Count] = item;
			m_Count++;
		}

		public void Clear()
		{
			// Only the count is reset, so old references remain in the array until they are
			// overwritten.
			m_Count = 0;
		}

		public bool Contains(T item)
		{
			return IndexOf(item) != -1;
		}

		public void CopyTo(T[] array, int arrayIndex)
		{
			// Only the live items are copied.
			Array.Copy(m_Array, 0, array, arrayIndex, m_Count);
		}

		public bool Remove(T item)
		{
			int index = IndexOf(item);
			if (index != -1)
			{
				RemoveAt(index);
				return true;
			}
			return false;
		}

		public IEnumerator<T> GetEnumerator()
		{
			return new Enumerator(this);
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// The enumerator reads the list's array and count on every step, so changes made during
		/// enumeration show up instead of being detected.
		/// </summary>
		class Enumerator : IEnumerator<T>
		{
			BoundedList<T> m_List;
			int m_Index;

			public Enumerator(BoundedList<T> list)
			{
				this.m_List = list;
				this.m_Index = -1;
			}

			public T Current
			{
				get
				{
					return m_List.m_Array[m_Index];
				}
			}

			public void Dispose()
			{
			}

			object System.Collections.IEnumerator.Current
			{
				get
				{
					return this.Current;
				}
			}

			public bool MoveNext()
			{
				if (m_Index + 1 < m_List.m_Count)
				{
					m_Index++;
					return true;
				}
				return false;
			}

			public void Reset()
			{
				m_Index = -1;
			}
		}
	}
}

namespace NumberWords
{
	// =====================================================================================================================
	class SingleItemTemplate : Core2.Template
	{
		/// <summary>
		/// This is the one item that Resolve returns.
		/// </summary>
		private readonly ITimedItem _template;

		public SingleItemTemplate(string name, string description, Phase type, ITimedItem template)
		{
			this.name = name;
			this.description = description;
			this.items = new Phase[] { type };
			_template = template;
		}

		/// <summary>
		/// The same instance is returned every time, not a copy.
		/// </summary>
		override public ITimedItem Resolve(Phase phase)
		{
			if (phase == this.Items[0])
			{
				return _template;
			}
			throw new Core2.LookupException(phase);
		}

		public override Core2.Template Clone()
		{
			// The template item is cloned as well, so the new template does not share it.
			return new SingleItemTemplate(this.Name, this.Description, this.Items[0], _template.Clone());
		}
	}
}

namespace Core2
{
	// =====================================================================================================================
	abstract class ExpressionFormatter
	{
		/// <summary>
		/// Created on the first GetInstance call and reused after that.
		/// </summary>
		private static ExpressionFormatter m_Impl;

		public string betweenStart;
		public string betweenEnd;
		public string rangeLow;
		public string rangeHigh;
		public string plusSymbol;
		public string minusSymbol;
		public string timesSymbol;
		public string divideSymbol;
		public string blankSymbol;
		public string notEqualSymbol;
		public string andWord;
		public string orWord;
		public string notWord;
		public string existsWord;

		public INumericLabel rootNode;

		/// <summary>
		/// Only these five symbols are set here, and the other string fields and rootNode stay null
		/// unless a subclass sets them.
		/// </summary>
		protected ExpressionFormatter()
		{
			plusSymbol = StringTable.Text329();
			minusSymbol = StringTable.Text048();
			timesSymbol = StringTable.Text330();
			divideSymbol = StringTable.Text331();
			blankSymbol = StringTable.Text332();
		}

		public string FormatLeftOpen(int first, int second)
		{
			// The output joins plusSymbol, blankSymbol and a literal '=' with no spaces in
			// between.
			return RandomUtil.FormatDigits(first) + plusSymbol + blankSymbol + '=' + RandomUtil.FormatDigits(second);
		}

		public string FormatRightOpen(int first, int second)
		{
			return RandomUtil.FormatDigits(first) + minusSymbol + blankSymbol + '=' + RandomUtil.FormatDigits(second);
		}

		public string FormatFlipped(int first, int second)
		{
			// The flipped forms put the first number and '=' before the blank and the operator.
			return RandomUtil.FormatDigits(first) + '=' + blankSymbol + plusSymbol + RandomUtil.FormatDigits(second);
		}

		public string FormatFlippedAlt(int first, int second)
		{
			return RandomUtil.FormatDigits(first) + '=' + blankSymbol + minusSymbol + RandomUtil.FormatDigits(second);
		}

		public string FormatSpaced(int first, int second)
		{
			// The spaced forms put spaces around the operator and then append table text 333 and
			// the blank. The reversed forms below place that blank and text first.
			return RandomUtil.FormatDigits(first) + ' ' + plusSymbol + ' ' + RandomUtil.FormatDigits(second) + StringTable.Text333() + blankSymbol;
		}

		public string FormatSpacedAlt(int first, int second)
		{
			return RandomUtil.FormatDigits(first) + ' ' + minusSymbol + ' ' + RandomUtil.FormatDigits(second) + StringTable.Text333() + blankSymbol;
		}

		public string FormatReversed(int first, int second)
		{
			return blankSymbol + StringTable.Text333() + RandomUtil.FormatDigits(first) + ' ' + plusSymbol + ' ' + RandomUtil.FormatDigits(second);
		}

		public string FormatReversedAlt(int first, int second)
		{
			return blankSymbol + StringTable.Text333() + RandomUtil.FormatDigits(first) + ' ' + minusSymbol + ' ' + RandomUtil.FormatDigits(second);
		}

		public string FormatSum(int first, int second, int third)
		{
			// All three numbers are shown, and there is no blank.
			return RandomUtil.FormatDigits(first) + plusSymbol + RandomUtil.FormatDigits(second) + '=' + RandomUtil.FormatDigits(third);
		}

		public string FormatSumAlt(int first, int second, int third)
		{
			return RandomUtil.FormatDigits(first) + minusSymbol + RandomUtil.FormatDigits(second) + '=' + RandomUtil.FormatDigits(third);
		}

		public string FormatSumCompare(int first, int second, int third)
		{
			// The blank stands where the operator would be.
			return RandomUtil.FormatDigits(first) + blankSymbol + RandomUtil.FormatDigits(second) + '=' + RandomUtil.FormatDigits(third);
		}

		abstract public string FormatLessThan(int first, int second);
		abstract public string FormatInRange(int first, int second, int third);

		abstract public string FormatGreaterThan(int first, int second);
		abstract public string FormatOutOfRange(int first, int second, int third);

		abstract public string FormatAtLeast(int first, int second);
		abstract public string FormatAtMost(int first, int second);

		abstract public string FormatNotEqual(int first, int second);
		abstract public string FormatText(string text);

		/// <summary>
		/// A pair of bounds that cannot change after construction.
		/// </summary>
		public struct IntRange { public readonly int low;
			public readonly int high;
			public IntRange(int low, int high) { this.low = low; this.high = high;}}

		abstract public string FormatRanges(IntRange first, IntRange second, IntRange third);
		abstract public string FormatRange(IntRange range);

		abstract public string FormatEqual(int first, int second);
		abstract public string FormatLong(long value);

		abstract public string FormatSpan(int first, int second);

		abstract public string FormatSpanAlt(int first, int second);
		abstract public string FormatSingle(int value);
		abstract public string FormatCount(int value);

		abstract public string FormatPair(Fraction first, Fraction second);

		abstract public string FormatDecimalRange(decimal first, decimal second, decimal third);

		abstract public string FormatDecimal(decimal first, decimal second);

		abstract public string FormatIndexed(int first, int second);

		/// <summary>
		/// Returns a LocalizedStrings instance, the same one on every call after the first.
		/// </summary>
		public static ExpressionFormatter GetInstance()
		{
			if (m_Impl == null)
			{
				m_Impl = new NumberWords.LocalizedStrings();
			}
			return m_Impl;
		}
	}
}
