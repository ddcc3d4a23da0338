/*
 * Builds generated quiz questions: addition sums, number sequences with a gap, true-or-false sums,
 * unit conversions and percentage problems, plus a converter that spells numbers in words. Most
 * generators take a level number in SetValue and use it to pick a builder method; the built
 * question becomes the model. Several keep a short history of recent question texts or states and
 * rebuild until the new question is not in it. The scoring methods count attempts and report each
 * outcome to an AdaptiveLevel, whose GetLevel result Start passes back into SetValue. Many small
 * panel classes only supply a category and a title to their base class.
 */
using Core2;
using Core;
using App.Strings;
using NumberWords;
using Game;
using App.Quizzes;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;

namespace Puzzles {
	/// <summary>
	/// Addition questions whose screen layout follows the parity of the sum, with a recent-question
	/// list to avoid repeats.
	/// </summary>
	internal class ArithmeticQuiz: TimedExerciseBase, ICounter {
		public ArithmeticQuiz() {
			Category=StringTable.ArithmeticQuizCategory();
			Title4=StringTable.ArithmeticQuizTitle();
			Pacer=new AdaptiveLevel(Stage, Tier);
			// One coin flip per instance swaps Hint and Explanation and decides which layout goes
			// with even sums, so the mapping stays fixed for the life of the quiz.
			if(RandomUtil.NextBool()) {
				Hint = ExpressionFormatter.GetInstance().rangeHigh;
				Explanation = ExpressionFormatter.GetInstance().rangeLow;
				evenLayout=Layout.Wide;
				oddLayout=Layout.Stacked;
			} else {
				Explanation = ExpressionFormatter.GetInstance().rangeHigh;
				Hint = ExpressionFormatter.GetInstance().rangeLow;
				evenLayout=Layout.Stacked;
				oddLayout=Layout.Wide;
			}
			recentQuestions=new BoundedList<String>(5);
		}
		/// <summary>
		/// Level 0 gets the small builder and the long limit, level 1 the large builder and the
		/// medium limit, and any other value the extra builder and the short limit.
		/// </summary>
		public override void SetValue(Int32 p) {
			Func<Placement> q;
			if(p==0) {
				q=BuildSmallProblem;
				((Question)this).Model(Question.LongLimit);
			} else if(p==1) {
				q=BuildLargeProblem;
				((Question)this).Model(Question.MediumLimit);
			} else {
				q=BuildExtraProblem;
				((Question)this).Model(Question.ShortLimit);
			}
			SetModel(Model(q));
			// Recording the text after SetModel means later builds compare against this question;
			// the builders' repeat check reads recentQuestions.
			recentQuestions.Add(((ContentItem)((Stopwatch<Placement>)this).Model()).Content());
		}
		private readonly Layout evenLayout;
		private readonly Layout oddLayout;
		private BoundedList<String> recentQuestions;
		/// <summary>
		/// Both operands are drawn so the sum is at most 10: p is 1 to 9 and q is 1 to 10-p, since
		/// Next excludes its upper bound. For p=7, q is 1 to 3 and the sum is 8 to 10.
		/// </summary>
		private Placement BuildSmallProblem() {
			Placement puzzle=new Placement();
			// The lambda fills and returns the same captured puzzle object, and RetryWhile's
			// return value is dropped, so the method returns whatever the last attempt wrote into
			// puzzle.
			RandomUtil.RetryWhile<Placement>(() => {
				Int32 p=RandomUtil.GetRandom().Next(1, 10);
				Int32 q=RandomUtil.GetRandom().Next(1, 11-p);
				puzzle.Content(FormatQuestion(p, q));
				// For example 7+3=10 is even and gets evenLayout, while 7+2=9 gets oddLayout.
				puzzle.Position=(p+q)%2==0 ? evenLayout : oddLayout;
				return puzzle;
			}, candidate => recentQuestions.Contains(((ContentItem)candidate).Content()), 20);
			return puzzle;
		}
		/// <summary>
		/// Same scheme as the small builder with a cap of 20: p is 1 to 19 and q is 1 to 20-p, so
		/// p=19 forces q=1.
		/// </summary>
		private Placement BuildLargeProblem() {
			Placement puzzle=new Placement();
			RandomUtil.RetryWhile<Placement>(() => {
				Int32 p=RandomUtil.GetRandom().Next(1, 20);
				Int32 q=RandomUtil.GetRandom().Next(1, 21-p);
				puzzle.Content(FormatQuestion(p, q));
				puzzle.Position=(p+q)%2==0 ? evenLayout : oddLayout;
				return puzzle;
			}, candidate => recentQuestions.Contains(((ContentItem)candidate).Content()), 20);
			return puzzle;
		}
		/// <summary>
		/// The extra level builds the same kind of problem as the large one; only the time limit
		/// set in SetValue differs.
		/// </summary>
		private Placement BuildExtraProblem() {
			return BuildLargeProblem();
		}
		/// <summary>
		/// The format string receives the two operands and then the plus symbol, in that order.
		/// </summary>
		protected String FormatQuestion(Int32 p, Int32 q) {
			return String.Format(StringTable.ArithmeticQuestionFormat(), p, q, ExpressionFormatter.GetInstance().plusSymbol);
		}
	}
}

