/*
 * Generates the questions for a set of number quiz screens and maps quiz phases to the screen
 * objects that ask them. Each trial class keeps an AdaptiveLevel. Start reads the current level,
 * and SetValue calls that level's Create method to build and install the next question. The answer
 * callbacks (RecordAnswers or SetRotation) count the attempt and report a win or a loss back to
 * the AdaptiveLevel, so Start should run only after the previous answer has been recorded. All
 * numbers come from RandomUtil, and all visible text goes through StringTable format strings
 * wrapped in virtual methods marked with MethodMarker. The three Template subclasses build a new
 * trial for each of the three Phase values they list.
 */
using System;
using System.Collections.Generic;

using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;
using Choice = Core2.Choice;

namespace Quiz
{
	/// <summary>
	/// Asks for the sum of two operands and offers one correct result among several wrong ones. The
	/// difficulty level sets how many digits and how many answers are used.
	/// </summary>
	class MultiplicationTrial : ResultScreenBase, ICounter
	{
		private const int DefaultCount = 10;
		private const int LevelMax = 2;
		private const int LevelMin = 0;
		private const int QuestionCount = 10;
		private const int StartLevel = 0;

		/// <summary>
		/// Holds the difficulty between LevelMin and LevelMax; each answer callback feeds a win or
		/// a loss into it.
		/// </summary>
		private AdaptiveLevel _level;
	
		#region ICounter Members
		public int HighestLevel() { return LevelMax; }
		public int InitialLevel()
		{
			return LevelMin;
		}

		/// <summary>
		/// Sets the question target to QuestionCount before any question exists; the first question
		/// is built only when Start runs.
		/// </summary>
		public MultiplicationTrial()
		{
			((Stopwatch<QuizContent>)this).SetTargetCount(QuestionCount);
			_level = new AdaptiveLevel(LevelMax, LevelMin);
		}

		/// <summary>
		/// Builds the next question at whatever level the recorded wins and losses have produced so
		/// far.
		/// </summary>
		public override void Start()
		{
			SetValue(_level.GetLevel());
		}

		/// <summary>
		/// Level 0 selects the easy generator and level 1 the medium one; any other value,
		/// including values above 2, selects the hard one.
		/// </summary>
		public void SetValue(int p)
		{
			if (p == 0)
			{
				SetModel(CreateEasy());
			}
			else if (p == 1)
			{
				SetModel(CreateMedium());
			}
			else
			{
				SetModel(CreateHard());
			}
		}

		/// <summary>
		/// Every call adds one attempt. The first flag takes precedence over the second, and either
		/// one counts as a win, but each advances its own counter; only when both are false is a
		/// loss recorded.
		/// </summary>
		public override void RecordAnswers(bool p, bool q)
		{
			int r = Attempts();
			((Stopwatch<QuizContent>)this).SetAttempts(r + 1);
			if (p)
			{
				_level.RecordWin();

				r = PrimaryCount();
				SetPrimaryCount(r + 1);
				
			}
			else if (q)
			{
				_level.RecordWin();

				r = base.SecondaryCount();
				SetSecondaryCount(r + 1);
			}
			else
			{
				_level.RecordLoss();
			}
		}

		/// <summary>
		/// Sums two single-digit multiples of 1000 and 10000. The scales are swapped at random, so
		/// either operand can be the larger.
		/// </summary>
		private QuizContent CreateEasy()
		{
			QuizContent content = new QuizContent();

			// Next excludes its upper bound, so three or four answers are shown; one of them is
			// correct.
			int count = RandomUtil.GetRandom().Next(3, 5);
			RandomUtil.GetRandom().Next(1, 9);

			int first;
			int second;
			int firstScale, secondScale;
			// Redraws until RandomUtil.HasCarry reports false for the scaled pair. Operand digits
			// range from 2 to 8.
			do
			{
				first = RandomUtil.GetRandom().Next(2, 9);
				second = RandomUtil.GetRandom().Next(2, 9);


				if (RandomUtil.NextBool())
				{
					firstScale = (int)Math.Pow(10, 3);
					secondScale = (int)Math.Pow(10, 4);
				}
				else
				{
					firstScale = (int)Math.Pow(10, 4);
					secondScale = (int)Math.Pow(10, 3);
				}

			} while (RandomUtil.HasCarry(first * firstScale, second * secondScale) || first * firstScale == second * secondScale);
			
			int firstValue = first * firstScale;
			int secondValue = second * secondScale;
			
			// For example, with first = 3 at scale 1000 and second = 5 at scale 10000, the sum is
			// 53000 and the wrong answers are drawn from 54000, 52000, 63000 and 43000; four
			// offsets cover the at most three wrong answers.
			int[] offsets = new int[]{ firstScale, -firstScale, secondScale, -secondScale };
			
			RandomUtil.Shuffle(offsets);
			
			FillAnswers(content, count, firstValue, secondValue, offsets);
			return content;
		}
		
		/// <summary>
		/// Both operands have the same length of 4 or 5 digits; the first is drawn with a
		/// leading-digit helper and the pair is redrawn until HasCarry reports false.
		/// </summary>
		private QuizContent CreateMedium()
		{
			QuizContent content = new QuizContent();

			int count = RandomUtil.GetRandom().Next(3, 6);
			RandomUtil.GetRandom().Next(1, 9);
		
			int length = RandomUtil.RandomItem(new int[]{ 4, 5 } );
			int first = (int)RandomUtil.RandomLeadingDigitNumber(length);
			int second = (int)RandomUtil.RandomNumberOfLength(length);

			while (RandomUtil.HasCarry(first, second))
			{
				first = (int)RandomUtil.RandomLeadingDigitNumber(length);
				second = (int)RandomUtil.RandomNumberOfLength(length);
			}
			
			// For length 4 the scale is 1000, giving offsets of ±1000, ±100 and ±10. Six offsets
			// cover the at most four wrong answers among up to five choices.
			int scale = (int)Math.Pow(10, (length - 1));
			int[] offsets = new int[]{ scale, -scale, scale/10, -scale/10, scale/100, -scale/100 };
			
			RandomUtil.Shuffle(offsets);
			
			FillAnswers(content, count, first, second, offsets);
			return content;
		}

