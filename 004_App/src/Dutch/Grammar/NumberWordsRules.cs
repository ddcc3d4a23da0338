/*
 * Spells integers up to 10^12 as words through two INumericLabel implementations, and links many
 * quiz, lesson, trial, puzzle and level types to templates from the string table. Both number-word
 * classes read the value in three-digit groups from billions down to units, add a scale word after
 * each non-zero upper group, and then write the last group. Each factory sets its display name
 * from the string table in its constructor. Its Resolve method maps exactly three Phase values to
 * a newly built exercise and throws LookupException for any other phase. The formatter subclasses
 * override template hooks of their base classes by passing the numbers they receive to
 * string.Format with a StringTable template. NumberWordsWriter and NumberWordsPresenter link the
 * two parts: each spells a power of ten with its own number-word instance and writes the result
 * into the quiz content.
 */
using App.Strings;
using Core;
using Core2;
using Dutch.Grammar;
using Exercises3;
using Localization;
using NumberWords;
using Quiz;
using Rendering;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace Dutch.Grammar
{
	/// <summary>
	/// Factory for one group of basic quizzes. Each Resolve call builds a new object rather than
	/// returning a cached one, so two calls for the same phase give two separate exercises.
	/// </summary>
	internal class CountRuleSet : BasicQuizFactory
	{
		public CountRuleSet()
		{
			// RangeRuleSet reads this same string-table entry, so both factories show the same
			// name.
			base.name = StringTable.Text1711();
		}

		public override ITimedItem Resolve(Phase phase)
		{
			// Active and Completed return from inside the switch. Every other phase falls through
			// to the check below.
			switch (phase)
			{
			case Phase.Active:
				return new EmptyEntryThirtyEight();
			case Phase.Completed:
				return new NoArgFormatterSeventeen();
			}
			// Only Exited gets past this test; any other phase that is not handled in the switch
			// throws LookupException.
			if (phase != Phase.Exited)
			{
				throw new LookupException(phase);
			}
			return new EmptyEntryThirtyNine();
		}
	}

	/// <summary>
	/// Adds nothing to SequenceQuiz. RangeRuleSet hands out this concrete type for the Active
	/// phase.
	/// </summary>
	internal class CountRuleFew : SequenceQuiz
	{
		public CountRuleFew()
		{
		}
	}

	internal class CountRuleMany : OperationTripleQuiz
	{
		public CountRuleMany()
		{
		}
	}

	internal class PairFormatter : SplitNumberQuiz
	{
		/// <summary>
		/// first and second go to the template as format arguments 0 and 1, in that order.
		/// </summary>
		protected override string FormatSplit(int first, int second)
		{
			return string.Format(StringTable.Text1712(), first, second);
		}

		public PairFormatter()
		{
		}
	}

	/// <summary>
	/// Handles Active, Paused and Completed. Unlike CountRuleSet, Exited falls to the default case
	/// and throws.
	/// </summary>
	internal class RangeRuleSet : ExtendedQuizFactory
	{
		public RangeRuleSet()
		{
			base.name = StringTable.Text1711();
		}

		public override ITimedItem Resolve(Phase phase)
		{
			switch (phase)
			{
			case Phase.Active:
				return new CountRuleFew();
			case Phase.Paused:
				return new PairFormatter();
			case Phase.Completed:
				return new CountRuleMany();
			default:
				throw new LookupException(phase);
			}
		}
	}
}

namespace NumberWords
{
	/// <summary>
	/// Spells a non-negative long as words. Each three-digit group is written by AppendGroup using
	/// one row of digitForms, and a scale word follows it. Which of the two scale texts is used
	/// depends on the group's last two digits.
	/// </summary>
	internal class NumberWordsEn : INumericLabel
	{
		/// <summary>
		/// Returns 12, which Format writes into its out-of-range message.
		/// </summary>
		public int Number()
		{
			return 12;
		}

