/*
 * Maps Phase values to quiz, puzzle, exercise and level objects through twelve factories. Each
 * factory sets its name from StringTable in its constructor. In Resolve, each one returns a new
 * instance for three Phase values and throws LookupException for any other key. The other classes
 * subclass Exercises3 or Quiz bases and either only inherit them or override text hooks, so
 * prompts, labels and questions are read from StringTable. Several entries are shared across
 * types: 1922 and 1923 for paired intro/outro or label texts, and 1938 for two-number prompts.
 */
using Core;
using Core2;
using App.Strings;

namespace NumberWords.Forms
{

	class DefaultFormFactory : Quiz.SessionFactory
	{
		public DefaultFormFactory()
		{
			name = StringTable.Text1945();
		}


		/// <summary>
		/// Only Failed, Exited and Completed resolve here; any other Phase value throws
		/// LookupException, so callers must pass only the keys this factory lists.
		/// </summary>
		public override ITimedItem Resolve(Phase key)
		{
			switch (key)
			{
				case Phase.Failed:
					return new SingularNounForms();

				case Phase.Exited:
					return new PlainQuizI();

				case Phase.Completed:
					return new ThirdFormFallback();

			}

			throw new LookupException(key);
		}
	}



	/// <summary>
	/// All of its behavior comes from Quiz.MultiplyChoiceQuiz; DefaultFormFactory returns it for
	/// Phase.Completed.
	/// </summary>
	class ThirdFormFallback : Quiz.MultiplyChoiceQuiz
	{
	}


	/// <summary>
	/// Supplies the intro and outro of Quiz.ProductQuiz. NounPhraseForms returns the same two
	/// entries on top of its hint-based base.
	/// </summary>
	class SingularNounForms : Quiz.ProductQuiz
	{
		override protected string GetIntro()
		{
			return StringTable.Text1922();
		}


		override protected string GetOutro()
		{
			return StringTable.Text1923();
		}
	}


	class ZeroCountForm : Quiz.DivisionQuiz
	{
	}



	class CountFormFactory : Quiz.ModeFactory
	{
		public CountFormFactory()
		{
			name = StringTable.Text1946();
		}


		/// <summary>
		/// Paused and Active map here as well as Failed, unlike DefaultFormFactory, so the same
		/// Phase value can yield different items depending on which factory is asked.
		/// </summary>
		public override ITimedItem Resolve(Phase key)
		{
			switch (key)
			{
				case Phase.Failed:
					return new NounPhraseForms();

				case Phase.Paused:
					return new CountPhraseForm();

				case Phase.Active:
					return new ZeroCountForm();
			}

			throw new LookupException(key);
		}
	}


	class CountPhraseForm : Quiz.MixedChoiceQuiz
	{
		/// <summary>
		/// first fills {0} and second fills {1}. If Text1947 used a placeholder index above 1,
		/// string.Format would throw FormatException.
		/// </summary>
		override protected string FormatQuestion(int first, int second)
		{
			return string.Format(StringTable.Text1947(), first, second);
		}
	}



	class NounPhraseForms : Exercises3.ProductQuizWithHints
	{
		override protected string GetIntro()
		{
			return StringTable.Text1922();
		}


		override protected string GetOutro()
		{
			return StringTable.Text1923();
		}
	}



	class PluralAlternateForm : Exercises3.TripleSumQuiz
	{
	}


	class PluralFormFactory : Exercises3.ExerciseFactory
	{
		public PluralFormFactory()
		{
			name = StringTable.Text1948();
		}


		/// <summary>
		/// Completed, Resumed and Exited each build a fresh puzzle, so no state is shared between
		/// calls.
		/// </summary>
		public override ITimedItem Resolve(Phase key)
		{
			switch (key)
			{
				case Phase.Completed:
					return new OrdinalPluralForm();

				case Phase.Resumed:
					return new OrdinalShortForm();

				case Phase.Exited:
					return new PluralAlternateForm();
			}

			throw new LookupException(key);
		}
	}