		/// <summary>
		/// Uses 5- or 6-digit operands, with offsets from the top place down to the thousandth of
		/// it. For length 5 these are ±10000, ±1000, ±100 and ±10.
		/// </summary>
		private QuizContent CreateHard()
		{
			QuizContent content = new QuizContent();

			RandomUtil.GetRandom().Next(1, 9);
		
			int length = RandomUtil.RandomItem(new int[]{ 5,6 });
			int first = (int)RandomUtil.RandomLeadingDigitNumber(length);
			int second = (int)RandomUtil.RandomNumberOfLength(length);
			
			while (RandomUtil.HasCarry(first, second))
			{
				first = (int)RandomUtil.RandomLeadingDigitNumber(length);
				second = (int)RandomUtil.RandomNumberOfLength(length);
			}
			
			int scale = (int)Math.Pow(10, (length-1));
			int[] offsets = new int[]{ scale, -scale, scale/10, -scale/10, 
				scale/100, -scale/100, scale/1000, -scale/1000};
			
			RandomUtil.Shuffle(offsets);
			
			// The hard level always shows five answers, so four of the eight shuffled offsets are
			// used.
			FillAnswers(content, 5, first, second, offsets);
			return content;
		}

		/// <summary>
		/// Fills the question text and the answer list. r and s are the operands, q is the answer
		/// count and t holds the shuffled offsets; t must contain at least q - 1 entries.
		/// </summary>
		private void FillAnswers(QuizContent p, int q, int r, int s, int[] t)
		{
			// Picks the slot for the correct sum from 0 to q - 1. For the wrong slots, the offsets
			// are used in the order they appear in t.
			int u = RandomUtil.GetRandom().Next(0, q);

			int v = r + s;
			
			// The operands are shown in random order; the sum is the same either way.
			if (RandomUtil.NextBool())
			{
				((ContentItem)p).Content(FormatAnswer(r, s));
			}
			else
			{
				((ContentItem)p).Content(FormatAnswer(s, r));
			}

			int w = 0;
			int x = 0;
			// x advances only on wrong slots. For example, with q = 4 and u = 2, slots 0, 1 and 3
			// take t[0], t[1] and t[2], and slot 2 holds the exact sum.
			while (w < q)
			{
				Answer y = new Answer();

				if (w != u)
				{
					y.Text(RandomUtil.FormatDigits(v + t[x]));
					y.IsCorrect(false);
					x++;
				}
				else
				{
					y.Text(RandomUtil.FormatDigits(v));
					y.IsCorrect(true);
				}

				p.Content().Add(y);
				w++;
			}
		}

		/// <summary>
		/// Inserts both digit-formatted operands into the Text1206 format string. Being virtual, it
		/// can be overridden to change the wording.
		/// </summary>
		[MethodMarker]
		protected virtual string FormatAnswer(int p, int q)
		{
			return string.Format(StringTable.Text1206, RandomUtil.FormatDigits(p), RandomUtil.FormatDigits(q));
		}
		#endregion
	}
	
	/// <summary>
	/// Shows a sum or difference statement whose gap is 1000, 10000 or 100000 and asks the player
	/// to pick that gap from three fixed choices. The difficulty level changes only the values
	/// passed to Scale and SetMaximum.
	/// </summary>
	class ComparisonTrial : ChoiceGroup, ICounter
	{
		private const int LevelMax = 2;
		private const int LevelMin = 1;

		private AdaptiveLevel _level;
	
		/// <summary>
		/// Chooses among the three choice indices, 0 to 2; Generate turns the chosen index into the
		/// gap and stores it with the question.
		/// </summary>
		private WeightedSelector _selector;

		private ShuffledCycle<Pose> _poses;

		private int _lastDelay;
		
		private bool _firstRound;

		#region ICounter Members
		public int HighestLevel() { return LevelMax; }
		public int InitialLevel()
		{
			return LevelMin;
		}

		public ComparisonTrial()
		{
			((Stopwatch<TweenSettings>)this).SetTargetCount(RandomUtil.DefaultSize ?? 20);
			
			_level = new AdaptiveLevel(LevelMax, LevelMin);
			
			// The second Choice argument, 0 to 2, is the same index that Generate stores through
			// Duration for each question.
			Choices().Add(new Choice(RandomUtil.FormatDigits(1000), 0));
			Choices().Add(new Choice(RandomUtil.FormatDigits(10000), 1));
			Choices().Add(new Choice(RandomUtil.FormatDigits(100000), 2));
			_selector = new WeightedSelector(3);
			
			SetMaximum((float)(4));

			// Cycles over a one-element Pose array, so every question gets that single element as
			// its Ease value.
			_poses = new ShuffledCycle<Pose>(new Pose[1]);

			AssignValue(3);
			_firstRound = true;
		}

		public override void Start()
		{
			SetValue(_level.GetLevel());
		}

		/// <summary>
		/// Builds the question for the level, then reads back its Delay.
		/// </summary>
		public void SetValue(int p)
		{
			if (p == 0)
			{
				SetModel(CreateEasy());
			}
			else if (p == 1)
			{
				SetModel(CreateMedium());
			}
			else
			{
				SetModel(CreateHard());
			}
			// Only the very first question of this instance gets Scale(0.5f), which overrides the
			// level value just set by the Create method.
			if (_firstRound)
			{
				((Stopwatch<TweenSettings>)this).Model().Scale(0.5f);
				_firstRound = false;
			}
			_lastDelay = ((Stopwatch<TweenSettings>)this).Model().Delay();
		}
		
		/// <summary>
		/// Every call advances Attempts. Only a correct answer also advances the score counter and
		/// records a win.
		/// </summary>
		public override void SetRotation(bool p)
		{	
			int q = Attempts();
			SetAttempts(q + 1);
			if (p)
			{
				q = ((CountedActivity<TweenSettings>)this).Progress();
				((CountedActivity<TweenSettings>)this).SetProgress(q + 1);
				_level.RecordWin();
			}
			else
			{
				_level.RecordLoss();
			}
		}
		#endregion

		/// <summary>
		/// The levels differ only in the Scale value (10, 7 or 6) and the SetMaximum value (4, 4 or
		/// 3) applied after generation.
		/// </summary>
		private TweenSettings CreateEasy()
		{
			TweenSettings p = Generate();
			while (p == ((Stopwatch<TweenSettings>)this).Model())
			{
				p = Generate();
			}
			p.Scale(10f);
			SetMaximum((float)(4));
			return p;
		}

		private TweenSettings CreateMedium()
		{
			TweenSettings p = Generate();
			while (p == ((Stopwatch<TweenSettings>)this).Model())
			{
				p = Generate();
			}
			p.Scale(7f);
			SetMaximum((float)(4));
			return p;
		}