		/// <summary>
		/// Worked case, 2,345,021: the words for 2 and the first millions text, a separator; then
		/// the hundreds word for 3, a separator, tens word 4 joined to the unit 5 from row 1, the
		/// first thousands text, a separator; then tens word 2 joined to the unit 1 from row 2.
		/// </summary>
		public string Format(long number)
		{
			StringBuilder stringBuilder = new StringBuilder();
			// Only values strictly above 10^12 are rejected here; 10^12 itself passes this check.
			if (number > (long)Math.Pow(10.0, 12.0))
			{
				throw new ArgumentOutOfRangeException(string.Format(StringTable.Text643(), this.Number()));
			}
			// Returns the three digits between two powers of ten. For 2,345,021 with divisor 10^3
			// and modulus 10^6 it gives 345. Both lambdas capture number, so they always read the
			// original value and never a running remainder.
			Func<long, long, int> groupValue = (long divisor, long modulus) => (int)(number % modulus / divisor);
			// Returns what lies below the current group. A non-zero result means more words
			// follow, which decides whether a separator is written. At the millions step for
			// 2,345,021 it gives 345,021.
			Func<long, long, long> remainder = (long divisor, long modulus) => number % modulus % divisor;
			long upperBound = (long)Math.Pow(10.0, 12.0);
			long lowerBound = (long)Math.Pow(10.0, 9.0);
			if (number >= lowerBound)
			{
				int group = groupValue(lowerBound, upperBound);
				// The billions group uses row 2 of digitForms, the same row as the final units
				// group.
				this.AppendGroup(stringBuilder, group, 2);
				// The group's last two digits decide the scale text. If they are 00 or 01 the
				// second text is used, otherwise the first. So 1 and 101 take the second text,
				// while 2 and 345 take the first.
				if (group % 100 > 1)
				{
					stringBuilder.Append(StringTable.Text961());
				}
				else
				{
					stringBuilder.Append(StringTable.Text962());
				}
				// A separator follows a scale word only when lower digits follow it.
				if (remainder(lowerBound, upperBound) != 0)
				{
					stringBuilder.Append(StringTable.Text338());
				}
			}
			upperBound = (long)Math.Pow(10.0, 9.0);
			lowerBound = (long)Math.Pow(10.0, 6.0);
			// Reducing modulo 10^9 first removes the billions, so only the millions digits are
			// tested. For 2,345,021 the test passes and the group is 2.
			if (number % upperBound >= lowerBound)
			{
				int group = groupValue(lowerBound, upperBound);
				// The millions group uses row 0 of digitForms.
				this.AppendGroup(stringBuilder, group, 0);
				if (group % 100 > 1)
				{
					stringBuilder.Append(StringTable.Text963());
				}
				else
				{
					stringBuilder.Append(StringTable.Text964());
				}
				if (remainder(lowerBound, upperBound) != 0)
				{
					stringBuilder.Append(StringTable.Text338());
				}
			}
			upperBound = (long)Math.Pow(10.0, 6.0);
			lowerBound = (long)Math.Pow(10.0, 3.0);
			// The thousands test works the same way. For 2,345,021 the group is 345, written with
			// row 1.
			if (number % upperBound >= lowerBound)
			{
				int group = groupValue(lowerBound, upperBound);
				this.AppendGroup(stringBuilder, group, 1);
				if (group % 100 > 1)
				{
					stringBuilder.Append(StringTable.Text965());
				}
				else
				{
					stringBuilder.Append(StringTable.Text966());
				}
				if (remainder(lowerBound, upperBound) != 0)
				{
					stringBuilder.Append(StringTable.Text338());
				}
			}
			upperBound = (long)Math.Pow(10.0, 3.0);
			lowerBound = (long)Math.Pow(10.0, 0.0);
			// The last group is written whenever number is above 1. If its last three digits are
			// zero, AppendGroup writes nothing, so 1000 ends right after the thousands words.
			if (number > lowerBound)
			{
				this.AppendGroup(stringBuilder, groupValue(lowerBound, upperBound), 2);
			}
			else if (number <= 9L && number >= 0L)
			{
				// Only 0 and 1 reach this line, because the branch above has already taken every
				// value above 1. Their words come from row 2. A negative number matches no branch
				// here or above, so the result is an empty string.
				stringBuilder.Append(this.digitForms[2, (int)number]);
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Writes one group from 0 to 999: an optional hundreds word and separator, then either a
		/// tens word with an optional joined unit, or a single word for 1 to 20. A group of zero
		/// writes nothing.
		/// </summary>
		private void AppendGroup(StringBuilder builder, int group, int form)
		{
			// Groups come from a modulus by 1000, so hundreds is at most 9 and fits the ten
			// entries of hundredWords. rest equals group % 100.
			int hundreds = group / 100;
			int rest = group - hundreds * 100;
			int tens = rest / 10;
			int units = rest % 10;
			if (group >= 100)
			{
				builder.Append(this.hundredWords[hundreds]);
				// The separator is written only when tens or units follow, so 300 writes just the
				// hundreds word.
				if (group % 100 != 0)
				{
					builder.Append(StringTable.Text338());
				}
			}
			// From 21 up the word is built from parts. Values 1 to 20 come whole from
			// smallNumberWords, which has 21 entries. So tenWords indexes 0 and 1 are never read
			// here.
			if (rest > 20)
			{
				builder.Append(this.tenWords[tens]);
				if (rest % 10 != 0)
				{
					// Text850 joins the unit to the tens word. Only at this step does the form
					// argument matter: for 45 with form 1 the output is tenWords[4], Text850, then
					// digitForms[1,5].
					builder.Append(StringTable.Text850());
					builder.Append(this.digitForms[form, units]);
					return;
				}
			}
			else if (rest != 0)
			{
				// Here rest is between 1 and 20, and it indexes smallNumberWords directly whatever
				// the form.
				builder.Append(this.smallNumberWords[rest]);
			}
		}

		public NumberWordsEn()
		{
		}

		/// <summary>
		/// Index of row 0 of digitForms; the next two constants name rows 1 and 2.
		/// </summary>
		private const int FirstForm = 0;

		private const int SecondForm = 1;

		private const int ThirdForm = 2;

		/// <summary>
		/// Three rows of ten digit words, indexed [row, digit]. The rows use the same string-table
		/// entries except at digits 1 and 2, so the row only changes how those two digits are
		/// written.
		/// </summary>
		private readonly string[,] digitForms = new string[,]
		{
			{
				StringTable.Text851(),
				StringTable.Text967(),
				StringTable.Text853(),
				StringTable.Text854(),
				StringTable.Text855(),
				StringTable.Text856(),
				StringTable.Text857(),
				StringTable.Text968(),
				StringTable.Text969(),
				StringTable.Text860()
			},
			{
				StringTable.Text851(),
				StringTable.Text970(),
				StringTable.Text862(),
				StringTable.Text854(),
				StringTable.Text855(),
				StringTable.Text856(),
				StringTable.Text857(),
				StringTable.Text968(),
				StringTable.Text969(),
				StringTable.Text860()
			},
			{
				StringTable.Text851(),
				StringTable.Text971(),
				StringTable.Text862(),
				StringTable.Text854(),
				StringTable.Text855(),
				StringTable.Text856(),
				StringTable.Text857(),
				StringTable.Text968(),
				StringTable.Text969(),
				StringTable.Text860()
			}
		};

		/// <summary>
		/// Words for 0 through 20, indexed by value. Entries 0 to 9 use the same strings as row 0
		/// of digitForms.
		/// </summary>
		private readonly string[] smallNumberWords = new string[]
		{
			StringTable.Text851(),
			StringTable.Text967(),
			StringTable.Text853(),
			StringTable.Text854(),
			StringTable.Text855(),
			StringTable.Text856(),
			StringTable.Text857(),
			StringTable.Text968(),
			StringTable.Text969(),
			StringTable.Text860(),
			StringTable.Text868(),
			StringTable.Text972(),
			StringTable.Text973(),
			StringTable.Text974(),
			StringTable.Text975(),
			StringTable.Text976(),
			StringTable.Text977(),
			StringTable.Text978(),
			StringTable.Text979(),
			StringTable.Text980(),
			StringTable.Text981()
		};

		/// <summary>
		/// Indexed by the tens digit. AppendGroup reaches this table only when rest is above 20, so
		/// only indexes 2 to 9 are read.
		/// </summary>
		private readonly string[] tenWords = new string[]
		{
			StringTable.Text163(),
			StringTable.Text868(),
			StringTable.Text981(),
			StringTable.Text982(),
			StringTable.Text983(),
			StringTable.Text881(),
			StringTable.Text984(),
			StringTable.Text985(),
			StringTable.Text986(),
			StringTable.Text885()
		};

		/// <summary>
		/// Indexed by the hundreds digit. Index 0 is never read, because the lookup runs only for
		/// groups of 100 or more.
		/// </summary>
		private readonly string[] hundredWords = new string[]
		{
			StringTable.Text163(),
			StringTable.Text886(),
			StringTable.Text987(),
			StringTable.Text888(),
			StringTable.Text988(),
			StringTable.Text989(),
			StringTable.Text990(),
			StringTable.Text991(),
			StringTable.Text992(),
			StringTable.Text993()
		};
	}
}

namespace Dutch.Grammar
{
	internal class DecimalTripleFormatter : CoinProblemGenerator
	{
		/// <summary>
		/// string.Format with no format provider renders the two decimals using the current
		/// culture, unless the template sets its own format.
		/// </summary>
		protected override string FormatProblem(decimal first, decimal second, int count)
		{
			return string.Format(StringTable.Text1630(), first, second, count);
		}

		public DecimalTripleFormatter()
		{
		}
	}

	internal class DecimalPairFormatter : PercentageQuiz
	{
		protected override string FormatValues(decimal first, decimal second)
		{
			return string.Format(StringTable.Text1713(), first, second);
		}

		public DecimalPairFormatter()
		{
		}
	}

	/// <summary>
	/// Handles Paused, Resumed and Completed. Active, Exited and Failed all throw.
	/// </summary>
	internal class DecimalRuleSet : ProblemFactory
	{
		public DecimalRuleSet()
		{
			base.name = StringTable.Text1714();
		}

		public override ITimedItem Resolve(Phase phase)
		{
			switch (phase)
			{
			case Phase.Paused:
				return new DecimalPairFormatter();
			case Phase.Resumed:
				return new CountPairFormatter();
			case Phase.Completed:
				return new DecimalTripleFormatter();
			default:
				throw new LookupException(phase);
			}
		}
	}

	internal class CountPairFormatter : FractionQuiz
	{
		/// <summary>
		/// numerator and denominator go to Text1715 as format arguments 0 and 1.
		/// </summary>
		protected override string FormatFraction(int numerator, int denominator)
		{
			return string.Format(StringTable.Text1715(), numerator, denominator);
		}