	class OrdinalPluralForm : Exercises3.ThreeNumberQuiz
	{
	}



	class OrdinalShortForm : Exercises3.SumPuzzle
	{
	}


	/// <summary>
	/// Uses the same product and quotient entries, 1949 and 1950, as FractionPhraseForms, but on a
	/// different puzzle base.
	/// </summary>
	class FractionPhraseForm : Exercises3.TimesTablePuzzle
	{
		override protected string FormatProductText(int first, int second)
		{
			return string.Format(StringTable.Text1949(), first, second);
		}


		override protected string FormatQuotientText(int first, int second)
		{
			return string.Format(StringTable.Text1950(), first, second);
		}
	}



	class FractionFormFactory : Exercises3.PuzzleFactory
	{
		public FractionFormFactory()
		{
			name = StringTable.Text1951();
		}


		public override ITimedItem Resolve(Phase key)
		{
			switch (key)
			{
				case Phase.Paused:
					return new FractionPhraseForms();

				case Phase.Active:
					return new FractionPhraseForm();

				case Phase.Completed:
					return new FractionNounForms();
			}

			throw new LookupException(key);
		}
	}


	/// <summary>
	/// The prompt and hint texts are the shared 1922 and 1923 entries, here passed through
	/// FormatPrompt and FormatHintText.
	/// </summary>
	class FractionNounForms : Exercises3.TimesTableHintPuzzle
	{
		override protected string FormatPrompt()
		{
			return StringTable.Text1922();
		}


		override protected string FormatHintText()
		{
			return StringTable.Text1923();
		}
	}



	class FractionPhraseForms : Exercises3.TimesTableChoicePuzzle
	{
		override protected string FormatProductText(int first, int second)
		{
			return string.Format(StringTable.Text1949(), first, second);
		}


		override protected string FormatQuotientText(int first, int second)
		{
			return string.Format(StringTable.Text1950(), first, second);
		}
	}



	class ScalePhraseFactory : Exercises3.ArithmeticPuzzleFactory
	{
		public ScalePhraseFactory()
		{
			name = StringTable.Text1952();
		}


		public override ITimedItem Resolve(Phase key)
		{
			switch (key)
			{
				case Phase.Resumed:
					return new ScaleZeroForm();

				case Phase.Paused:
					return new ScalePhrase();

				case Phase.Failed:
					return new ScaleOneForm();
			}

			throw new LookupException(key);
		}
	}



	/// <summary>
	/// Sum and difference prompts use entries 1938 and 1939, the same pair MillionPhrase uses for
	/// its two-operand texts.
	/// </summary>
	class ScalePhrase : Exercises3.AdditionSubtractionPuzzle
	{
		override protected string FormatSumText(int first, int second)
		{
			return string.Format(StringTable.Text1938(), first, second);
		}


		override protected string FormatDifferenceText(int first, int second)
		{
			return string.Format(StringTable.Text1939(), first, second);
		}
	}



	class ScaleZeroForm : Exercises3.SequenceChoicePuzzle
	{
	}



	class ScaleOneForm : Exercises3.MixedOperationPuzzle
	{
	}


	class ScaleMultiForm : Exercises3.MultiDigitPuzzle
	{
	}



	/// <summary>
	/// Distinct from Localization2.ScaleFormFactory below; code that imports both namespaces must
	/// qualify the name.
	/// </summary>
	class ScaleFormFactory : Exercises3.GroupedPuzzleFactory
	{
		public ScaleFormFactory()
		{
			name = StringTable.Text1953();
		}


		public override ITimedItem Resolve(Phase key)
		{
			switch (key)
			{
				case Phase.Active:
					return new ScaleMultiForm();

				case Phase.Resumed:
					// The Resumed and Paused items are built from types in Localization2, so this
					// factory depends on that namespace.
					return new Localization2.ExtendedNounForms();

				case Phase.Paused:
					return new Localization2.ExtendedPhraseForm();
			}

			throw new LookupException(key);
		}
	}
}