		private TweenSettings CreateHard()
		{
			TweenSettings p = Generate();
			while (p == ((Stopwatch<TweenSettings>)this).Model())
			{
				p = Generate();
			}
			p.Scale(6f);
			SetMaximum((float)(3));
			return p;
		}

		/// <summary>
		/// Draws a choice index, finds the matching gap, and builds a question whose two numbers
		/// differ by exactly that gap.
		/// </summary>
		private TweenSettings Generate()
		{
			int p = _selector.Pick();
			
			int q = 0;

			// The base number ranges from 1000 to 999999, since Next excludes its upper bound.
			int r = RandomUtil.GetRandom().Next(1000, 1000000);
			
			if (p == 0)
			{
				q = 1000;
			}
			else if (p == 1)
			{
				q = 10000;
			}
			else if (p == 2)
			{
				q = 100000;
			}
			
			// Redraws only the base, keeping the gap, until HasCarry reports false. For example,
			// index 1 gives a gap of 10000, and a base of 23456 yields the pair 23456 and 33456.
			while (RandomUtil.HasCarry(r, q))
			{
				r = RandomUtil.GetRandom().Next(1000, 1000000);
			}

			int s = r + q;
			
			TweenSettings t = new TweenSettings();
			
			// Both wordings receive the smaller number first and the larger second; only the
			// surrounding text differs.
			if (RandomUtil.NextBool())
			{
				t.Content(FormatSum(r, s));
			}
			else
			{
				t.Content(FormatDifference(r, s));
			}
			
			// The choice index is stored so that it can be matched against the Choice ids added in
			// the constructor.
			t.Duration(p);
			t.Delay(RandomUtil.GetRandom().Next(0, 3));
			t.Ease(_poses.Next());

			return t;
		}

		/// <summary>
		/// Joins the two digit-formatted numbers with Text1207 between them.
		/// </summary>
		[MethodMarker]
		protected virtual string FormatSum(int p, int q)
		{
			return RandomUtil.FormatDigits(p) + StringTable.Text1207 + RandomUtil.FormatDigits(q);
		}

		/// <summary>
		/// Places Text1208 before the first number and Text1209 between the numbers.
		/// </summary>
		[MethodMarker]
		protected virtual string FormatDifference(int p, int q)
		{
			return StringTable.Text1208 + RandomUtil.FormatDigits(p)
				+ StringTable.Text1209 + RandomUtil.FormatDigits(q);
		}
	}

	/// <summary>
	/// Asks which of several numbers has a given digit at a given place. The level decides which
	/// places can be asked about and how many options are shown.
	/// </summary>
	class OrderingTrial : QuizScreenBase, ICounter
	{
		private const int MinNumber = 1000;
		private const int MaxNumber = 1000000;
		private const int QuestionCount = 10;
		private const int LevelMax = 2;
		private const int LevelMin = 1;
		private const int StartLevel = 1;
		private const int DigitBase = 10;

		private AdaptiveLevel _level;

		/// <summary>
		/// Starts at -1, which no generator can produce, so the first question is accepted on its
		/// first draw.
		/// </summary>
		private int _lastDigit;

		/// <summary>
		/// One label per place index from 0 to 6; SetAnswerText looks up the label by the place
		/// used in the question.
		/// </summary>
		private readonly string[] _placeNames;

		public int HighestLevel() { return LevelMax; }
		public int InitialLevel() { return LevelMin; }

		public OrderingTrial()
		{
			_lastDigit = -1;
			_placeNames = new string[]
			{
				StringTable.Text163(), StringTable.Text701(), StringTable.Text702(), StringTable.Text703(),
				StringTable.Text677(), StringTable.Text704(), StringTable.Text705()
			};
			((Stopwatch<QuizContent>)this).SetTargetCount(QuestionCount);
			_level = new AdaptiveLevel(LevelMax, LevelMin);
		}

		public override void Start()
		{
			SetValue(_level.GetLevel());
		}

		/// <summary>
		/// The selected generator is stored as a delegate so that the loop below can call it again.
		/// </summary>
		public void SetValue(int p)
		{
			Func<QuizContent> create;
			if (p == 0)
			{
				create = CreateEasy;
			}
			else if (p == 1)
			{
				create = CreateMedium;
			}
			else
			{
				create = CreateHard;
			}

			// Rebuilds the question until its digit differs from the previous question's, so two
			// questions in a row never ask for the same digit.
			int previous = _lastDigit;
			do
			{
				SetModel(create());
			} while (previous == _lastDigit);
		}

		/// <summary>
		/// Every call adds one attempt; a correct answer also advances Progress and records a win,
		/// and any other answer records a loss.
		/// </summary>
		public override void SetRotation(bool p)
		{
			int q = Attempts();
			SetAttempts(q + 1);
			if (p)
			{
				q = base.Progress();
				SetProgress(q + 1);
				_level.RecordWin();
			}
			else
			{
				_level.RecordLoss();
			}
		}

		/// <summary>
		/// Asks about place 1 or 2, with a digit from 1 to 9, and shows three or four options drawn
		/// from 1000 to 999999.
		/// </summary>
		private QuizContent CreateEasy()
		{
			// Each of the two places has a 50% chance. Medium does the same with places 3 and 4.
			int place = RandomUtil.GetRandom().NextDouble() < 0.5 ? 1 : 2;
			QuizContent content = new QuizContent();
			int count = RandomUtil.GetRandom().Next(3, 5);
			int digit = RandomUtil.GetRandom().Next(1, 10);
			_lastDigit = digit;

			int number = RandomUtil.GetRandom().Next(MinNumber, MaxNumber);
			number = RandomUtil.ReplaceDigit(number, place, digit);

			SetAnswerText(content, digit, place);
			FillAnswers(content, MinNumber, MaxNumber, count, digit, place, number);
			return content;
		}

		private QuizContent CreateMedium()
		{
			int place = RandomUtil.GetRandom().NextDouble() < 0.5 ? 3 : 4;
			QuizContent content = new QuizContent();
			int count = RandomUtil.GetRandom().Next(3, 6);
			int digit = RandomUtil.GetRandom().Next(1, 10);
			_lastDigit = digit;

			int number = RandomUtil.GetRandom().Next(MinNumber, MaxNumber);
			number = RandomUtil.ReplaceDigit(number, place, digit);

			SetAnswerText(content, digit, place);
			FillAnswers(content, MinNumber, MaxNumber, count, digit, place, number);
			return content;
		}