		public CountPairFormatter()
		{
		}
	}

	/// <summary>
	/// Three interval prompts, each with its own template: between two limits, below a limit, and
	/// above a limit.
	/// </summary>
	internal class TripleCountFormatter : IntervalQuiz
	{
		protected override string FormatBetween(int lower, int upper)
		{
			return string.Format(StringTable.Text1716(), lower, upper);
		}

		protected override string FormatBelow(int limit)
		{
			return string.Format(StringTable.Text1717(), limit);
		}

		protected override string FormatAbove(int limit)
		{
			return string.Format(StringTable.Text1718(), limit);
		}

		public TripleCountFormatter()
		{
		}
	}

	internal class SingleCountFormatter : OrderingQuiz
	{
		/// <summary>
		/// These two prompts take no numbers and return fixed texts for the two sort directions.
		/// </summary>
		protected override string AscendingPrompt()
		{
			return StringTable.Text1719();
		}

		protected override string DescendingPrompt()
		{
			return StringTable.Text1720();
		}

		public SingleCountFormatter()
		{
		}
	}

	/// <summary>
	/// Handles Paused, Exited and Failed. Active, Resumed and Completed throw.
	/// </summary>
	internal class SingleRuleSet : QuizFactory
	{
		public SingleRuleSet()
		{
			base.name = StringTable.Text1721();
		}

		public override ITimedItem Resolve(Phase phase)
		{
			switch (phase)
			{
			case Phase.Paused:
				return new SingleCountFormatter();
			case Phase.Exited:
				return new TripleCountFormatter();
			case Phase.Failed:
				return new SingleUnitFormatter();
			default:
				throw new LookupException(phase);
			}
		}
	}

	internal class SingleUnitFormatter : ComparisonQuiz
	{
		/// <summary>
		/// Text1722 and Text1723 are returned as a pair by many label overrides below, so editing
		/// those entries changes all of them.
		/// </summary>
		protected override string Parent()
		{
			return StringTable.Text1722();
		}

		protected override string ReversePrompt()
		{
			return StringTable.Text1723();
		}

		public SingleUnitFormatter()
		{
		}
	}

	/// <summary>
	/// Adds nothing to PlaceValueLesson. ZeroRuleSetThree returns it for Active.
	/// </summary>
	internal class ZeroRuleOne : PlaceValueLesson
	{
		public ZeroRuleOne()
		{
		}
	}

	internal class ZeroRuleTwo : SeriesLesson
	{
		/// <summary>
		/// Same label pair as SingleUnitFormatter, exposed through SeriesLesson's hooks.
		/// </summary>
		protected override string PrimaryLabel()
		{
			return StringTable.Text1722();
		}

		protected override string SecondaryLabel()
		{
			return StringTable.Text1723();
		}

		public ZeroRuleTwo()
		{
		}
	}
}

namespace Rendering
{
	internal class ZeroRuleEighteen : ProductGridLesson
	{
		public ZeroRuleEighteen()
		{
		}
	}

	/// <summary>
	/// Handles Active, Paused and Completed with three lesson types and throws for the rest.
	/// </summary>
	internal class ZeroRuleSetThree : MeasurementLessonFactory
	{
		public ZeroRuleSetThree()
		{
			base.name = StringTable.Text1724();
		}

		public override ITimedItem Resolve(Phase phase)
		{
			switch (phase)
			{
			case Phase.Active:
				return new ZeroRuleOne();
			case Phase.Paused:
				return new ZeroRuleEighteen();
			case Phase.Completed:
				return new ZeroRuleTwo();
			default:
				throw new LookupException(phase);
			}
		}
	}

	internal class ZeroRuleNineteen : ThousandsLesson
	{
		public ZeroRuleNineteen()
		{
		}
	}

	internal class ZeroRuleTwenty : MultiplicationTrial
	{
		public ZeroRuleTwenty()
		{
		}
	}

	/// <summary>
	/// Handles Active, Paused and Resumed with three trial types.
	/// </summary>
	internal class RangeRuleSetTwo : ScaleLessonFactory
	{
		public RangeRuleSetTwo()
		{
			base.name = StringTable.Text1725();
		}

		public override ITimedItem Resolve(Phase phase)
		{
			switch (phase)
			{
			case Phase.Active:
				return new ZeroRuleNineteen();
			case Phase.Paused:
				return new ZeroRuleTwenty();
			case Phase.Resumed:
				return new ZeroRuleTwentyOne();
			default:
				throw new LookupException(phase);
			}
		}
	}

	internal class ZeroRuleTwentyOne : ComparisonTrial
	{
		public ZeroRuleTwentyOne()
		{
		}
	}

	/// <summary>
	/// Answers place-value trials by writing the power of ten out in words through NumberWordsEn.
	/// </summary>
	internal class NumberWordsWriter : OrderingTrial
	{
		protected override void SetAnswerText(QuizContent content, int value, int exponent)
		{
			// For exponent 3, power is 1000. Exponents 0 through 9 give exact powers that fit in
			// an int.
			int power = (int)Math.Pow(10.0, (double)exponent);
			// Format gets a long widened from power. Its words and the value fill Text1726, and
			// the result goes into content, which must be a ContentItem at run time for the cast
			// that follows.
			string words = this.numberWords.Format(power);
			((ContentItem)content).Content(string.Format(StringTable.Text1726(), value, words));
		}

		public NumberWordsWriter()
		{
		}

		/// <summary>
		/// NumberWordsEn keeps no state between calls, and each Format call builds its own
		/// StringBuilder, so one instance serves every answer.
		/// </summary>
		private INumericLabel numberWords = new NumberWordsEn();
	}

	internal class UnitFormatterThree : RoundingTrial
	{
		protected override string GetFirstLabel()
		{
			return StringTable.Text1722();
		}

		protected override string GetSecondLabel()
		{
			return StringTable.Text1723();
		}

		public UnitFormatterThree()
		{
		}
	}

	internal class WordFormatterTwo : CountingTrial
	{
		protected override string FormatValue(long value)
		{
			// RandomUtil formats the digits first; the resulting text, not the raw long, fills
			// Text1727.
			string digits = RandomUtil.FormatDigits(value);
			return string.Format(StringTable.Text1727(), digits);
		}

		public WordFormatterTwo()
		{
		}
	}

	/// <summary>
	/// Handles Active, Paused and Completed, and pairs NumberWordsWriter with two more trial
	/// formatters.
	/// </summary>
	internal class RangeRuleSetThree : TrialFactory
	{
		public RangeRuleSetThree()
		{
			base.name = StringTable.Text1728();
		}

		public override ITimedItem Resolve(Phase phase)
		{
			switch (phase)
			{
			case Phase.Active:
				return new NumberWordsWriter();
			case Phase.Paused:
				return new WordFormatterTwo();
			case Phase.Completed:
				return new UnitFormatterThree();
			default:
				throw new LookupException(phase);
			}
		}
	}

	internal class UnitFormatterFour : DivisibilityTrial
	{
		protected override string GetFirstLabel()
		{
			return StringTable.Text1722();
		}

		protected override string GetSecondLabel()
		{
			return StringTable.Text1723();
		}

		public UnitFormatterFour()
		{
		}
	}

	/// <summary>
	/// Handles Resumed, Failed and Completed. Active, Paused and Exited throw.
	/// </summary>
	internal class RuleSetFive : ReversedTrialFactory
	{
		public RuleSetFive()
		{
			base.name = StringTable.Text1729();
		}