namespace Localization2
{

	class ExtendedPhraseForm : Exercises3.DecompositionExercise
	{
		/// <summary>
		/// Numbers are spelled with Exercises3.NumberToWords, not RussianNumberWords. FormatNumber
		/// then places the spelled text into Text1954 as {0}.
		/// </summary>
		override protected INumericLabel CreateNumberFormatter()
		{
			return new Exercises3.NumberToWords();
		}


		override protected string FormatNumber(string number)
		{
			return string.Format(StringTable.Text1954(), number);
		}
	}


	class ExtendedNounForms : Exercises3.CompareNumbersExercise
	{
		override protected string CreatePromptText()
		{
			return StringTable.Text1922();
		}


		override protected string CreateHintText()
		{
			return StringTable.Text1923();
		}
	}



	class ScalePhraseTriple : Exercises3.SplitSumExercise
	{
		override protected string FormatTwoParts(int first, int second)
		{
			return string.Format(StringTable.Text1938(), first, second);
		}


		/// <summary>
		/// Entry 1955 takes three values here and is also used for MillionPhrase's difference
		/// chain.
		/// </summary>
		override protected string FormatThreeParts(int first, int second, int third)
		{
			return string.Format(StringTable.Text1955(), first, second, third);
		}
	}



	class ScaleFormFactory : Exercises3.ExerciseFactory2
	{
		public ScaleFormFactory()
		{
			name = StringTable.Text1956();
		}


		public override ITimedItem Resolve(Phase key)
		{
			switch (key)
			{
				case Phase.Completed:
					return new ScaleFinalForm();

				case Phase.Failed:
					return new ScaleNounForms();

				case Phase.Active:
					return new ScalePhraseTriple();
			}

			throw new LookupException(key);
		}
	}



	class ScaleFinalForm : Exercises3.QuadSplitExercise
	{
	}


	/// <summary>
	/// Its two prompt texts come from entries 1957 and 1958, not the 1922/1923 pair used by the
	/// other noun-form classes.
	/// </summary>
	class ScaleNounForms : Exercises3.PairSumExercise
	{
		override protected string Parent()
		{
			return StringTable.Text1957();
		}


		override protected string SecondPromptText()
		{
			return StringTable.Text1958();
		}
	}



	class GroupZeroForm : Exercises3.DifferenceTableExercise
	{
	}



	class GroupFormFactory : Exercises3.AdvancedExerciseFactory
	{
		public GroupFormFactory()
		{
			name = StringTable.Text1959();
		}


		/// <summary>
		/// Failed, Exited and Resumed are resolved; any other key throws LookupException.
		/// </summary>
		public override ITimedItem Resolve(Phase key)
		{
			switch (key)
			{
				case Phase.Failed:
					return new GroupOneForm();

				case Phase.Exited:
					return new GroupZeroForm();

				case Phase.Resumed:
					return new GroupFinalForm();
			}

			throw new LookupException(key);
		}
	}


	class GroupFinalForm : Exercises3.TimedDifferenceExercise
	{
	}


	class GroupOneForm : Exercises3.PairComparisonExercise
	{
	}



	class GroupZeroPhrase : Exercises3.PairSumLevel
	{
	}



	class GroupPhraseFactory : Exercises3.LevelFactory
	{
		public GroupPhraseFactory()
		{
			name = StringTable.Text1960();
		}


		/// <summary>
		/// Exited, Resumed and Paused each return a level object; any other key throws.
		/// </summary>
		public override ITimedItem Resolve(Phase key)
		{
			switch (key)
			{
				case Phase.Exited:
					return new GroupZeroPhrase();

				case Phase.Resumed:
					return new GroupMultiForm();

				case Phase.Paused:
					return new GroupPhrase();
			}

			throw new LookupException(key);
		}
	}



	class GroupPhrase : Exercises3.PairPickLevel
	{
		override protected string FormatPrompt(int first, int second)
		{
			return string.Format(StringTable.Text1938(), first, second);
		}
	}