		/// <summary>
		/// Asks about place 4, 5 or 6 and uses six-digit numbers from 100000 to 999999, always with
		/// five options.
		/// </summary>
		private QuizContent CreateHard()
		{
			int place = RandomUtil.GetRandom().Next(4, 7);
			QuizContent content = new QuizContent();
			int digit = RandomUtil.GetRandom().Next(1, 10);
			_lastDigit = digit;

			int min = (int)Math.Pow(10, 5);
			int max = (int)Math.Pow(10, 6);
			int number = RandomUtil.GetRandom().Next(min, max);
			number = RandomUtil.ReplaceDigit(number, place, digit);

			SetAnswerText(content, digit, place);
			FillAnswers(content, min, max, 5, digit, place, number);
			return content;
		}

		/// <summary>
		/// Looks up the label for place r and fills Text706 with the digit q and that label.
		/// </summary>
		protected virtual void SetAnswerText(QuizContent p, int q, int r)
		{
			string placeName = _placeNames[r];
			if (q == 1)
			{
				// When the digit is 1, any trailing 's' is removed from the label before it is
				// shown.
				placeName = placeName.TrimEnd('s');
			}

			((ContentItem)p).Content(string.Format(StringTable.Text706(), q, placeName));
		}

		/// <summary>
		/// The correct number goes first. Every other option is a fresh random number whose digit
		/// at the asked place is replaced by any digit from 0 to 9 except the asked digit.
		/// </summary>
		private void FillAnswers(QuizContent p, int min, int max, int count, int digit, int place, int number)
		{
			List<int> usedDigits = new List<int>(count - 1);
			usedDigits.Add(digit);

			Answer[] answers = new Answer[count];
			// The correct answer is placed at index 0 only for the moment; the shuffle below moves
			// it to a random position.
			answers[0] = new Answer(RandomUtil.FormatDigits(number), true);

			for (int i = 1; i < count; i++)
			{
				int other = RandomUtil.GetRandom().Next(min, max);
				int otherDigit;
				// Redraws while the digit is in usedDigits, which holds only the asked digit.
				// Distractors can therefore share digits with each other.
				do
				{
					otherDigit = RandomUtil.GetRandom().Next(0, 10);
				} while (usedDigits.Contains(otherDigit));

				other = RandomUtil.ReplaceDigit(other, place, otherDigit);
				answers[i] = new Answer(RandomUtil.FormatDigits(other), false);
			}

			RandomUtil.Shuffle(answers);

			// The content list is cleared before the shuffled answers are added, so it ends up
			// holding exactly count entries.
			p.Content().Clear();
			foreach (Answer answer in answers)
			{
				p.Content().Add(answer);
			}
		}
	}

	/// <summary>
	/// Groups OrderingTrial, CountingTrial and RoundingTrial under one name and description. items
	/// lists the three phases that Resolve accepts.
	/// </summary>
	internal class TrialFactory : Template
	{
		public TrialFactory()
		{
			name = StringTable.Text1210;
			description = StringTable.Text792();
			items = new Phase[] { Phase.Active, Phase.Paused, Phase.Completed };
		} 

		/// <summary>
		/// Returns a new trial instance on every call; any phase other than the three listed throws
		/// LookupException.
		/// </summary>
		public override ITimedItem Resolve(Phase p)
		{
			switch (p)
			{
				case Phase.Active:
					return new OrderingTrial();
				case Phase.Paused:
					return new CountingTrial();
				case Phase.Completed:
					return new RoundingTrial();
				default:
					throw new LookupException(p);
			}
		}
	}

	/// <summary>
	/// Shows a statement comparing two numbers and asks whether it is true or false. The two answer
	/// items carry a true pattern and a false pattern.
	/// </summary>
	class RoundingTrial : ActionPicker, ICounter
	{
		private const int LevelMax = 2;
		private const int LevelMin = 1;
		private readonly Pattern _truePattern;
		private readonly Pattern _falsePattern;

		private AdaptiveLevel _level;
		
		private WeightedSelector _selector;
		
		#region ICounter Members
		public int HighestLevel() { return LevelMax; }
		public int InitialLevel() { return LevelMin; }

		public RoundingTrial()
		{
			// Only the first two patterns returned are used: index 0 marks true statements and
			// index 1 marks false ones.
			Pattern[] patterns = ActionPicker.PickPatterns(LevelMax);
			
			_truePattern = patterns[0];
			_falsePattern = patterns[1];

			_level = new AdaptiveLevel(LevelMax, LevelMin);

			_selector = new WeightedSelector(2);
			
			((Stopwatch<ActionContent>)this).SetTargetCount(RandomUtil.DefaultSize ?? 20);
			SetItems(new List<ActionItem>());

			// The order of the items follows the patterns: the first label pairs with the true
			// pattern and the second with the false one.
			Items().Add(new ActionItem(GetFirstLabel(), _truePattern));
			Items().Add(new ActionItem(GetSecondLabel(), _falsePattern));
		}

		/// <summary>
		/// Compares a 5-digit number with a 4- or 6-digit one. The lengths differ, so the two
		/// numbers are never equal.
		/// </summary>
		private ActionContent CreateEasy()
		{
			ActionContent content = new ActionContent();

			int firstLength = 5;
			int secondLength = RandomUtil.NextBool() ? 4 : 6;
			
			int first = RandomUtil.GetRandom().Next((int)Math.Pow(10, firstLength-1),(int)Math.Pow(10,firstLength));
			int second = RandomUtil.GetRandom().Next((int)Math.Pow(10, secondLength-1),(int)Math.Pow(10,secondLength));
			
			// Selector value 0 produces a true statement. For example, with 52000 and 8100 it
			// shows FormatForward(52000, 8100) with the true pattern. Any other value swaps the
			// wording and uses the false pattern.
			if (_selector.Pick()==0)
			{
				content.Content(first > second ? FormatForward(first, second) : FormatReverse(first, second));
				content.Action(_truePattern);
			}
			else
			{
				content.Content(first > second ? FormatReverse(first , second) : FormatForward(first, second));
				content.Action(_falsePattern);
			}

			return content;
		}