		public override ITimedItem Resolve(Phase phase)
		{
			switch (phase)
			{
			case Phase.Resumed:
				return new ZeroRuleTwentyTwo();
			case Phase.Failed:
				return new UnitFormatterFive();
			case Phase.Completed:
				return new UnitFormatterFour();
			default:
				throw new LookupException(phase);
			}
		}
	}

	internal class ZeroRuleTwentyTwo : ProductTrial
	{
		public ZeroRuleTwentyTwo()
		{
		}
	}

	internal class UnitFormatterFive : ScaleTrial
	{
		protected override string GetFirstLabel()
		{
			return StringTable.Text1722();
		}

		protected override string GetSecondLabel()
		{
			return StringTable.Text1723();
		}

		public UnitFormatterFive()
		{
		}
	}

	/// <summary>
	/// Text1730 and Text1731 are the two-operand sum and difference templates; PairFormatterSeven
	/// and QuadFormatter use the same entries.
	/// </summary>
	internal class PairFormatterThree : AdditionTask
	{
		protected override string FormatSumText(int first, int second)
		{
			return string.Format(StringTable.Text1730(), first, second);
		}

		protected override string FormatDifferenceText(int first, int second)
		{
			return string.Format(StringTable.Text1731(), first, second);
		}

		public PairFormatterThree()
		{
		}
	}

	/// <summary>
	/// Handles Failed, Paused and Resumed.
	/// </summary>
	internal class PairRuleSetThree : ShuffledTrialFactory
	{
		public PairRuleSetThree()
		{
			base.name = StringTable.Text1732();
		}

		public override ITimedItem Resolve(Phase phase)
		{
			switch (phase)
			{
			case Phase.Failed:
				return new UnitFormatterSix();
			case Phase.Paused:
				return new PairFormatterThree();
			case Phase.Resumed:
				return new ZeroRuleTwentyThree();
			default:
				throw new LookupException(phase);
			}
		}
	}

	internal class ZeroRuleTwentyThree : MixedArithmeticTask
	{
		public ZeroRuleTwentyThree()
		{
		}
	}

	internal class UnitFormatterSix : LargeNumberTask
	{
		/// <summary>
		/// Same label pair as the other Text1722/Text1723 overrides, used here as parent text and
		/// hint.
		/// </summary>
		protected override string Parent()
		{
			return StringTable.Text1722();
		}

		protected override string GetHint()
		{
			return StringTable.Text1723();
		}

		public UnitFormatterSix()
		{
		}
	}

	internal class ZeroRuleTwentyFour : SequenceTask
	{
		public ZeroRuleTwentyFour()
		{
		}
	}

	internal class ComplexFormatter : DigitCardTask
	{
		/// <summary>
		/// The prompt is fixed text, with no numbers.
		/// </summary>
		protected override string FormatPrompt()
		{
			return StringTable.Text1733();
		}

		protected override string FormatAnswerText(int first, int second)
		{
			// first goes in unchanged, while second goes through RandomUtil.FormatDigits first, so
			// the two numbers may be rendered differently.
			return string.Format(StringTable.Text1734(), first, RandomUtil.FormatDigits(second));
		}

		protected override string FormatCard(DigitCardTask.DigitCard card)
		{
			// A card's text is whatever DigitCard.ToString returns.
			return card.ToString();
		}

		public ComplexFormatter()
		{
		}
	}

	internal class TripleComponentFormatter : PlaceValueTask
	{
		protected override string FormatPlaceText(PlaceValueTask.PlaceDigit first, PlaceValueTask.PlaceDigit second, PlaceValueTask.PlaceDigit third)
		{
			// Each of the three place digits is rendered by FormatPlace, in order, and placed into
			// Text1228.
			return string.Format(StringTable.Text1228(), this.FormatPlace(first), this.FormatPlace(second), this.FormatPlace(third));
		}

		private string FormatPlace(PlaceValueTask.PlaceDigit place)
		{
			// A digit is written as its value followed by a suffix chosen by its kind; a Tens
			// digit of 4 gives "4" followed by Text1736. Any kind other than Units, Tens or
			// Hundreds throws ArgumentOutOfRangeException naming "place".
			switch (place.digitKind)
			{
			case PlaceValueTask.DigitKind.Units:
				return place.digitValue + StringTable.Text1735();
			case PlaceValueTask.DigitKind.Tens:
				return place.digitValue + StringTable.Text1736();
			case PlaceValueTask.DigitKind.Hundreds:
				return place.digitValue + StringTable.Text1737();
			default:
				throw new ArgumentOutOfRangeException("place");
			}
		}

		public TripleComponentFormatter()
		{
		}
	}

	/// <summary>
	/// Handles Paused, Exited and Active.
	/// </summary>
	internal class ComplexRuleSet : TaskFactory
	{
		public ComplexRuleSet()
		{
			base.name = StringTable.Text1738();
		}

		public override ITimedItem Resolve(Phase phase)
		{
			switch (phase)
			{
			case Phase.Paused:
				return new TripleComponentFormatter();
			case Phase.Exited:
				return new ComplexFormatter();
			case Phase.Active:
				return new ZeroRuleTwentyFour();
			default:
				throw new LookupException(phase);
			}
		}
	}

	internal class ZeroRuleTwentyFive : FactorPairTask
	{
		public ZeroRuleTwentyFive()
		{
		}
	}

	internal class ZeroRuleTwentySix : MultiplyChoiceQuiz
	{
		public ZeroRuleTwentySix()
		{
		}
	}

	/// <summary>
	/// Handles Failed, Exited and Completed.
	/// </summary>
	internal class RuleSetSix : SessionFactory
	{
		public RuleSetSix()
		{
			base.name = StringTable.Text1739();
		}

		public override ITimedItem Resolve(Phase phase)
		{
			switch (phase)
			{
			case Phase.Failed:
				return new UnitFormatterSeven();
			case Phase.Exited:
				return new ZeroRuleTwentyFive();
			case Phase.Completed:
				return new ZeroRuleTwentySix();
			default:
				throw new LookupException(phase);
			}
		}
	}

	internal class UnitFormatterSeven : ProductQuiz
	{
		/// <summary>
		/// GetIntro and GetOutro return the shared label pair.
		/// </summary>
		protected override string GetIntro()
		{
			return StringTable.Text1722();
		}

		protected override string GetOutro()
		{
			return StringTable.Text1723();
		}

		public UnitFormatterSeven()
		{
		}
	}

	internal class ZeroRuleTwentySeven : DivisionQuiz
	{
		public ZeroRuleTwentySeven()
		{
		}
	}

	internal class PairFormatterFour : MixedChoiceQuiz
	{
		/// <summary>
		/// Text1740 also serves as the quotient text in PairFormatterFive and PairFormatterSix.
		/// </summary>
		protected override string FormatQuestion(int first, int second)
		{
			return string.Format(StringTable.Text1740(), first, second);
		}

		public PairFormatterFour()
		{
		}
	}

	/// <summary>
	/// Handles Failed, Paused and Active.
	/// </summary>
	internal class RuleSetSeven : ModeFactory
	{
		public RuleSetSeven()
		{
			base.name = StringTable.Text1741();
		}