namespace Puzzles {
	/// <summary>
	/// Shows a number sequence with one entry replaced by a gap mark and offers answer options.
	/// Each level remembers its own last sequence so two consecutive questions at that level
	/// differ.
	/// </summary>
	internal class SetPuzzle: CoreBalloonSelector, ICounter {
		public SetPuzzle() {
			category=StringTable.SetPuzzleCategory();
			leafName=StringTable.SetPuzzleTitle();
			range=new AdaptiveLevel(maximum, minimum);
			// One slot per builder: index 0 for the first, 1 for the second and 2 for the stepped
			// sequence.
			previousSequences=new Int32[3][];
		}
		/// <summary>
		/// Level 0 and 1 choose the two plain sequence builders; every other level gets the stepped
		/// one.
		/// </summary>
		public override void SetValue(Int32 p) {
			if(p==0) {
				SetModel(BuildFirstSequence());
				return;
			} else if(p==1) {
				SetModel(BuildSecondSequence());
				return;
			}
			SetModel(BuildSteppedSequence());
		}
		private const Int32 MinValue=1;
		private const Int32 MaxValue=10;
		private Int32[][] previousSequences;
		/// <summary>
		/// Rebuilds until the sequence differs from the one stored for level 0, stores it, hides a
		/// random position and uses the hidden value as the correct answer. This builder and the
		/// next differ only in the final boolean passed to RandomSequence.
		/// </summary>
		private QuizContent BuildFirstSequence() {
			QuizContent p=new QuizContent();
			Int32[] q;
			do {
				q=RandomUtil.RandomSequence(1, 10, 4, 6, 1, true);
			} while(RandomUtil.ArraysEqual<Int32>(previousSequences[0], q));
			previousSequences[0]=q;
			// The hidden index covers every position, 0 to Length-1.
			Int32 r=RandomUtil.GetRandom().Next(0, q.Length);
			Int32 s=q[r];
			((ContentItem)p).Content(RandomUtil.SequenceToString(q, r, StringTable.GapMark(), StringTable.Comma()));
			// Candidate options are drawn from 1 to 10, since Next excludes 11.
			RandomUtil.FillOptions(p, 3, 5, s, x => RandomUtil.GetRandom().Next(1, 11));
			return p;
		}
		/// <summary>
		/// Same steps as the first builder, but it passes false as the last RandomSequence argument
		/// and stores into slot 1.
		/// </summary>
		private QuizContent BuildSecondSequence() {
			QuizContent p=new QuizContent();
			Int32[] q;
			do {
				q=RandomUtil.RandomSequence(1, 10, 4, 6, 1, false);
			} while(RandomUtil.ArraysEqual<Int32>(previousSequences[1], q));
			previousSequences[1]=q;
			Int32 r=RandomUtil.GetRandom().Next(0, q.Length);
			Int32 s=q[r];
			((ContentItem)p).Content(RandomUtil.SequenceToString(q, r, StringTable.GapMark(), StringTable.Comma()));
			RandomUtil.FillOptions(p, 3, 5, s, x => RandomUtil.GetRandom().Next(1, 11));
			return p;
		}
		/// <summary>
		/// Picks a step of 2 or 3 and a random boolean, and asks for a sequence whose minimum and
		/// maximum length are both ceil(10/step). It passes 4 rather than 3 to FillOptions.
		/// </summary>
		private QuizContent BuildSteppedSequence() {
			QuizContent p=new QuizContent();
			Int32 q, r;
			Boolean s;
			Int32[] t;
			do {
				q=RandomUtil.GetRandom().Next(2, 4);
				s=RandomUtil.GetRandom().Next(0, 2)==0;
				// Step 2 gives length 5 and step 3 gives ceil(3.33)=4.
				r=(Int32)Math.Ceiling(10d/q);
				t=RandomUtil.RandomSequence(1, 10, r, r, q, s);
			} while(RandomUtil.ArraysEqual<Int32>(previousSequences[2], t));
			previousSequences[2]=t;
			Int32 u=RandomUtil.GetRandom().Next(0, t.Length);
			Int32 v=t[u];
			((ContentItem)p).Content(RandomUtil.SequenceToString(t, u, StringTable.GapMark(), StringTable.Comma()));
			RandomUtil.FillOptions(p, 4, 5, v, x => RandomUtil.GetRandom().Next(1, 11));
			return p;
		}
	}
}

namespace Bindings {
	/// <summary>
	/// Only supplies its category and title; all quiz behaviour is inherited from SumQuizPanel.
	/// </summary>
	internal class CatalogEntry: SumQuizPanel {
		public CatalogEntry() {
			category=StringTable.CatalogEntryCategory();
			leafName=StringTable.CatalogEntryTitle();
		}
	}
}

namespace App.Screens2 {
	/// <summary>
	/// Supplies category and title only; behaviour comes from ComparisonDrill.
	/// </summary>
	internal class SoundSet: ComparisonDrill {
		public SoundSet() {
			category=StringTable.SoundSetCategory();
			leafName=StringTable.SoundSetTitle();
		}
	}
}