		/// <summary>
		/// Changes one digit of a 4- to 6-digit number, so the two numbers being compared share
		/// every other digit.
		/// </summary>
		private ActionContent CreateMedium()
		{
			ActionContent content = new ActionContent();

			int length = RandomUtil.GetRandom().Next(4, 7);
			
			int number = RandomUtil.GetRandom().Next((int)Math.Pow(10, length-1),(int)Math.Pow(10,length));
			int digit = RandomUtil.DigitAt(number, length);
			
			int replacement;
			
			// The new digit, from 1 to 9, must differ from the digit read at that position.
			do
			{
				replacement = RandomUtil.GetRandom().Next(1, 10);
			} while (replacement == digit);
			
			int changed = RandomUtil.ReplaceDigit(number,length, replacement);
		
			if (_selector.Pick()==0)
			{
				content.Content(number > changed ? FormatForward(number, changed) : FormatReverse(number, changed));
				content.Action(_truePattern);
			}
			else
			{
				content.Content(number > changed ? FormatReverse(number, changed) : FormatForward(number , changed));
				content.Action(_falsePattern);
			}

			return content;
		}

		/// <summary>
		/// Re-draws the digits at indices length - 3 through length - 1 of a copy of the number
		/// until the copy has a different value. For length 6 these are indices 3, 4 and 5.
		/// </summary>
		private ActionContent CreateHard()
		{
			ActionContent content = new ActionContent();

			int length = RandomUtil.GetRandom().Next(4, 7);
			
			int number = RandomUtil.GetRandom().Next((int)Math.Pow(10, length-1),(int)Math.Pow(10,length));
			
			int[] digits = RandomUtil.ToDigits((long)number);
			int[] changedDigits = new int[digits.Length];
			Array.Copy(digits, changedDigits, length);
			
			do
			{
				// The loop starts at length - 3, which is at least 1 for the lengths 4 to 6 drawn
				// here, so index 0 is never re-drawn inside it.
				for (int d = length - 4 + 1; d < length; d++)
				{
					changedDigits[d] = RandomUtil.GetRandom().Next(0, 10);
				}
			} while (RandomUtil.FromDigits(changedDigits) == number);
			
			//	先頭ケタは1以上
			while (changedDigits[0] == 0)
			{
				changedDigits[0] = RandomUtil.GetRandom().Next(1, 10);
			}

			int changed = RandomUtil.FromDigits(changedDigits);
			
			if (_selector.Pick()==0)
			{
				content.Content(number > changed ? FormatForward(number, changed) : FormatReverse(number, changed));
				content.Action(_truePattern);
			}
			else
			{
				content.Content(number > changed ? FormatReverse(number, changed) : FormatForward(number, changed));
				content.Action(_falsePattern);
			}

			return content;
		}

		public override void Start()
		{
			SetValue(_level.GetLevel());
		}

		public void SetValue(int p)
		{
			if (p == 0)
			{
				SetModel(CreateEasy());
			}
			else if (p == 1)
			{
				SetModel(CreateMedium());
			}
			else
			{
				SetModel(CreateHard());
			}
		}

		/// <summary>
		/// Every call adds one attempt. The first flag takes precedence over the second, and either
		/// one counts as a win, each with its own counter; when both are false, a loss is recorded.
		/// </summary>
		public override void RecordAnswers(bool p, bool q)
		{
			int r = Attempts();
			((Stopwatch<ActionContent>)this).SetAttempts(r + 1);
			if (p)
			{
				_level.RecordWin();

				r = ((TimedActivity<ActionContent>)this).PrimaryCount();

				((TimedActivity<ActionContent>)this).SetPrimaryCount(r + 1);
			}
			else if (q)
			{
				_level.RecordWin();

				r = base.SecondaryCount();
				SetSecondaryCount(r + 1);
			}
			else
			{
				_level.RecordLoss();
			}
		}

		[MethodMarker]
		protected virtual string GetFirstLabel()
		{
			return StringTable.Text1183;
		}
		
		[MethodMarker]
		protected virtual string GetSecondLabel()
		{
			return StringTable.Text1184;
		}

		/// <summary>
		/// FormatForward and FormatReverse fill Text1211 and Text1212 with the same two numbers in
		/// the same order; only the format string differs.
		/// </summary>
		[MethodMarker]
		protected virtual string FormatForward(int p, int q)
		{
			return string.Format(StringTable.Text1211, RandomUtil.FormatDigits(p), RandomUtil.FormatDigits(q));
		}

		[MethodMarker]
		protected virtual string FormatReverse(int p, int q)
		{
			return string.Format(StringTable.Text1212, RandomUtil.FormatDigits(p), RandomUtil.FormatDigits(q));
		}
		#endregion
	}

	/// <summary>
	/// Shows a number and asks the player to pick the option that exceeds it. Only levels 0 and 1
	/// can be selected; CreateHard is reached only for other level values.
	/// </summary>
	class CountingTrial : ResultScreenBase, ICounter
	{
		private const int DefaultCount = 10;
		private const int StartLevel = 0;
		private const int QuestionCount = 10;
		private const int LevelMax = 1;
		private const int LevelMin = 0;

		private AdaptiveLevel _level;

		public int HighestLevel() { return LevelMax; }
		public int InitialLevel() { return LevelMin; }

		public CountingTrial()
		{
			((Stopwatch<QuizContent>)this).SetTargetCount(QuestionCount);
			_level = new AdaptiveLevel(LevelMax, LevelMin);
		}

		public override void Start()
		{
			SetValue(_level.GetLevel());
		}

		public void SetValue(int p)
		{
			if (p == 0)
			{
				SetModel(CreateEasy());
			}
			else if (p == 1)
			{
				SetModel(CreateMedium());
			}
			else
			{
				SetModel(CreateHard());
			}
		}

		public override void RecordAnswers(bool p, bool q)
		{
			int r = Attempts();
			((Stopwatch<QuizContent>)this).SetAttempts(r + 1);
			if (p)
			{
				_level.RecordWin();

				r = PrimaryCount();
				SetPrimaryCount(r + 1);
			}
			else if (q)
			{
				_level.RecordWin();

				r = base.SecondaryCount();
				SetSecondaryCount(r + 1);
			}
			else
			{
				_level.RecordLoss();
			}
		}

		private QuizContent CreateEasy()
		{
			QuizContent content = new QuizContent();

			// The value passed as length sets both the digit count of the number and the number of
			// options, so the easy level shows four options.
			int length = 4;
			int number = (int)RandomUtil.RandomNumberOfLength(length);
			((ContentItem)content).Content(FormatValue(number));

			FillAnswers(content, length, number, length);
			return content;
		}