		public override ITimedItem Resolve(Phase phase)
		{
			switch (phase)
			{
			case Phase.Failed:
				return new UnitFormatterEight();
			case Phase.Paused:
				return new PairFormatterFour();
			case Phase.Active:
				return new ZeroRuleTwentySeven();
			default:
				throw new LookupException(phase);
			}
		}
	}

	internal class UnitFormatterEight : ProductQuizWithHints
	{
		protected override string GetIntro()
		{
			return StringTable.Text1722();
		}

		protected override string GetOutro()
		{
			return StringTable.Text1723();
		}

		public UnitFormatterEight()
		{
		}
	}

	internal class ZeroRuleTwentyEight : TripleSumQuiz
	{
		public ZeroRuleTwentyEight()
		{
		}
	}

	internal class ZeroRuleTwentyNine : ThreeNumberQuiz
	{
		public ZeroRuleTwentyNine()
		{
		}
	}

	/// <summary>
	/// Handles Completed, Resumed and Exited; Active, Paused and Failed throw.
	/// </summary>
	internal class RuleSetEight : ExerciseFactory
	{
		public RuleSetEight()
		{
			base.name = StringTable.Text1742();
		}

		public override ITimedItem Resolve(Phase phase)
		{
			switch (phase)
			{
			case Phase.Completed:
				return new ZeroRuleTwentyNine();
			case Phase.Resumed:
				return new ZeroRuleThirty();
			case Phase.Exited:
				return new ZeroRuleTwentyEight();
			default:
				throw new LookupException(phase);
			}
		}
	}

	internal class ZeroRuleThirty : SumPuzzle
	{
		public ZeroRuleThirty()
		{
		}
	}

	internal class PairFormatterFive : TimesTablePuzzle
	{
		/// <summary>
		/// Text1743 for products and Text1740 for quotients; PairFormatterSix uses the identical
		/// pair.
		/// </summary>
		protected override string FormatProductText(int first, int second)
		{
			return string.Format(StringTable.Text1743(), first, second);
		}

		protected override string FormatQuotientText(int first, int second)
		{
			return string.Format(StringTable.Text1740(), first, second);
		}

		public PairFormatterFive()
		{
		}
	}

	internal class UnitFormatterNine : TimesTableHintPuzzle
	{
		protected override string FormatPrompt()
		{
			return StringTable.Text1722();
		}

		protected override string FormatHintText()
		{
			return StringTable.Text1723();
		}

		public UnitFormatterNine()
		{
		}
	}

	internal class PairFormatterSix : TimesTableChoicePuzzle
	{
		protected override string FormatProductText(int first, int second)
		{
			return string.Format(StringTable.Text1743(), first, second);
		}

		protected override string FormatQuotientText(int first, int second)
		{
			return string.Format(StringTable.Text1740(), first, second);
		}

		public PairFormatterSix()
		{
		}
	}

	/// <summary>
	/// Handles Paused, Active and Completed with three times-table puzzles.
	/// </summary>
	internal class RuleSetNine : PuzzleFactory
	{
		public RuleSetNine()
		{
			base.name = StringTable.Text1744();
		}

		public override ITimedItem Resolve(Phase phase)
		{
			switch (phase)
			{
			case Phase.Paused:
				return new PairFormatterSix();
			case Phase.Active:
				return new PairFormatterFive();
			case Phase.Completed:
				return new UnitFormatterNine();
			default:
				throw new LookupException(phase);
			}
		}
	}

	internal class PairFormatterSeven : AdditionSubtractionPuzzle
	{
		protected override string FormatSumText(int first, int second)
		{
			return string.Format(StringTable.Text1730(), first, second);
		}

		protected override string FormatDifferenceText(int first, int second)
		{
			return string.Format(StringTable.Text1731(), first, second);
		}

		public PairFormatterSeven()
		{
		}
	}

	/// <summary>
	/// Handles Resumed, Paused and Failed.
	/// </summary>
	internal class RuleSetTen : ArithmeticPuzzleFactory
	{
		public RuleSetTen()
		{
			base.name = StringTable.Text1745();
		}

		public override ITimedItem Resolve(Phase phase)
		{
			switch (phase)
			{
			case Phase.Resumed:
				return new ZeroRuleThirtyOne();
			case Phase.Paused:
				return new PairFormatterSeven();
			case Phase.Failed:
				return new ZeroRuleThirtyTwo();
			default:
				throw new LookupException(phase);
			}
		}
	}

	internal class ZeroRuleThirtyOne : SequenceChoicePuzzle
	{
		public ZeroRuleThirtyOne()
		{
		}
	}

	internal class ZeroRuleThirtyTwo : MixedOperationPuzzle
	{
		public ZeroRuleThirtyTwo()
		{
		}
	}

	internal class ZeroRuleThirtyThree : MultiDigitPuzzle
	{
		public ZeroRuleThirtyThree()
		{
		}
	}

	internal class WordProvider : DecompositionExercise
	{
		/// <summary>
		/// The base class receives a new NumberWordsEn on each call of this hook.
		/// </summary>
		protected override INumericLabel CreateNumberFormatter()
		{
			return new NumberWordsEn();
		}

		protected override string FormatNumber(string text)
		{
			// The number text fills Text1727, the same template WordFormatterTwo uses.
			return string.Format(StringTable.Text1727(), text);
		}

		public WordProvider()
		{
		}
	}

	/// <summary>
	/// Handles Active, Resumed and Paused.
	/// </summary>
	internal class RuleSetEleven : GroupedPuzzleFactory
	{
		public RuleSetEleven()
		{
			base.name = StringTable.Text1746();
		}

		public override ITimedItem Resolve(Phase phase)
		{
			switch (phase)
			{
			case Phase.Active:
				return new ZeroRuleThirtyThree();
			case Phase.Resumed:
				return new UnitFormatterTen();
			case Phase.Paused:
				return new WordProvider();
			default:
				throw new LookupException(phase);
			}
		}
	}

	internal class UnitFormatterTen : CompareNumbersExercise
	{
		protected override string CreatePromptText()
		{
			return StringTable.Text1722();
		}

		protected override string CreateHintText()
		{
			return StringTable.Text1723();
		}

		public UnitFormatterTen()
		{
		}
	}

	internal class TripleFormatter : SplitSumExercise
	{
		protected override string FormatTwoParts(int first, int second)
		{
			return string.Format(StringTable.Text1730(), first, second);
		}

		protected override string FormatThreeParts(int first, int second, int third)
		{
			// Text1747 also serves as QuadFormatter's difference-chain template.
			return string.Format(StringTable.Text1747(), first, second, third);
		}

		public TripleFormatter()
		{
		}
	}

	internal class ZeroRuleThirtyFour : QuadSplitExercise
	{
		public ZeroRuleThirtyFour()
		{
		}
	}

	/// <summary>
	/// Handles Active, Completed and Failed.
	/// </summary>
	internal class RuleSetTwelve : ExerciseFactory2
	{
		public RuleSetTwelve()
		{
			base.name = StringTable.Text1748();
		}

		public override ITimedItem Resolve(Phase phase)
		{
			switch (phase)
			{
			case Phase.Active:
				return new TripleFormatter();
			case Phase.Completed:
				return new ZeroRuleThirtyFour();
			case Phase.Failed:
				return new UnitFormatterEleven();
			default:
				throw new LookupException(phase);
			}
		}
	}

	internal class UnitFormatterEleven : PairSumExercise
	{
		/// <summary>
		/// This override uses its own entries, Text1749 and Text1750, rather than the shared pair.
		/// </summary>
		protected override string Parent()
		{
			return StringTable.Text1749();
		}