namespace Puzzles {
	/// <summary>
	/// Shows a sum or difference with a stated result that is either the true result or a
	/// distractor. The stored action is correctAction when the result is true and wrongAction
	/// otherwise, and the two items tie labels to those actions.
	/// </summary>
	internal class AdditionProblem: CoreNestedSelector, ICounter {
		public AdditionProblem() {
			category=StringTable.AdditionProblemCategory();
			leafName=StringTable.AdditionProblemTitle();
			maximum=1;
			minimum=0;
			range=new AdaptiveLevel(maximum, minimum);
			// The first of the two picked patterns marks a true statement and the second a false
			// one.
			Pattern[] p=ActionPicker.PickPatterns(2);
			correctAction=p[0];
			wrongAction=p[1];
			// A null DefaultSize falls back to a target of 20 questions.
			Int32? q=RandomUtil.DefaultSize;
			((Stopwatch<ActionContent>)this).SetTargetCount(q ?? 20);
			recent=new BoundedList<String>(5);
			// Two outcomes: 0 makes an addition, any other pick a subtraction.
			selector=new WeightedSelector(2);
			Items().Add(new ActionItem(ExpressionFormatter.GetInstance().betweenStart, correctAction));
			Items().Add(new ActionItem(ExpressionFormatter.GetInstance().betweenEnd, wrongAction));
		}
		/// <summary>
		/// Level 0 uses operands up to 5 with no gap rule; any other level uses up to 10 with a gap
		/// of at least 2. The built question is checked against recent with IsUsed and then its
		/// text is added to recent.
		/// </summary>
		public override void SetValue(Int32 p) {
			Func<ActionContent> q;
			if(p==0) {
				q=BuildSmall;
			} else {
				q=BuildLarge;
			}
			((Stopwatch<ActionContent>)this).SetModel(RandomUtil.RetryWhile<ActionContent>(q, IsUsed, 20));
			recent.Add(((ContentItem)((Stopwatch<ActionContent>)this).Model()).Content());
		}
		private BoundedList<String> recent;
		private ActionContent BuildSmall() {
			return BuildProblem(5, 0);
		}
		private ActionContent BuildLarge() {
			return BuildProblem(10, 2);
		}
		/// <summary>
		/// p is the largest operand and q the smallest allowed difference between the two operands.
		/// </summary>
		private ActionContent BuildProblem(Int32 p, Int32 q=0) {
			Int32 r, s, t, u;
			Boolean v=selector.Pick()==0;
			Boolean w=RandomUtil.NextBool();
			// Additions are limited to totals of 5 at every level. With p=10 and q=2 only (1,3),
			// (3,1), (1,4) and (4,1) pass.
			if(v) {
				do {
					r=RandomUtil.GetRandom().Next(1, p+1);
					s=RandomUtil.GetRandom().Next(1, p+1);
					t=r+s;
				} while(t>5 || Math.Abs(r-s)<q);
			} else {
				// Here t equals r-s and lies between 0 and r-1, so the gap test rejects
				// differences below q; with q=2 results of 0 and 1 are redrawn, while with q=0 a
				// result of 0 is allowed.
				do {
					r=RandomUtil.GetRandom().Next(2, p+1);
					s=RandomUtil.GetRandom().Next(1, r+1);
					t=r-s;
				} while(t<0 || Math.Abs(r-s)<q);
			}
			// The distractor avoids the true result and both operands. At most three of 1 to p are
			// excluded, so with p=5 at least two values remain.
			do {
				u=RandomUtil.GetRandom().Next(1, p+1);
			} while(u==t || u==r || u==s);
			ActionContent x=new ActionContent();
			// A coin flip decides whether the true result or the distractor is shown, and the same
			// flag selects the action below.
			Int32 y=w ? t : u;
			if(v) {
				x.Content(ExpressionFormatter.GetInstance().FormatSum(r, s, y));
			} else {
				x.Content(ExpressionFormatter.GetInstance().FormatSumAlt(r, s, y));
			}
			x.Action(w ? correctAction : wrongAction);
			return x;
		}
		private readonly Pattern correctAction;
		private readonly Pattern wrongAction;
		private WeightedSelector selector;
		/// <summary>
		/// Repeats are detected by comparing content text with the recent list.
		/// </summary>
		private Boolean IsUsed(ActionContent p) {
			return recent.Contains(((ContentItem)p).Content());
		}
	}
}

namespace App.Screens2 {
	internal class ShapeSet: ProductQuizPanel {
		public ShapeSet() {
			category=StringTable.ShapeSetCategory();
			leafName=StringTable.ShapeSetTitle();
		}
	}
}

namespace App.Screens2 {
	internal class ColorSet: OperationQuizPanel {
		public ColorSet() {
			Category=StringTable.ColorSetCategory();
			Title2=StringTable.ColorSetTitle();
		}
	}
}

namespace App.Screens2 {
	internal class TextSet: ComparisonQuizPanel {
		public TextSet() {
			Category=StringTable.TextSetCategory();
			Title4=StringTable.TextSetTitle();
		}
	}
}

namespace App.Screens2 {
	internal class PatternSet: TablePairQuizPanel {
		public PatternSet() {
			category=StringTable.PatternSetCategory();
			leafName=StringTable.PatternSetTitle();
		}
	}
}

namespace App.Screens2 {
	internal class TimerSet: PairChoicePanel {
		public TimerSet() {
			category=StringTable.TimerSetCategory();
			leafName=StringTable.TimerSetTitle();
		}
	}
}

namespace App.Screens2 {
	internal class IconSet: PairDrillPanel {
		public IconSet() {
			Category=StringTable.IconSetCategory();
			Title2=StringTable.IconSetTitle();
		}
	}
}

namespace App.Screens2 {
	internal class LayoutSet: TwoPartQuizPanel {
		public LayoutSet() {
			category=StringTable.LayoutSetCategory();
			leafName=StringTable.LayoutSetTitle();
		}
	}
}