		private QuizContent CreateMedium()
		{
			QuizContent content = new QuizContent();

			int length = 5;
			int number = (int)RandomUtil.RandomNumberOfLength(length);
			((ContentItem)content).Content(FormatValue(number));

			FillAnswers(content, length, number, length);
			return content;
		}

		private QuizContent CreateHard()
		{
			QuizContent content = new QuizContent();

			int length = 6;
			long number = RandomUtil.RandomNumberOfLength(length);
			((ContentItem)content).Content(FormatValue(number));

			// Uses a 6-digit number but shows only five options; the length still caps the size of
			// the offsets.
			FillAnswers(content, 5, number, length);
			return content;
		}

		/// <summary>
		/// The option at correctIndex is the number plus a positive offset, and every other option
		/// is the number minus an offset. Each offset has between 1 and maxLength - 1 digits.
		/// </summary>
		private void FillAnswers(QuizContent p, int count, long number, int maxLength)
		{
			List<long> usedValues = new List<long>(count);
			int correctIndex = RandomUtil.GetRandom().Next(0, count);

			int i = 0;
			while (i < count)
			{
				// For example, with number 4821 and maxLength 4, the correct option might be 4821
				// + 37 = 4858 and a wrong one 4821 - 500 = 4321.
				long offset = RandomUtil.RandomLeadingDigitNumber(RandomUtil.GetRandom().Next(1, maxLength));
				if (i != correctIndex)
				{
					offset = -offset;
				}

				long value = number + offset;
				// A repeated value is discarded without advancing i, so the loop draws again until
				// count distinct values exist.
				if (usedValues.Contains(value))
				{
					continue;
				}

				usedValues.Add(value);
				p.Content().Add(new Answer(RandomUtil.FormatDigits(value), i == correctIndex));
				i++;
			}

			// The options are added in slot order, so this shuffle decides where the correct
			// option finally appears.
			RandomUtil.Shuffle(p.Content());
		}

		[MethodMarker]
		protected virtual string FormatValue(long p)
		{
			return string.Format(StringTable.Text713(), RandomUtil.FormatDigits(p));
		}
	}

	/// <summary>
	/// Groups ProductTrial, ScaleTrial and DivisibilityTrial. Resolve throws LookupException for
	/// any phase other than the three in items.
	/// </summary>
	internal class ReversedTrialFactory : Template
	{
		public ReversedTrialFactory()
		{
			name = StringTable.Text1213;
			description = StringTable.Text1214;
			items = new Phase[] { Phase.Resumed, Phase.Failed, Phase.Completed };
		} 

		public override ITimedItem Resolve(Phase p)
		{
			switch (p)
			{
				case Phase.Resumed:
					return new ProductTrial();
				case Phase.Failed:
					return new ScaleTrial();
				case Phase.Completed:
					return new DivisibilityTrial();
				default:
					throw new LookupException(p);
			}
		}
	}
	
	/// <summary>
	/// Shows a statement of the form product, divisor, quotient and asks whether it is true or
	/// false. The level decides which divisor set is used.
	/// </summary>
	class DivisibilityTrial : ActionPicker, ICounter
	{
		/// <summary>
		/// Remembers the text of the last five questions so that SetValue can avoid repeating them.
		/// </summary>
		private BoundedList<string> _recent;

		private readonly Pattern _truePattern;
		private readonly Pattern _falsePattern;

		private AdaptiveLevel _level;
	
		private WeightedSelector _selector;
		
		#region ICounter Members
		public int HighestLevel() { return 2; }
		public int InitialLevel() { return 1; }

		public DivisibilityTrial()
		{
			Pattern[] patterns = ActionPicker.PickPatterns(2);

			_truePattern = patterns[0];
			_falsePattern = patterns[1];

			// The level range comes from the ICounter methods, 1 to 2, so CreateEasy is selected
			// only if AdaptiveLevel yields 0.
			_level = new AdaptiveLevel(HighestLevel(), InitialLevel());
			
			_selector = new WeightedSelector(2);

			((Stopwatch<ActionContent>)this).SetTargetCount(RandomUtil.DefaultSize ?? 20);
			base.SetItems(new List<ActionItem>());

			Items().Add(new ActionItem(GetFirstLabel(), _truePattern));
			Items().Add(new ActionItem(GetSecondLabel(), _falsePattern));

			_recent = new BoundedList<string>(5);
		}

		public override void Start()
		{
			SetValue(_level.GetLevel());
		}

		/// <summary>
		/// Retries the generator, with a limit of 20, while IsRecent matches the text of the new
		/// question against the last five.
		/// </summary>
		public void SetValue(int p)
		{
			Func<ActionContent> create;
			if (p == 0)
			{
				create = CreateEasy;
			}
			else if (p == 1)
			{
				create = CreateMedium;
			}
			else
			{
				create = CreateHard;
			}

			((Stopwatch<ActionContent>)this).SetModel(RandomUtil.RetryWhile<ActionContent>(create, IsRecent, 20));
			
			// The accepted question's text is added only after it has been installed, so the next
			// call avoids it.
			_recent.Add(((ContentItem)((Stopwatch<ActionContent>)this).Model()).Content());
		}

		public override void RecordAnswers(bool p, bool q)
		{
			int r = Attempts();
			((Stopwatch<ActionContent>)this).SetAttempts(r + 1);
			if (p)
			{
				_level.RecordWin();

				r = ((TimedActivity<ActionContent>)this).PrimaryCount();

				((TimedActivity<ActionContent>)this).SetPrimaryCount(r + 1);
			}
			else if (q)
			{
				_level.RecordWin();

				r = base.SecondaryCount();
				SetSecondaryCount(r + 1);
			}
			else
			{
				_level.RecordLoss();
			}
		}

		private ActionContent CreateEasy()
		{
			ActionContent content = new ActionContent();

			FillQuestion(content, SmallDivisors);
			
		    return content;
		}

		private ActionContent CreateMedium()
		{
			ActionContent content = new ActionContent();

			FillQuestion(content, MediumDivisors);

			return content;
		}

		private ActionContent CreateHard()
		{
			ActionContent content = new ActionContent();

			FillQuestion(content, LargeDivisors);
			
		    return content;
		}