		protected override string SecondPromptText()
		{
			return StringTable.Text1750();
		}

		public UnitFormatterEleven()
		{
		}
	}

	internal class ZeroRuleThirtyFive : DifferenceTableExercise
	{
		public ZeroRuleThirtyFive()
		{
		}
	}

	/// <summary>
	/// Handles Failed, Exited and Resumed.
	/// </summary>
	internal class RuleSetThirteen : AdvancedExerciseFactory
	{
		public RuleSetThirteen()
		{
			base.name = StringTable.Text1751();
		}

		public override ITimedItem Resolve(Phase phase)
		{
			switch (phase)
			{
			case Phase.Failed:
				return new ZeroRuleNine();
			case Phase.Exited:
				return new ZeroRuleThirtyFive();
			case Phase.Resumed:
				return new ZeroRuleTen();
			default:
				throw new LookupException(phase);
			}
		}
	}
}

namespace Localization
{
	internal class ZeroRuleTen : TimedDifferenceExercise
	{
		public ZeroRuleTen()
		{
		}
	}

	internal class ZeroRuleNine : PairComparisonExercise
	{
		public ZeroRuleNine()
		{
		}
	}

	internal class ZeroRuleEleven : PairSumLevel
	{
		public ZeroRuleEleven()
		{
		}
	}

	internal class PairFormatterLocal : PairPickLevel
	{
		/// <summary>
		/// Same sum template as the other two-operand sum hooks.
		/// </summary>
		protected override string FormatPrompt(int first, int second)
		{
			return string.Format(StringTable.Text1730(), first, second);
		}

		public PairFormatterLocal()
		{
		}
	}

	/// <summary>
	/// Handles Exited, Resumed and Paused.
	/// </summary>
	internal class PairRuleSet : LevelFactory
	{
		public PairRuleSet()
		{
			base.name = StringTable.Text1752();
		}

		public override ITimedItem Resolve(Phase phase)
		{
			switch (phase)
			{
			case Phase.Exited:
				return new ZeroRuleEleven();
			case Phase.Resumed:
				return new ZeroRuleTwelve();
			case Phase.Paused:
				return new PairFormatterLocal();
			default:
				throw new LookupException(phase);
			}
		}
	}

	internal class ZeroRuleTwelve : ChoicePickLevel
	{
		public ZeroRuleTwelve()
		{
		}
	}

	/// <summary>
	/// Fills four hooks: two-operand sum and difference, and three-operand sum and difference
	/// chains.
	/// </summary>
	internal class QuadFormatter : EquationLevel
	{
		protected override string FormatSum(int first, int second)
		{
			return string.Format(StringTable.Text1730(), first, second);
		}

		protected override string FormatDifference(int first, int second)
		{
			return string.Format(StringTable.Text1731(), first, second);
		}

		protected override string FormatSumChain(int first, int second, int third)
		{
			return string.Format(StringTable.Text1753(), first, second, third);
		}

		protected override string FormatDifferenceChain(int first, int second, int third)
		{
			return string.Format(StringTable.Text1747(), first, second, third);
		}

		public QuadFormatter()
		{
		}
	}

	/// <summary>
	/// Handles Resumed, Paused and Failed.
	/// </summary>
	internal class QuadRuleSet : DifficultyFactory
	{
		public QuadRuleSet()
		{
			base.name = StringTable.Text1754();
		}

		public override ITimedItem Resolve(Phase phase)
		{
			switch (phase)
			{
			case Phase.Resumed:
				return new ZeroRuleThirteen();
			case Phase.Paused:
				return new QuadFormatter();
			case Phase.Failed:
				return new UnitFormatter();
			default:
				throw new LookupException(phase);
			}
		}
	}

	internal class ZeroRuleThirteen : MentalMathLevel
	{
		public ZeroRuleThirteen()
		{
		}
	}

	internal class UnitFormatter : CompareLevel
	{
		/// <summary>
		/// Still uses Text1722 and Text1723, not the Text1768/Text1769 pair used by the other
		/// labels in this namespace.
		/// </summary>
		protected override string Parent()
		{
			return StringTable.Text1722();
		}

		protected override string RightLabel()
		{
			return StringTable.Text1723();
		}

		public UnitFormatter()
		{
		}
	}

	internal class ZeroRuleFourteen : SumQuestionLevel
	{
		public ZeroRuleFourteen()
		{
		}
	}

	internal class ZeroRuleFifteen : MultiplicationTableQuiz
	{
		public ZeroRuleFifteen()
		{
		}
	}

	internal class UnitFormatterTwo : SumPairQuiz
	{
		protected override string FirstOperandLabel()
		{
			return StringTable.Text1722();
		}

		protected override string SecondOperandLabel()
		{
			return StringTable.Text1723();
		}

		public UnitFormatterTwo()
		{
		}
	}

	/// <summary>
	/// Same switch-then-check shape as CountRuleSet: Active and Completed inside the switch, then
	/// Exited, and any other phase throws.
	/// </summary>
	internal class SpecialRuleSet : BasicQuizFactory
	{
		public SpecialRuleSet()
		{
			base.name = StringTable.Text1755();
		}

		public override ITimedItem Resolve(Phase phase)
		{
			switch (phase)
			{
			case Phase.Active:
				return new ZeroRuleFourteen();
			case Phase.Completed:
				return new UnitFormatterTwo();
			}
			if (phase != Phase.Exited)
			{
				throw new LookupException(phase);
			}
			return new ZeroRuleFifteen();
		}
	}

	internal class ZeroRuleSixteen : SequenceQuiz
	{
		public ZeroRuleSixteen()
		{
		}
	}

	internal class ZeroRuleSeventeen : OperationTripleQuiz
	{
		public ZeroRuleSeventeen()
		{
		}
	}

	internal class PairFormatterTwo : SplitNumberQuiz
	{
		protected override string FormatSplit(int first, int second)
		{
			return string.Format(StringTable.Text1756(), first, second);
		}

		public PairFormatterTwo()
		{
		}
	}

	/// <summary>
	/// Same phase mapping as RangeRuleSet, but with its own name and split template.
	/// </summary>
	internal class PairRuleSetTwo : ExtendedQuizFactory
	{
		public PairRuleSetTwo()
		{
			base.name = StringTable.Text1757();
		}

		public override ITimedItem Resolve(Phase phase)
		{
			switch (phase)
			{
			case Phase.Active:
				return new ZeroRuleSixteen();
			case Phase.Paused:
				return new PairFormatterTwo();
			case Phase.Completed:
				return new ZeroRuleSeventeen();
			default:
				throw new LookupException(phase);
			}
		}
	}
}

namespace NumberWords
{
	/// <summary>
	/// Spells numbers in a second scheme. A count of one is written as the bare singular scale
	/// word, plain spaces join counts to scale words, and the singular or plural form depends on
	/// the whole group value rather than its last two digits.
	/// </summary>
	internal class NumberWordsAlt : INumericLabel
	{
		public int Number()
		{
			return 12;
		}