namespace App.Screens2 {
	internal class StyleSet: ChoiceDrillPanel {
		public StyleSet() {
			category=StringTable.StyleSetCategory();
			leafName=StringTable.StyleSetTitle();
		}
	}
}

namespace App.Screens2 {
	internal class ThemeSet: ChoiceCountPanel {
		public ThemeSet() {
			Category=StringTable.ThemeSetCategory();
			Title2=StringTable.ThemeSetTitle();
		}
	}
}

namespace Quiz {
	/// <summary>
	/// Spells a number in words by cutting it into groups of three digits for billions, millions,
	/// thousands and the rest. Each group is spelled by AppendChunk, and a group is followed by a
	/// comma or an "and" depending on what remains after it.
	/// </summary>
	internal class NumberToWords: INumericLabel {
		/// <summary>
		/// Used as the exponent of the limit shown in the out-of-range message; Format rejects
		/// values above 10^12.
		/// </summary>
		public Int32 Number() {
			return 12;
		}
		public String Format(Int64 p) {
			StringBuilder builder=new StringBuilder();
			if(p>(Int64)Math.Pow(10d, 12d)) {
				throw new ArgumentOutOfRangeException(String.Format(StringTable.OutOfRangeFormat(), Number()));
			}
			// chunk gives the three digits between unit and scale, and remainder gives everything
			// below unit. For p=1,234,567 with unit 1000 and scale 1,000,000, chunk is 234 and
			// remainder is 567.
			Func<Int64, Int64, Int32> chunk=(unit, scale) => (Int32)(p%scale/unit);
			Func<Int64, Int64, Int64> remainder=(unit, scale) => p%scale%unit;
			Int64 scaleSize=(Int64)Math.Pow(10d, 12d);
			Int64 unitSize=(Int64)Math.Pow(10d, 9d);
			Int64 rest;
			// Billions group: digits from 10^9 up to but excluding 10^12.
			if(chunk(unitSize, scaleSize)!=0) {
				AppendChunk(builder, chunk(unitSize, scaleSize));
				builder.Append(StringTable.Billion());
				rest=remainder(unitSize, scaleSize);
				// 100 or more still to come takes a comma and less than 100 takes "and". Nothing
				// left takes neither.
				if(rest>=100L) {
					builder.Append(StringTable.Comma());
				} else if(rest<100L && rest>0L) {
					builder.Append(StringTable.And());
				}
			}
			// Millions group, with the same separator rule as the billions.
			scaleSize=(Int64)Math.Pow(10d, 9d);
			unitSize=(Int64)Math.Pow(10d, 6d);
			if(chunk(unitSize, scaleSize)!=0) {
				AppendChunk(builder, chunk(unitSize, scaleSize));
				builder.Append(StringTable.Million());
				rest=remainder(unitSize, scaleSize);
				if(rest>=100L) {
					builder.Append(StringTable.Comma());
				} else if(rest<100L && rest>0L) {
					builder.Append(StringTable.And());
				}
			}
			// Thousands group, with the same separator rule.
			scaleSize=(Int64)Math.Pow(10d, 6d);
			unitSize=(Int64)Math.Pow(10d, 3d);
			if(chunk(unitSize, scaleSize)!=0) {
				AppendChunk(builder, chunk(unitSize, scaleSize));
				builder.Append(StringTable.Thousand());
				rest=remainder(unitSize, scaleSize);
				if(rest>=100L) {
					builder.Append(StringTable.Comma());
				} else if(rest<100L && rest>0L) {
					builder.Append(StringTable.And());
				}
			}
			scaleSize=(Int64)Math.Pow(10d, 3d);
			unitSize=(Int64)Math.Pow(10d, 0d);
			// The last three digits are spelled when p is above 1. For 1,000,005 the output is
			// one, the million word, "and", then five, since the thousands group is zero and is
			// skipped. Only p equal to 0 or 1 reaches the ones branch, so zero is spelled as the 0
			// word.
			if(p>unitSize) {
				AppendChunk(builder, chunk(unitSize, scaleSize));
			} else if(p<=9L && p>=0L) {
				builder.Append(ones[p]);
			}
			return builder.ToString();
		}
		/// <summary>
		/// ones covers 0 to 9 and is indexed by single digits; smallNumbers covers 0 to 20 and is
		/// indexed by the last two digits when they are 20 or less.
		/// </summary>
		private readonly String[] ones=new String[] {StringTable.Word0(), StringTable.Word1(), StringTable.Word2(), StringTable.Word3(), StringTable.Word4(), StringTable.Word5(), StringTable.Word6(), StringTable.Word7(), StringTable.Word8(), StringTable.Word9()};
		private readonly String[] smallNumbers=new String[] {StringTable.Word0(), StringTable.Word1(), StringTable.Word2(), StringTable.Word3(), StringTable.Word4(), StringTable.Word5(), StringTable.Word6(), StringTable.Word7(), StringTable.Word8(), StringTable.Word9(), StringTable.Word10(), StringTable.Word11(), StringTable.Word12(), StringTable.Word13(), StringTable.Word14(), StringTable.Word15(), StringTable.Word16(), StringTable.Word17(), StringTable.Word18(), StringTable.Word19(), StringTable.Word20()};
		/// <summary>
		/// Indexed by the tens digit, used when the last two digits exceed 20.
		/// </summary>
		private readonly String[] tens=new String[] {StringTable.Text163(), StringTable.Word10(), StringTable.Word20(), StringTable.Word30(), StringTable.Word40(), StringTable.Word50(), StringTable.Word60(), StringTable.Word70(), StringTable.Word80(), StringTable.Word90()};
		private readonly String[] scales=new String[] {StringTable.Text163(), StringTable.Scale1(), StringTable.Scale2(), StringTable.Scale3()};
		/// <summary>
		/// q is 0 to 999: r is the hundreds digit, s the last two digits, t the tens digit and u
		/// the units digit. For 342 the output is three, hundred, and, forty, a hyphen and two. For
		/// 300 the "and" is left out because q%100 is 0. For 15 it is smallNumbers[15], and for 0
		/// nothing is appended.
		/// </summary>
		private void AppendChunk(StringBuilder p, Int32 q) {
			Int32 r=q/100;
			Int32 s=q-r*100;
			Int32 t=s/10;
			Int32 u=s%10;
			if(q>=100) {
				p.Append(ones[r]);
				p.Append(StringTable.Hundred());
				if(q%100!=0) {
					p.Append(StringTable.And());
				}
			}
			if(s>20) {
				p.Append(tens[t]);
				if(s%10!=0) {
					p.Append('-');
					p.Append(ones[u]);
				}
			} else if(s!=0) {
				p.Append(smallNumbers[s]);
			}
		}
	}
}