		/// <summary>
		/// Selector value 0 shows the exact quotient with the true pattern; any other value shows a
		/// quotient off by 1 or 2 with the false pattern.
		/// </summary>
		private void FillQuestion(ActionContent p, int[] q)
		{
			int divisor = RandomUtil.RandomItem(q);
			
			// The quotient runs from 3 up to 1000 / divisor - 1, so the product stays below 1000.
			// For divisor 7 the quotient ranges from 3 to 141.
			int quotient = RandomUtil.GetRandom().Next(3, 1000 / divisor);
			
			int product = divisor*quotient;
			
			if (_selector.Pick()==0)
			{
				p.Content(FormatTriple(product, divisor, quotient));
				p.Action(_truePattern);
			}
			else
			{
				// For example, 140 with divisor 7 has quotient 20, and the false statement shows
				// one of 18, 19, 21 or 22 instead.
				int[] wrongQuotients = new int[] { quotient - 2, quotient - 1, quotient + 1, quotient + 2 };
				
				RandomUtil.Shuffle(wrongQuotients);

				p.Content(FormatTriple(product, divisor, wrongQuotients[0]));
				p.Action(_falsePattern);
			}
		}

		[MethodMarker]
		protected virtual string GetFirstLabel()
		{
			return StringTable.Text1183;
		}
		
		[MethodMarker]
		protected virtual string GetSecondLabel()
		{
			return StringTable.Text1184;
		}
		
		[MethodMarker]
		protected virtual string FormatTriple(int p, int q, int r)
		{
			return string.Format(StringTable.Text1215(), p, q, r);
		}
		#endregion


		/// <summary>
		/// The divisor sets overlap at 4 and 7, so adjacent levels can share a divisor.
		/// </summary>
		private static readonly int[] SmallDivisors = new int[] { 2, 3, 4 };

		private static readonly int[] MediumDivisors = new int[] { 4, 5, 6, 7 };
		private static readonly int[] LargeDivisors = new int[] { 7, 8, 9 };

		/// <summary>
		/// Compares only the question text, so two questions with the same text count as repeats
		/// even if their patterns differ.
		/// </summary>
		private bool IsRecent(ActionContent p)
		{
			return _recent.Contains(((ContentItem)p).Content());
		}
	}

	/// <summary>
	/// Shows a product together with one factor and asks the player to pick the missing factor from
	/// three choices that are fixed when the instance is built.
	/// </summary>
	class ProductTrial : ChoiceGroup, ICounter
	{
		private const int LevelMax = 2;
		private const int LevelMin = 1;
	
		private AdaptiveLevel _level;
		private WeightedSelector _selector;
		private ShuffledCycle<Pose> _poses;
		private int _lastDelay;
		private bool _firstRound;
	
		#region ICounter Members
		public int HighestLevel() { return LevelMax; }
		public int InitialLevel()
		{
			return LevelMin;
		}

		public ProductTrial()
		{
			((Stopwatch<TweenSettings>)this).SetTargetCount(RandomUtil.DefaultSize ?? 20);

			_level = new AdaptiveLevel(LevelMax, LevelMin);

			// Draws two different factors from Candidates, then a third that differs from both, so
			// the three choices are always distinct.
			do
			{
				Factors[0] = RandomUtil.RandomItem(Candidates);
				Factors[1] = RandomUtil.RandomItem(Candidates);
			} while (Factors[1] == Factors[0]);

			do
			{
				Factors[2] = RandomUtil.RandomItem(Candidates);
			} while (Factors[2] == Factors[0]
				|| Factors[2] == Factors[1]);

			// Each choice shows its factor, and its id is the index that FillQuestion stores
			// through Duration.
			Choices().Add(new Choice(Factors[0].ToString(), 0));
			Choices().Add(new Choice(Factors[1].ToString(), 1));
			Choices().Add(new Choice(Factors[2].ToString(), 2));
			_selector = new WeightedSelector(3);

			SetMaximum((float)(4));

			_poses = new ShuffledCycle<Pose>(new Pose[1]);

			AssignValue(3);
			_firstRound = true;
		}

		public override void Start()
		{
			SetValue(_level.GetLevel());
		}

		public void SetValue(int p)
		{
			if (p == 0)
			{
				SetModel(CreateEasy());
			}
			else if (p == 1)
			{
				SetModel(CreateMedium());
			}
			else
			{
				SetModel(CreateHard());
			}
			if (_firstRound)
			{
				((Stopwatch<TweenSettings>)this).Model().Scale(0.5f);
				_firstRound = false;
			}
			_lastDelay = ((Stopwatch<TweenSettings>)this).Model().Delay();
		}

		public override void SetRotation(bool p)
		{
			int q = Attempts();
			SetAttempts(q + 1);
			if (p)
			{
				q = ((CountedActivity<TweenSettings>)this).Progress();
				((CountedActivity<TweenSettings>)this).SetProgress(q + 1);
				_level.RecordWin();
			}
			else
			{
				_level.RecordLoss();
			}
		}
		#endregion

		private static readonly int[] Candidates = new int[] { 2, 3, 4, 5, 6, 7, 8, 9 };

		/// <summary>
		/// This array is static, so all ProductTrial instances share it. Constructing another
		/// instance replaces the factors that existing instances read in FillQuestion.
		/// </summary>
		private static int[] Factors = new int[3];

		/// <summary>
		/// As in ComparisonTrial, the levels differ only in the Scale (10, 7 or 6) and SetMaximum
		/// (4, 4 or 3) values.
		/// </summary>
		private TweenSettings CreateEasy()
		{
			TweenSettings p = new TweenSettings();
			do
			{
				FillQuestion(p, Factors);
			} while (p == ((Stopwatch<TweenSettings>)this).Model());
			p.Scale(10f);
			SetMaximum((float)(4));
			return p;
		}

		private TweenSettings CreateMedium()
		{
			TweenSettings p = new TweenSettings();
			do
			{
				FillQuestion(p, Factors);
			} while (p == ((Stopwatch<TweenSettings>)this).Model());
			p.Scale(7f);
			SetMaximum((float)(4));
			return p;
		}

		private TweenSettings CreateHard()
		{
			TweenSettings p = new TweenSettings();
			do
			{
				FillQuestion(p, Factors);
			} while (p == ((Stopwatch<TweenSettings>)this).Model());
			p.Scale(6f);
			SetMaximum((float)(3));
			return p;
		}