		public string Format(long number)
		{
			StringBuilder stringBuilder = new StringBuilder();
			// Same limit and message as NumberWordsEn.
			if (number > (long)Math.Pow(10.0, 12.0))
			{
				throw new ArgumentOutOfRangeException(string.Format(StringTable.Text643(), this.Number()));
			}
			Func<long, long, int> groupValue = (long divisor, long modulus) => (int)(number % modulus / divisor);
			Func<long, long, long> remainder = (long divisor, long modulus) => number % modulus % divisor;
			long upperBound = (long)Math.Pow(10.0, 12.0);
			long lowerBound = (long)Math.Pow(10.0, 9.0);
			// remaining starts as number and is cut down to the part below each scale that is
			// written, so each later test sees only the lower digits.
			long remaining = number;
			if (remaining >= lowerBound)
			{
				int group = groupValue(lowerBound, upperBound);
				// When group is 1, only the singular scale word is written and the count is left
				// out. For example, 1,000,000 becomes just the singular million form, while
				// 3,000,000 becomes the group words for 3, a space, and the plural form.
				if (group > 1)
				{
					this.AppendGroup(stringBuilder, group);
					stringBuilder.Append(' ').Append(billionForms[PluralForm]);
				}
				else
				{
					stringBuilder.Append(billionForms[SingularForm]);
				}
				// For 1,002,017, remaining becomes 2017 after the millions; it is non-zero, so a
				// space is written before the thousands words.
				remaining = remainder(lowerBound, upperBound);
				if (remaining != 0L)
				{
					stringBuilder.Append(' ');
				}
			}
			upperBound = (long)Math.Pow(10.0, 9.0);
			lowerBound = (long)Math.Pow(10.0, 6.0);
			// Once billions are handled, remaining is below 10^9, so this test needs no modulus,
			// unlike NumberWordsEn.
			if (remaining >= lowerBound)
			{
				int group = groupValue(lowerBound, upperBound);
				if (group > 1)
				{
					this.AppendGroup(stringBuilder, group);
					stringBuilder.Append(' ').Append(millionForms[PluralForm]);
				}
				else
				{
					stringBuilder.Append(millionForms[SingularForm]);
				}
				remaining = remainder(lowerBound, upperBound);
				if (remaining != 0L)
				{
					stringBuilder.Append(' ');
				}
			}
			upperBound = (long)Math.Pow(10.0, 6.0);
			lowerBound = (long)Math.Pow(10.0, 3.0);
			if (remaining >= lowerBound)
			{
				// groupValue still reads the original number: for 1,002,017 it gives 1,002,017 %
				// 10^6 / 1000 = 2. The thousands then read as unitWords[2], a space, and the
				// plural thousand form.
				int group = groupValue(lowerBound, upperBound);
				if (group > 1)
				{
					this.AppendGroup(stringBuilder, group);
					stringBuilder.Append(' ');
					stringBuilder.Append(thousandForms[PluralForm]);
				}
				else
				{
					stringBuilder.Append(thousandForms[SingularForm]);
				}
				remaining = remainder(lowerBound, upperBound);
				if (remaining != 0L)
				{
					stringBuilder.Append(' ');
				}
			}
			upperBound = (long)Math.Pow(10.0, 3.0);
			lowerBound = (long)Math.Pow(10.0, 0.0);
			// For 1,002,017, remaining is 17, which becomes teenWords[7].
			if (remaining >= lowerBound)
			{
				this.AppendGroup(stringBuilder, groupValue(lowerBound, upperBound));
			}
			else if (number == 0L)
			{
				// Zero is spelled only when the whole number is 0. For 2000, remaining is 0 but
				// number is not, so nothing more is written. A negative number passes no test and
				// gives an empty string.
				stringBuilder.Append(unitWords[0]);
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Writes one group from 0 to 999 using the unit, teen and tens tables and the hundred
		/// forms. Units and tens are joined by a plain space.
		/// </summary>
		private void AppendGroup(StringBuilder builder, int group)
		{
			int hundreds = group / 100;
			int rest = group - hundreds * 100;
			int tens = rest / 10;
			int units = rest % 10;
			if (group >= 100)
			{
				// A hundreds digit above 1 is written as its unit word, a space and the plural
				// hundred form; a digit of 1 gives only the singular form. For 215 the output is
				// unitWords[2], space, hundredForms[1], Text338, then teenWords[5].
				if (hundreds > 1)
				{
					builder.Append(unitWords[hundreds]);
					builder.Append(' ');
					builder.Append(hundredForms[PluralForm]);
				}
				else
				{
					builder.Append(hundredForms[SingularForm]);
				}
				if (group % 100 != 0)
				{
					// Text338, not a plain space, separates the hundreds from what follows, and
					// only when tens or units are non-zero.
					builder.Append(StringTable.Text338());
				}
			}
			// From 20 up the tens word is used, so 20 writes tenWords[2] alone and tenWords
			// indexes 0 and 1 are never read.
			if (rest >= 20)
			{
				builder.Append(tenWords[tens]);
				if (rest % 10 != 0)
				{
					builder.Append(' ');
					builder.Append(unitWords[units]);
					return;
				}
			}
			else
			{
				if (rest >= 10 && rest < 20)
				{
					// Teens are indexed from zero, so 13 reads teenWords[3].
					int teenIndex = rest - 10;
					builder.Append(teenWords[teenIndex]);
					return;
				}
				// A rest of 0 writes nothing, so 300 ends after the hundreds words.
				if (rest < 10 && rest > 0)
				{
					builder.Append(unitWords[rest]);
				}
			}
		}

		public NumberWordsAlt()
		{
		}

		/// <summary>
		/// Indexed by digit. Index 0 is read only when the whole number is 0, because the hundreds
		/// path needs a digit above 1 and the units paths need 1 to 9.
		/// </summary>
		private static readonly string[] unitWords = new string[]
		{
			StringTable.Text994(),
			StringTable.Text995(),
			StringTable.Text996(),
			StringTable.Text997(),
			StringTable.Text998(),
			StringTable.Text999(),
			StringTable.Text1000(),
			StringTable.Text1001(),
			StringTable.Text1002(),
			StringTable.Text1003()
		};

		/// <summary>
		/// Ten entries for 10 through 19, at index value minus 10.
		/// </summary>
		private static readonly string[] teenWords = new string[]
		{
			StringTable.Text1004(),
			StringTable.Text1005(),
			StringTable.Text1006(),
			StringTable.Text1007(),
			StringTable.Text1008(),
			StringTable.Text1009(),
			StringTable.Text1010(),
			StringTable.Text1011(),
			StringTable.Text1012(),
			StringTable.Text1013()
		};

		/// <summary>
		/// Indexed by the tens digit. Index 1 uses the same entry as teenWords[0].
		/// </summary>
		private static readonly string[] tenWords = new string[]
		{
			StringTable.Text163(),
			StringTable.Text1004(),
			StringTable.Text1014(),
			StringTable.Text1015(),
			StringTable.Text1016(),
			StringTable.Text1017(),
			StringTable.Text1018(),
			StringTable.Text1019(),
			StringTable.Text1020(),
			StringTable.Text1021()
		};

		/// <summary>
		/// The two indexes into each two-entry scale array: singular at 0, plural at 1.
		/// </summary>
		private static readonly int SingularForm = 0;

		private static readonly int PluralForm = 1;

		/// <summary>
		/// Each scale array is [singular, plural]. The singular entry stands alone for a count of
		/// one, with no number word before it.
		/// </summary>
		private static readonly string[] hundredForms = new string[]
		{
			StringTable.Text1022(),
			StringTable.Text1023()
		};

		private static readonly string[] thousandForms = new string[]
		{
			StringTable.Text1024(),
			StringTable.Text1025()
		};

		private static readonly string[] millionForms = new string[]
		{
			StringTable.Text1026(),
			StringTable.Text1027()
		};

		private static readonly string[] billionForms = new string[]
		{
			StringTable.Text1028(),
			StringTable.Text1029()
		};
	}
}

namespace Localization
{
	internal class DecimalTripleFormatterLocal : CoinProblemGenerator
	{
		/// <summary>
		/// Mirrors DecimalTripleFormatter with template Text1758; the decimals are again formatted
		/// under the current culture.
		/// </summary>
		protected override string FormatProblem(decimal first, decimal second, int count)
		{
			return string.Format(StringTable.Text1758(), first, second, count);
		}