namespace Quiz {
	/// <summary>
	/// Rebuilds a question until its text is not among the last five, then records it. Scoring
	/// feeds wins and losses into an AdaptiveLevel whose level Start passes to SetValue.
	/// </summary>
	internal class RecentBlockPuzzle: QuizScreenBase, ICounter {
		public Int32 HighestLevel() {
			return 2;
		}
		public Int32 InitialLevel() {
			return 1;
		}
		public RecentBlockPuzzle() {
			((Stopwatch<QuizContent>)this).SetTargetCount(10);
			pacer=new AdaptiveLevel(2, 1);
			recent=new List<String>(5);
		}
		public override void Start() {
			SetValue(pacer.GetLevel());
		}
		/// <summary>
		/// Level 0 selects the first builder, 1 the second and anything else the third.
		/// </summary>
		public void SetValue(Int32 p) {
			Func<QuizContent> q;
			if(p==0) {
				q=BuildFirst;
			} else if(p==1) {
				q=BuildSecond;
			} else {
				q=BuildThird;
			}
			do {
				SetModel(q());
			} while(recent.Contains(((ContentItem)base.Model()).Content()));
			// Dropping the oldest entry before adding keeps the list at no more than five texts.
			if(recent.Count==5) {
				recent.RemoveAt(0);
			}
			recent.Add(((ContentItem)base.Model()).Content());
		}
		/// <summary>
		/// Counts every attempt; a true argument also adds one to progress and records a win, a
		/// false one records a loss.
		/// </summary>
		public override void SetRotation(Boolean p) {
			Int32 q=Attempts();
			SetAttempts(q+1);
			if(p) {
				q=base.Progress();
				SetProgress(q+1);
				pacer.RecordWin();
			} else {
				pacer.RecordLoss();
			}
		}
		private List<String> recent;
		private const Int32 LevelCount=2;
		private const Int32 StartLevel=1;
		private const Int32 HistorySize=5;
		private AdaptiveLevel pacer;
		private QuizContent BuildFirst() {
			return new QuizContent();
		}
		private QuizContent BuildSecond() {
			return new QuizContent();
		}
		private QuizContent BuildThird() {
			return new QuizContent();
		}
	}
}

namespace Quiz {
	/// <summary>
	/// Uses the same five-entry repeat history as RecentBlockPuzzle but has no level handling;
	/// Start builds the question directly.
	/// </summary>
	internal class RecentQuestionPicker: ChoiceQuizBase {
		public RecentQuestionPicker() {
			recent=new List<String>(5);
			((Stopwatch<ChoiceAnswer>)this).SetTargetCount(20);
		}
		public override void Start() {
			do {
				SetModel(BuildQuestion());
			} while(recent.Contains(((ContentItem)base.Model()).Content()));
			if(recent.Count==5) {
				recent.RemoveAt(0);
			}
			recent.Add(((ContentItem)base.Model()).Content());
		}
		private List<String> recent;
		private ChoiceAnswer BuildQuestion() {
			return new ChoiceAnswer();
		}
		private const Int32 HistorySize=5;
		/// <summary>
		/// Counts every attempt and adds to progress only on a true argument; no level is adjusted.
		/// </summary>
		public override void SetRotation(Boolean p) {
			Int32 q=Attempts();
			SetAttempts(q+1);
			if(p) {
				q=Progress();
				((CountedActivity<ChoiceAnswer>)this).SetProgress(q+1);
			}
		}
	}
}