		/// <summary>
		/// Picks a factor index, builds a multiple of that factor, and stores the index through
		/// Duration as the expected choice.
		/// </summary>
		private void FillQuestion(TweenSettings p, int[] q)
		{
			int r = _selector.Pick();
			int s = q[r];

			// t ranges from 10 to 1000 / s - 1. For s = 6, t = 12 gives u = 72, and the question
			// shows 12 and 72 with the index of 6 as the answer.
			int t = RandomUtil.GetRandom().Next(10, 1000 / s);

			int u = t*s;

			p.Content(FormatProduct(t, u));
			p.Delay(RandomUtil.GetRandom().Next(0, 3));
			p.Duration(r);
			p.Ease(_poses.Next());
		}

		[MethodMarker]
		protected virtual string FormatProduct(int p, int q)
		{
			return string.Format(StringTable.Text1216, p, q);
		}
	}

	/// <summary>
	/// Shows a multiplication statement that may be true or false. The answer is encoded in
	/// Position: Wide for a true statement and Stacked for a false one.
	/// </summary>
	class ScaleTrial : Question, ICounter
	{
		/// <summary>
		/// These two Layout values stand for true and false; FillQuestion sets one of them on every
		/// question.
		/// </summary>
		private const Layout CorrectLayout = Layout.Wide;
		private const Layout WrongLayout = Layout.Stacked;

		private BoundedList<string> _recent;

		private AdaptiveLevel _level;

		public int HighestLevel() { return 2; }
		public int InitialLevel() { return 1; }

		public ScaleTrial()
		{
			_level = new AdaptiveLevel(HighestLevel(), InitialLevel());
			((Stopwatch<Placement>)this).SetTargetCount(16);
			// The two labels are the same StringTable entries that the true/false trials use for
			// their answer items.
			Hint = GetFirstLabel();
			Explanation = GetSecondLabel();
			_recent = new BoundedList<string>(5);
		}

		public override void Start()
		{
			SetValue(_level.GetLevel());
		}

		public void SetValue(int p)
		{
			Func<Placement> generator;
			if (p == 0)
			{
				generator = CreateEasy;
			}
			else if (p == 1)
			{
				generator = CreateMedium;
			}
			else
			{
				generator = CreateHard;
			}

			// Retries up to 20 times while the result is null or its text matches one of the last
			// five questions. Each attempt passes the chosen generator through Model.
			SetModel(RandomUtil.RetryWhile<Placement>(
				() => Model(generator),
				placement => placement == null || _recent.Contains(((ContentItem)placement).Content()),
				20));

			_recent.Add(((ContentItem)((Stopwatch<Placement>)this).Model()).Content());
		}

		/// <summary>
		/// The base class handles its own bookkeeping first; this override adds only the win or
		/// loss for the level.
		/// </summary>
		public override void SetRotation(bool p)
		{
			base.SetRotation(p);
			if (p)
			{
				_level.RecordWin();
			}
			else
			{
				_level.RecordLoss();
			}
		}

		/// <summary>
		/// Each level pairs a factor set with one of the LongLimit, MediumLimit or ShortLimit
		/// values, which is passed to Model after the question is filled.
		/// </summary>
		private Placement CreateEasy()
		{
			Placement placement = new Placement();
			FillQuestion(placement, SmallFactors);
			Model(LongLimit);
			return placement;
		}

		private Placement CreateMedium()
		{
			Placement placement = new Placement();
			FillQuestion(placement, MediumFactors);
			Model(MediumLimit);
			return placement;
		}

		private Placement CreateHard()
		{
			Placement placement = new Placement();
			FillQuestion(placement, LargeFactors);
			Model(ShortLimit);
			return placement;
		}

		/// <summary>
		/// other runs from 10 to 1000 / factor - 1, so the true product is always below 1000. Half
		/// of the statements are true; the rest show a product off by 1, 10 or 100.
		/// </summary>
		private void FillQuestion(Placement p, int[] q)
		{
			int factor = RandomUtil.RandomItem(q);
			int other = RandomUtil.GetRandom().Next(10, 1000 / factor);
			int product = other * factor;

			if (RandomUtil.NextBool())
			{
				p.Content(FormatResult(other, factor, product));
				p.Position = CorrectLayout;
				return;
			}

			// For example, 9 times 105 is 945; here 1045 is out of range and is skipped, while
			// 845, 935, 944, 946 and 955 are usable.
			int[] candidates = new int[] { product - 100, product - 10, product - 1, product + 1, product + 10, product + 100 };
			RandomUtil.Shuffle(candidates);

			int wrong = candidates[0];
			// Keeps the first shuffled candidate that lies strictly between 0 and 1000. If none
			// does, the loop ends holding the last candidate.
			for (int i = 0; i < 6; i++)
			{
				if (0 < wrong && wrong < 1000)
				{
					break;
				}
				wrong = candidates[i];
			}

			p.Content(FormatResult(other, factor, wrong));
			p.Position = WrongLayout;
		}

		[MethodMarker]
		protected virtual string FormatResult(int p, int q, int r)
		{
			return string.Format(StringTable.Text1200(), p, q, r);
		}

		[MethodMarker]
		protected virtual string GetFirstLabel()
		{
			return StringTable.Text1183;
		}

		[MethodMarker]
		protected virtual string GetSecondLabel()
		{
			return StringTable.Text1184;
		}

		/// <summary>
		/// The same divisor sets as in DivisibilityTrial: 2 to 4 for easy, 4 to 7 for medium and 7
		/// to 9 for hard.
		/// </summary>
		private static readonly int[] SmallFactors = new int[] { 2, 3, 4 };
		private static readonly int[] MediumFactors = new int[] { 4, 5, 6, 7 };
		private static readonly int[] LargeFactors = new int[] { 7, 8, 9 };
	}

	/// <summary>
	/// Groups three other task types under the name Text1217; the phases it accepts are Failed,
	/// Paused and Resumed.
	/// </summary>
	internal class ShuffledTrialFactory : Template
	{
		public ShuffledTrialFactory()
		{
			name = StringTable.Text1217;
			description = StringTable.Text1218();
			items = new Phase[] { Phase.Failed, Phase.Paused, Phase.Resumed };
		}

		/// <summary>
		/// Creates a new task for each accepted phase; any other phase throws LookupException.
		/// </summary>
		public override ITimedItem Resolve(Phase p)
		{
			switch (p)
			{
				case Phase.Failed:
					return new LargeNumberTask();
				case Phase.Paused:
					return new AdditionTask();
				case Phase.Resumed:
					return new MixedArithmeticTask();
				default:
					throw new LookupException(p);
			}
		}
	}
}