		public DecimalTripleFormatterLocal()
		{
		}
	}

	internal class DecimalPairFormatterLocal : PercentageQuiz
	{
		protected override string FormatValues(decimal first, decimal second)
		{
			return string.Format(StringTable.Text1759(), first, second);
		}

		public DecimalPairFormatterLocal()
		{
		}
	}

	/// <summary>
	/// Same phase mapping as DecimalRuleSet, resolving to the local formatter variants.
	/// </summary>
	internal class DecimalRuleSetLocal : ProblemFactory
	{
		public DecimalRuleSetLocal()
		{
			base.name = StringTable.Text1760();
		}

		public override ITimedItem Resolve(Phase phase)
		{
			switch (phase)
			{
			case Phase.Paused:
				return new DecimalPairFormatterLocal();
			case Phase.Resumed:
				return new CountPairFormatterLocal();
			case Phase.Completed:
				return new DecimalTripleFormatterLocal();
			default:
				throw new LookupException(phase);
			}
		}
	}

	internal class CountPairFormatterLocal : FractionQuiz
	{
		protected override string FormatFraction(int numerator, int denominator)
		{
			return string.Format(StringTable.Text1761(), numerator, denominator);
		}

		public CountPairFormatterLocal()
		{
		}
	}

	internal class TripleCountFormatterLocal : IntervalQuiz
	{
		protected override string FormatBetween(int lower, int upper)
		{
			return string.Format(StringTable.Text1762(), lower, upper);
		}

		protected override string FormatBelow(int limit)
		{
			return string.Format(StringTable.Text1763(), limit);
		}

		protected override string FormatAbove(int limit)
		{
			return string.Format(StringTable.Text1764(), limit);
		}

		public TripleCountFormatterLocal()
		{
		}
	}

	internal class SingleCountFormatterLocal : OrderingQuiz
	{
		protected override string AscendingPrompt()
		{
			return StringTable.Text1765();
		}

		protected override string DescendingPrompt()
		{
			return StringTable.Text1766();
		}

		public SingleCountFormatterLocal()
		{
		}
	}

	/// <summary>
	/// Same phase mapping as SingleRuleSet.
	/// </summary>
	internal class SingleRuleSetLocal : QuizFactory
	{
		public SingleRuleSetLocal()
		{
			base.name = StringTable.Text1767();
		}

		public override ITimedItem Resolve(Phase phase)
		{
			switch (phase)
			{
			case Phase.Paused:
				return new SingleCountFormatterLocal();
			case Phase.Exited:
				return new TripleCountFormatterLocal();
			case Phase.Failed:
				return new SingleUnitFormatterLocal();
			default:
				throw new LookupException(phase);
			}
		}
	}

	internal class SingleUnitFormatterLocal : ComparisonQuiz
	{
		/// <summary>
		/// Uses the Text1768/Text1769 label pair, which several classes below repeat.
		/// </summary>
		protected override string Parent()
		{
			return StringTable.Text1768();
		}

		protected override string ReversePrompt()
		{
			return StringTable.Text1769();
		}

		public SingleUnitFormatterLocal()
		{
		}
	}

	internal class ZeroRuleThree : PlaceValueLesson
	{
		public ZeroRuleThree()
		{
		}
	}

	internal class ZeroRuleFour : SeriesLesson
	{
		protected override string PrimaryLabel()
		{
			return StringTable.Text1768();
		}

		protected override string SecondaryLabel()
		{
			return StringTable.Text1769();
		}

		public ZeroRuleFour()
		{
		}
	}

	internal class ZeroRuleFive : ProductGridLesson
	{
		public ZeroRuleFive()
		{
		}
	}

	/// <summary>
	/// Same mapping as ZeroRuleSetThree, with its own name.
	/// </summary>
	internal class ZeroRuleSet : MeasurementLessonFactory
	{
		public ZeroRuleSet()
		{
			base.name = StringTable.Text1770();
		}

		public override ITimedItem Resolve(Phase phase)
		{
			switch (phase)
			{
			case Phase.Active:
				return new ZeroRuleThree();
			case Phase.Paused:
				return new ZeroRuleFive();
			case Phase.Completed:
				return new ZeroRuleFour();
			default:
				throw new LookupException(phase);
			}
		}
	}

	internal class ZeroRuleSix : ThousandsLesson
	{
		public ZeroRuleSix()
		{
		}
	}

	internal class ZeroRuleSeven : MultiplicationTrial
	{
		public ZeroRuleSeven()
		{
		}
	}

	/// <summary>
	/// Same mapping as RangeRuleSetTwo.
	/// </summary>
	internal class ZeroRuleSetTwo : ScaleLessonFactory
	{
		public ZeroRuleSetTwo()
		{
			base.name = StringTable.Text1771();
		}

		public override ITimedItem Resolve(Phase phase)
		{
			switch (phase)
			{
			case Phase.Active:
				return new ZeroRuleSix();
			case Phase.Paused:
				return new ZeroRuleSeven();
			case Phase.Resumed:
				return new ZeroRuleEight();
			default:
				throw new LookupException(phase);
			}
		}
	}

	internal class ZeroRuleEight : ComparisonTrial
	{
		public ZeroRuleEight()
		{
		}
	}

	/// <summary>
	/// Same flow as NumberWordsWriter, but words come from NumberWordsAlt and fill Text1772; for
	/// exponent 6 the words are the bare singular million form.
	/// </summary>
	internal class NumberWordsPresenter : OrderingTrial
	{
		protected override void SetAnswerText(QuizContent content, int value, int exponent)
		{
			int power = (int)Math.Pow(10.0, (double)exponent);
			string words = this.numberWords.Format(power);
			((ContentItem)content).Content(string.Format(StringTable.Text1772(), value, words));
		}

		public NumberWordsPresenter()
		{
		}

		/// <summary>
		/// NumberWordsAlt keeps its tables static and builds a new StringBuilder per call, so this
		/// one instance serves every answer.
		/// </summary>
		private INumericLabel numberWords = new NumberWordsAlt();
	}

	internal class SingleUnitFormatterTwo : RoundingTrial
	{
		protected override string GetFirstLabel()
		{
			return StringTable.Text1768();
		}

		protected override string GetSecondLabel()
		{
			return StringTable.Text1769();
		}

		public SingleUnitFormatterTwo()
		{
		}
	}

	internal class WordFormatter : CountingTrial
	{
		protected override string FormatValue(long value)
		{
			// Digits are formatted by RandomUtil before being placed into Text1773.
			string digits = RandomUtil.FormatDigits(value);
			return string.Format(StringTable.Text1773(), digits);
		}

		public WordFormatter()
		{
		}
	}
}