namespace Quiz {
	/// <summary>
	/// Unit conversion questions between three units. One answer is correct, wrong ones are scaled
	/// or shifted copies of it, and the list is shuffled and trimmed to four or five options.
	/// </summary>
	internal class DecimalRatioPuzzle: ResultScreenBase, ICounter {
		public Int32 HighestLevel() {
			return 2;
		}
		public Int32 InitialLevel() {
			return 0;
		}
		public DecimalRatioPuzzle() {
			unitNames=new String[] {StringTable.FirstUnit(), StringTable.SecondUnit(), StringTable.ThirdUnit()};
			// Entry [from, to] multiplies an amount in unit from to give the amount in unit to:
			// row 0 is 1, 0.01 and 0.001, row 1 is 100, 1 and 0.1, row 2 is 1000, 10 and 1. The
			// Decimal constructor with scale 2 and low word 1 gives 0.01.
			conversionFactors=new Decimal[,] {{Decimal.One, new Decimal(1, 0, 0, false, 2), new Decimal(1, 0, 0, false, 3)}, {new Decimal(100), Decimal.One, new Decimal(1, 0, 0, false, 1)}, {new Decimal(1000), new Decimal(10), Decimal.One}};
			((Stopwatch<QuizContent>)this).SetTargetCount(10);
			pacer=new AdaptiveLevel(2, 0);
			recent=new List<String>(5);
		}
		public override void Start() {
			SetValue(pacer.GetLevel());
		}
		public void SetValue(Int32 p) {
			Func<QuizContent> q=BuildConversion;
			do {
				SetModel(q());
			} while(recent.Contains(((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(), StringComparer.OrdinalIgnoreCase));
			// Eviction happens when four texts are already held, so after the add the list holds
			// at most four.
			if(recent.Count+1==5) {
				recent.RemoveAt(0);
			}
			recent.Add(((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content());
		}
		/// <summary>
		/// Every call counts an attempt. A true first flag counts a primary success and a win;
		/// otherwise a true second flag counts a secondary success and a win; two false flags
		/// record a loss.
		/// </summary>
		public override void RecordAnswers(Boolean p, Boolean q) {
			Int32 r=Attempts();
			((Stopwatch<QuizContent>)this).SetAttempts(r+1);
			if(p) {
				r=PrimaryCount();
				SetPrimaryCount(r+1);
				pacer.RecordWin();
				return;
			}
			if(q) {
				r=base.SecondaryCount();
				SetSecondaryCount(r+1);
				pacer.RecordWin();
			} else {
				pacer.RecordLoss();
			}
		}
		private readonly String[] unitNames;
		private readonly Decimal[,] conversionFactors;
		private const Int32 FirstUnitIndex=0;
		private const Int32 SecondUnitIndex=1;
		private const Int32 ThirdUnitIndex=2;
		private const Int32 HistorySize=5;
		private const Int32 StartLevel=0;
		private const Int32 LevelCount=2;
		private AdaptiveLevel pacer;
		private List<String> recent;
		/// <summary>
		/// Source and target units always differ. With a factor above 1 the given amount t is drawn
		/// first; for factor 1000, t is 100 to 9999 and the answer is t*1000. Otherwise the answer
		/// u is drawn from the reciprocal's range; for factor 0.1 the reciprocal is 10, u is 1 to
		/// 99 and t is u*10.
		/// </summary>
		private QuizContent BuildConversion() {
			QuizContent p=new QuizContent();
			Int32 q=RandomUtil.GetRandom().Next(0, unitNames.Length);
			Int32 r;
			do {
				r=RandomUtil.GetRandom().Next(0, unitNames.Length);
			} while(r==q);
			Decimal s=conversionFactors[q, r];
			Decimal t, u;
			if(s>Decimal.One) {
				t=(Decimal)RandomUtil.GetRandom().Next((Int32)s/10, (Int32)s*10);
				u=t*s;
			} else {
				u=(Decimal)RandomUtil.GetRandom().Next((Int32)(Decimal.One/s)/10, (Int32)(Decimal.One/s)*10);
				t=u/s;
			}
			((ContentItem)p).Content(String.Format(StringTable.ConversionQuestionFormat(), t, unitNames[q], unitNames[r]));
			// Seven entries: the true answer plus six wrong ones made by multiplying or dividing
			// by 10 or 100 and by adding or subtracting 10.
			p.Content().Add(CreateAnswer(u, r, true));
			p.Content().Add(CreateAnswer(u*10, r, false));
			p.Content().Add(CreateAnswer(u/10, r, false));
			p.Content().Add(CreateAnswer(u*100, r, false));
			p.Content().Add(CreateAnswer(u/100, r, false));
			p.Content().Add(CreateAnswer(u+10, r, false));
			p.Content().Add(CreateAnswer(u-10, r, false));
			RandomUtil.Shuffle<Answer>(p.Content());
			// The option count is 4 or 5.
			Int32 v=RandomUtil.GetRandom().Next(4, 6);
			// Trimming removes the last entry unless it is the correct one, in which case it
			// removes the first. Only one entry is marked correct, so it is never removed.
			while(p.Content().Count!=v) {
				if(!p.Content()[p.Content().Count-1].IsCorrect()) {
					p.Content().RemoveAt(p.Content().Count-1);
				} else {
					p.Content().RemoveAt(0);
				}
			}
			return p;
		}
		/// <summary>
		/// Formats the amount with the name of target unit q.
		/// </summary>
		private Answer CreateAnswer(Decimal p, Int32 q, Boolean r) {
			return new Answer(String.Format(StringTable.ConversionAnswerFormat(), p, unitNames[q]), r);
		}
		private QuizContent BuildEmptyFirst() {
			return new QuizContent();
		}
		private QuizContent BuildEmptySecond() {
			return new QuizContent();
		}
	}
}

namespace Quiz {
	/// <summary>
	/// Lists three phases and creates a new quiz object for each one on request; any other phase
	/// throws LookupException.
	/// </summary>
	internal class ProblemFactory: Template {
		public ProblemFactory() {
			name=StringTable.ProblemFactoryName();
			description=StringTable.ProblemFactoryDescription();
			items=new Phase[] {Phase.Resumed, Phase.Paused, Phase.Completed};
		}
		public override ITimedItem Resolve(Phase p) {
			switch(p) {
				case Phase.Paused:
					return new PercentageQuiz();
				case Phase.Resumed:
					return new FractionQuiz();
				case Phase.Completed:
					return new CoinProblemGenerator();
				default:
					throw new LookupException(p);
			}
		}
	}
}

namespace Quiz {
	/// <summary>
	/// Percentage questions: Denominator percent of Factor is the base value, and Result is that
	/// value lowered, raised or unchanged according to Direction. The matching action is stored
	/// with the question. Recent states are kept so the same Denominator and Factor pair is not
	/// asked twice in a row.
	/// </summary>
	internal class CoinProblemGenerator: ActionPicker, ICounter {
		public Int32 HighestLevel() {
			return 2;
		}
		public Int32 InitialLevel() {
			return 1;
		}
		public CoinProblemGenerator() {
			// The three patterns are assigned in the order increase, decrease, unchanged, while
			// the items below are listed as decrease, increase, unchanged.
			Pattern[] p=ActionPicker.PickPatterns(3);
			increaseAction=p[0];
			decreaseAction=p[1];
			sameAction=p[2];
			pacer=new AdaptiveLevel(2, 1);
			// Draws the direction: 0 decrease, 1 increase, 2 unchanged, matching the constants
			// below.
			selector=new WeightedSelector(3);
			Int32? q=RandomUtil.DefaultSize;
			((Stopwatch<ActionContent>)this).SetTargetCount(q ?? 20);
			SetItems(new List<ActionItem>());
			Items().Add(new ActionItem(StringTable.DecreaseLabel(), decreaseAction));
			Items().Add(new ActionItem(StringTable.IncreaseLabel(), increaseAction));
			Items().Add(new ActionItem(StringTable.UnchangedLabel(), sameAction));
			// Remember compares Count with Capacity, which stays 5 here because it removes an
			// entry before the list would grow.
			recentStates=new List<ProblemState>(5);
		}
		/// <summary>
		/// Denominator 10 makes the base value Factor/10, so Factor 30 gives 3.
		/// </summary>
		private ProblemState BuildBasicState() {
			ProblemState p=default(ProblemState);
			p.Denominator=10;
			p.Direction=selector.Pick();
			do {
				p=Fill(p, 1);
			} while(recentStates.Contains(p));
			Remember(p);
			return p;
		}
		/// <summary>
		/// Factor is s*10 or s*100 with s from 1 to 9 and must be divisible by q. A decrease from a
		/// base of 1 is refused because no whole change of at least 1 leaves a result above 0 and
		/// below 1, so the loop below could not end.
		/// </summary>
		private ProblemState Fill(ProblemState p, Int32 q) {
			Int32[] r=new Int32[] {10, 100};
			Int32 s;
			do {
				s=RandomUtil.GetRandom().Next(1, 10);
				p.Factor=s*RandomUtil.RandomItem<Int32>(r);
			} while(p.Factor%q!=0 || p.Direction==0 && p.Percentage()==1);
			Int32 t=p.Percentage();
			Int32 u;
			// Candidate changes for large factors are 5% and 10% of the base value.
			Decimal[] v=new Decimal[] {new Decimal(5, 0, 0, false, 2)*t, new Decimal(1, 0, 0, false, 1)*t};
			// A decrease must land strictly between 0 and the base value, and an increase strictly
			// above it; zero changes are drawn again.
			if(p.Direction==0) {
				do {
					u=PickChange(p.Factor, s, v);
					p.Result=t-u;
				} while(u==0 || p.Result<=0 || t<=p.Result);
			} else if(p.Direction==1) {
				do {
					u=PickChange(p.Factor, s, v);
					p.Result=t+u;
				} while(u==0 || p.Result<=0 || t>=p.Result);
			} else {
				p.Result=t;
			}
			return p;
		}
		private void Remember(ProblemState p) {
			if(recentStates.Count==recentStates.Capacity) {
				recentStates.RemoveAt(0);
			}
			recentStates.Add(p);
		}
		/// <summary>
		/// For factors under 100 the change is 1 to s, or 1 to 9 when s is 1. Otherwise it is 5% or
		/// 10% of the base, truncated: base 30 gives 1 or 3.
		/// </summary>
		private Int32 PickChange(Int32 q, Int32 r, Decimal[] s) {
			Int32 t;
			if(q<100) {
				if(r>1) {
					t=RandomUtil.GetRandom().Next(1, r+1);
				} else {
					t=RandomUtil.GetRandom().Next(1, 10);
				}
			} else {
				t=(Int32)RandomUtil.RandomItem<Decimal>(s);
			}
			return t;
		}
		/// <summary>
		/// Denominator 25 needs Factor divisible by 4 and 50 needs it divisible by 2, so the base
		/// value is whole. For example 25% of 40 is 10. Direction is chosen once, outside the retry
		/// loop.
		/// </summary>
		private ProblemState BuildQuarterState() {
			ProblemState p=default(ProblemState);
			p.Direction=selector.Pick();
			do {
				Int32 q;
				if(RandomUtil.NextBool()) {
					p.Denominator=25;
					q=4;
				} else {
					p.Denominator=50;
					q=2;
				}
				p=Fill(p, q);
			} while(recentStates.Contains(p));
			Remember(p);
			return p;
		}
		/// <summary>
		/// Retries until the state is new and its result is positive, which drops a decrease from a
		/// base of 1.
		/// </summary>
		private ProblemState BuildTableState() {
			ProblemState p=default(ProblemState);
			p.Direction=selector.Pick();
			do {
				p=FillFromTable(p);
			} while(recentStates.Contains(p) || p.Result<=0);
			Remember(p);
			return p;
		}
		/// <summary>
		/// 20% of 5 to 25 gives bases 1 to 5 with changes 1 to 4; 75% of 4, 8, 16, 20 or 24 gives
		/// 3, 6, 12, 15 or 18 with changes 1 to 3.
		/// </summary>
		private ProblemState FillFromTable(ProblemState p) {
			Int32 q;
			if(RandomUtil.NextBool()) {
				q=5;
				p.Denominator=20;
				p.Factor=RandomUtil.RandomItem<Int32>(new Int32[] {5, 10, 15, 20, 25});
			} else {
				q=4;
				p.Denominator=75;
				p.Factor=RandomUtil.RandomItem<Int32>(new Int32[] {4, 8, 16, 20, 24});
			}
			Int32 r=p.Percentage();
			Int32 s=RandomUtil.GetRandom().Next(1, q);
			if(p.Direction==0) {
				p.Result=r-s;
			} else if(p.Direction==1) {
				p.Result=r+s;
			} else {
				p.Result=r;
			}
			return p;
		}
		public override void Start() {
			SetValue(pacer.GetLevel());
		}
		/// <summary>
		/// The model is created once and then reused: each call overwrites its action and content.
		/// Level 0 uses the basic state, 1 the quarter state and any other level the table state.
		/// </summary>
		public void SetValue(Int32 p) {
			if(((Stopwatch<ActionContent>)this).Model()==null) {
				SetModel(new ActionContent());
			}
			ProblemState q;
			if(p==0) {
				q=BuildBasicState();
			} else if(p==1) {
				q=BuildQuarterState();
			} else {
				q=BuildTableState();
			}
			if(q.Direction==1) {
				((Stopwatch<ActionContent>)this).Model().Action(increaseAction);
			} else if(q.Direction==0) {
				((Stopwatch<ActionContent>)this).Model().Action(decreaseAction);
			} else {
				((Stopwatch<ActionContent>)this).Model().Action(sameAction);
			}
			((Stopwatch<ActionContent>)this).Model().Content(FormatProblem((Decimal)q.Denominator, (Decimal)q.Factor, q.Result));
		}
		/// <summary>
		/// Every call counts an attempt. A true first flag records a win and counts a primary
		/// success; otherwise a true second flag records a win and counts a secondary success; two
		/// false flags record a loss.
		/// </summary>
		public override void RecordAnswers(Boolean p, Boolean q) {
			Int32 r=Attempts();
			((Stopwatch<ActionContent>)this).SetAttempts(r+1);
			if(p) {
				pacer.RecordWin();
				r=((TimedActivity<ActionContent>)this).PrimaryCount();
				((TimedActivity<ActionContent>)this).SetPrimaryCount(r+1);
				return;
			}
			if(q) {
				pacer.RecordWin();
				r=base.SecondaryCount();
				base.SetSecondaryCount(r+1);
			} else {
				pacer.RecordLoss();
			}
		}
		/// <summary>
		/// Virtual, so a subclass can change the wording; the format receives Denominator, Factor
		/// and Result in that order.
		/// </summary>
		[MethodMarker]
		protected virtual String FormatProblem(Decimal p, Decimal q, Int32 r) {
			return String.Format(StringTable.CoinProblemFormat(), p, q, r);
		}
		private List<ProblemState> recentStates;
		private WeightedSelector selector;
		private const Int32 IncreaseDirection=1;
		private const Int32 UnchangedDirection=2;
		private const Int32 DecreaseDirection=0;
		private readonly Pattern increaseAction;
		private readonly Pattern decreaseAction;
		private readonly Pattern sameAction;
		private AdaptiveLevel pacer;
		private const Int32 StartLevel=1;
		private const Int32 LevelCount=2;
		/// <summary>
		/// Equality and hashing use only Denominator and Factor, so recentStates.Contains treats
		/// states that differ only in Direction or Result as repeats.
		/// </summary>
		private struct ProblemState {
			public Int32 Denominator;
			public Int32 Factor;
			public Int32 Result;
			public Int32 Direction;
			/// <summary>
			/// The truncating cast is exact for every pair the builders produce; for example
			/// 10/100*70 gives 7.
			/// </summary>
			public Int32 Percentage() {
				return (Int32)((Decimal)Denominator/new Decimal(100)*(Decimal)Factor);
			}
			/// <summary>
			/// Hashes the same two fields that Equals compares, so equal states hash alike.
			/// </summary>
			public override Int32 GetHashCode() {
				return (17*31+Denominator)*31+Factor;
			}
			public override Boolean Equals(Object p) {
				if(!(p is ProblemState)) {
					return false;
				}
				ProblemState q=(ProblemState)p;
				return Denominator==q.Denominator && Factor==q.Factor;
			}
		}
	}
}