	class GroupMultiForm : Exercises3.ChoicePickLevel
	{
	}


	/// <summary>
	/// MillionFormFactory, BillionFormFactory and TrillionFormFactory all take their name from
	/// Text1961, so the name alone does not tell them apart.
	/// </summary>
	class MillionFormFactory : Exercises3.DifficultyFactory
	{
		public MillionFormFactory()
		{
			name = StringTable.Text1961();
		}


		public override ITimedItem Resolve(Phase key)
		{
			switch (key)
			{
				case Phase.Resumed:
					return new MillionZeroForm();

				case Phase.Paused:
					return new MillionPhrase();

				case Phase.Failed:
					return new MillionNounForms();
			}

			throw new LookupException(key);
		}
	}



	class MillionPhrase : Exercises3.EquationLevel
	{
		override protected string FormatSum(int first, int second)
		{
			return string.Format(StringTable.Text1938(), first, second);
		}


		override protected string FormatDifference(int first, int second)
		{
			return string.Format(StringTable.Text1939(), first, second);
		}


		/// <summary>
		/// The three-value chains use entries 1962 for sums and 1955 for differences; first, second
		/// and third fill {0}, {1} and {2}.
		/// </summary>
		override protected string FormatSumChain(int first, int second, int third)
		{			
			return string.Format(StringTable.Text1962(), first, second, third);
		}


		override protected string FormatDifferenceChain(int first, int second, int third)
		{			
			return string.Format(StringTable.Text1955(), first, second, third);
		}
	}



	class MillionZeroForm : Exercises3.MentalMathLevel
	{
	}


	class MillionNounForms : Exercises3.CompareLevel
	{
		override protected string Parent()
		{
			return StringTable.Text1922();
		}


		override protected string RightLabel()
		{
			return StringTable.Text1923();
		}
	}



	class BillionZeroForm : Exercises3.SumQuestionLevel
	{
	}



	class BillionFinalForm : Exercises3.MultiplicationTableQuiz
	{
	}


	class BillionFormFactory : Exercises3.BasicQuizFactory
	{
		public BillionFormFactory()
		{
			name = StringTable.Text1961();
		}


		/// <summary>
		/// Active, Completed and Exited resolve to new quiz objects; other keys throw
		/// LookupException.
		/// </summary>
		public override ITimedItem Resolve(Phase key)
		{
			switch (key)
			{
				case Phase.Active:
					return new BillionZeroForm();

				case Phase.Completed:
					return new BillionNounForms();

				case Phase.Exited:
					return new BillionFinalForm();
			}

			throw new LookupException(key);
		}
	}


	class BillionNounForms : Exercises3.SumPairQuiz
	{
		override protected string FirstOperandLabel()
		{
			return StringTable.Text1922();
		}


		override protected string SecondOperandLabel()
		{
			return StringTable.Text1923();
		}
	}



	class TrillionZeroForm : Exercises3.SequenceQuiz
	{
	}


	class TrillionFormFactory : Exercises3.ExtendedQuizFactory
	{
		public TrillionFormFactory()
		{
			name = StringTable.Text1961();
		}


		/// <summary>
		/// Active, Paused and Completed resolve; any other Phase value throws LookupException.
		/// </summary>
		public override ITimedItem Resolve(Phase key)
		{
			switch (key)
			{
				case Phase.Active:
					return new TrillionZeroForm();

				case Phase.Paused:
					return new TrillionPhrase();

				case Phase.Completed:
					return new TrillionFinalForm();
			}

			throw new LookupException(key);
		}
	}



	class TrillionFinalForm : Exercises3.OperationTripleQuiz
	{
	}


	class TrillionPhrase : Exercises3.SplitNumberQuiz
	{
		/// <summary>
		/// The split prompt fills {0} with first and {1} with second from entry 1963.
		/// </summary>
		override protected string FormatSplit(int first, int second)
		{
			return string.Format(StringTable.Text1963(), first, second);
		}
	}
}
