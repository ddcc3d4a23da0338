/*
 * Poses addition questions whose answer is one of three sums, each shown as a label tied to a
 * response pattern. The constructor draws the three sums once. Every question then picks one slot
 * through the selector, sets that slot's pattern as the expected action, and builds an expression
 * totalling that slot's sum. Start reads the current level from AdaptiveLevel and SetValue picks
 * the easy, medium or hard builder. RecordAnswers feeds wins and losses back, so the next Start
 * can shift the difficulty. A history of recent triples makes the builders redraw repeats.
 */
using System.Collections.Generic;

namespace Exercises3;

/// <summary>
/// 足し算の式の和に当たる数を選ぶ問題
/// </summary>
internal class ThreeNumberQuiz : Core2.ActionPicker, Core2.ICounter
{
	/// <summary>
	/// 各選択肢に割り当てる解答の動作
	/// </summary>
	private Core2.Pattern[] patterns;

	/// <summary>
	/// 各選択肢に示す和
	/// </summary>
	private int[] targets;

	/// <summary>
	/// 次に正解とする選択肢を選ぶ
	/// </summary>
	private Core2.WeightedSelector selector;

	/// <summary>
	/// 提供する難易度を特定する識別子を管理する
	/// </summary>
	private Core2.AdaptiveLevel level;

	/// <summary>
	/// 提供した問題の内容を記録する
	/// </summary>
	private Core2.BoundedList<ThreeNumberQuiz.NumberTriple> recent;

	/// <summary>
	/// 難易度の識別子の最大値を取得する
	/// </summary>
	/// <returns>識別子の最大値</returns>
	public int HighestLevel()
	{
		return 2;
	}

	/// <summary>
	/// 難易度の識別子の最小値を取得する
	/// </summary>
	/// <returns>識別子の最小値</returns>
	public int InitialLevel()
	{
		return 0;
	}

	/// <summary>
	/// <see cref="ThreeNumberQuiz"/> クラスのインスタンスを初期化する
	/// </summary>
	public ThreeNumberQuiz()
	{
		this.patterns = Core2.ActionPicker.PickPatterns(3);

		// 選択肢に示す和を決める
		this.targets = new int[3];
		// FillTargets must run before the loop below turns each target into a label. The sums then
		// stay fixed for the life of the instance.
		this.FillTargets();

		// Sized to match the three targets and patterns, so each index it picks is valid for both
		// arrays.
		this.selector = new Core2.WeightedSelector(3);

		// 提供する難易度を特定する識別子を管理するクラスを初期化する
		this.level = new Core2.AdaptiveLevel(this.HighestLevel(), this.InitialLevel());

		((NumberWords.Stopwatch<NumberWords.ActionContent>)this).SetTargetCount(10);
		this.SetItems(new List<Core2.ActionItem>());

		for (int index = 0; index < 3; index++)
		{
			// The label and the pattern share an index. An index picked later by the selector
			// therefore chooses the shown sum and the expected action together.
			this.Items().Add(new Core2.ActionItem(this.targets[index].ToString(), this.patterns[index]));
		}

		// 提供した問題の内容を記録する
		this.recent = new Core2.BoundedList<ThreeNumberQuiz.NumberTriple>(10);
	}

	/// <summary>
	/// 互いに近く、互いに異なる 3 つの和を決める
	/// </summary>
	private void FillTargets()
	{
		// The first sum is 40..100 inclusive, because the upper bound of Next is exclusive.
		this.targets[0] = Core2.RandomUtil.GetRandom().Next(40, 101);

		int lower;
		int upper;

		// Example: 95 is above 90, so the range becomes 85..95 instead of 85..105, which keeps the
		// second sum at most 100.
		if (this.targets[0] + 10 <= 100)
		{
			lower = this.targets[0] - 10;
			upper = this.targets[0] + 10;
		}
		else
		{
			// 100 を超えないようにする
			lower = this.targets[0] - 10;
			upper = this.targets[0];
		}

		do
		{
			// Redrawn until it differs from the first sum. The range always holds at least ten
			// other values, so the loop ends.
			this.targets[1] = Core2.RandomUtil.GetRandom().Next(lower, upper + 1);
		} while (this.targets[1] == this.targets[0]);

		// 3 つ目の和の基準をランダムに決める
		int basis = Core2.RandomUtil.NextBool() ? System.Math.Min(this.targets[0], this.targets[1]) : System.Math.Max(this.targets[0], this.targets[1]);

		// Example: a basis of 72 gives 62..82, and a basis of 96 falls to the last branch and
		// gives 86..96.
		if (basis + 10 <= 100 && basis - 10 > 10)
		{
			lower = basis - 10;
			upper = basis + 10;
		}
		else if (basis + 10 <= 100)
		{
			lower = basis + 1;
			upper = basis + 10;
		}
		else
		{
			// 100 を超えないようにする
			lower = basis - 10;
			upper = basis;
		}

		do
		{
			// Redrawn until distinct from both earlier sums. The range spans at least eleven
			// values, so at least nine candidates remain.
			this.targets[2] = Core2.RandomUtil.GetRandom().Next(lower, upper + 1);
		} while (this.targets[2] == this.targets[0] || this.targets[2] == this.targets[1]);
	}

	/// <summary>
	/// 1 桁の数と残りの数の和を問う問題を作問する
	/// </summary>
	private NumberWords.ActionContent CreateEasyTask()
	{
		NumberWords.ActionContent returnValue = new NumberWords.ActionContent();
		// The picked index decides which sum is correct and, through patterns, which action counts
		// as right.
		int index = this.selector.Pick();
		returnValue.Action(this.patterns[index]);
		int target = this.targets[index];
		// Third stays 0 in two-number tasks, so only First and Second tell these triples apart.
		ThreeNumberQuiz.NumberTriple triple = default(ThreeNumberQuiz.NumberTriple);
		do
		{
			// First is 1..10 and Second is the rest. Example: target 47 with First 6 gives 6 + 41.
			// Because equality is ordered, a repeat is caught only in this built order.
			triple.First = Core2.RandomUtil.GetRandom().Next(1, 11);
			triple.Second = target - triple.First;
		} while (this.recent.Contains(triple));

		// Recorded before the display order is chosen, so the history always keeps the one-digit
		// number in First.
		this.recent.Add(triple);

		// 足す順序をランダムに決める
		if (Core2.RandomUtil.NextBool())
		{
			returnValue.Content(this.FormatPair(triple.First, triple.Second));
		}
		else
		{
			returnValue.Content(this.FormatPair(triple.Second, triple.First));
		}

		return returnValue;
	}

	/// <summary>
	/// 2 桁の数どうしの和を問う問題を作問する
	/// </summary>
	private NumberWords.ActionContent CreateMediumTask()
	{
		NumberWords.ActionContent returnValue = new NumberWords.ActionContent();
		int index = this.selector.Pick();
		returnValue.Action(this.patterns[index]);
		int target = this.targets[index];
		ThreeNumberQuiz.NumberTriple triple = default(ThreeNumberQuiz.NumberTriple);
		// Loops until a two-digit First leaves a remainder above 10 and the pair is not recent.
		// Draws that fail the size test never reach the history check.
		while (true)
		{
			// 2 桁の数を生成する
			triple.First = (int)Core2.RandomUtil.RandomNumberOfLength(2);

			// 残りの数も 2 桁以上になる場合だけ採用する
			if (triple.First < target - 10)
			{
				triple.Second = target - triple.First;

				if (!this.recent.Contains(triple))
				{
					break;
				}
			}
		}

		this.recent.Add(triple);

		// 足す順序をランダムに決める
		if (Core2.RandomUtil.NextBool())
		{
			returnValue.Content(this.FormatPair(triple.First, triple.Second));
		}
		else
		{
			returnValue.Content(this.FormatPair(triple.Second, triple.First));
		}

		return returnValue;
	}

	/// <summary>
	/// 3 つの数の和を問う問題を作問する
	/// </summary>
	private NumberWords.ActionContent CreateHardTask()
	{
		NumberWords.ActionContent returnValue = new NumberWords.ActionContent();

		int index = this.selector.Pick();
		returnValue.Action(this.patterns[index]);

		int target = this.targets[index];

		// 和の十の位の数
		int tens = target / 10;

		ThreeNumberQuiz.NumberTriple triple = default(ThreeNumberQuiz.NumberTriple);
		int[] numbers;
		do
		{
			// 1 つ目と 2 つ目の数の和はちょうど何十になる
			int partialSum = Core2.RandomUtil.GetRandom().Next(2, tens) * 10;
			do
			{
				// First is 10..partialSum−1 and never a multiple of ten. Second therefore also
				// ends in a nonzero digit, and their ones digits add to 10. Example: target 57
				// gives tens 5 and partialSum 20, 30 or 40. With 30 and First 14, the triple is
				// 14, 16, 27.
				triple.First = Core2.RandomUtil.GetRandom().Next(10, partialSum);
			} while (triple.First % 10 == 0);
			triple.Second = partialSum - triple.First;
			// Third is target − partialSum. Since partialSum is at most (tens − 1) × 10, Third is
			// at least 10 whenever tens is 3 or more.
			triple.Third = target - (triple.First + triple.Second);
		} while (this.recent.Contains(triple));
		this.recent.Add(triple);

		// 数の並びを混ぜる
		numbers = new int[] { triple.First, triple.Second, triple.Third };
		// Shuffled after recording, so the shown order varies while the history keeps the built
		// order.
		Core2.RandomUtil.Shuffle<int>(numbers);
		returnValue.Content(this.FormatTriple(numbers[0], numbers[1], numbers[2]));
		return returnValue;
	}

	/// <summary>
	/// 作問処理を実行する
	/// </summary>
	public override void Start()
	{
		this.SetValue(this.level.GetLevel());
	}

	/// <summary>
	/// 難易度クラスの識別子を指定して作問処理を実行する
	/// </summary>
	/// <param name="p">難易度クラスの識別子</param>
	public void SetValue(int p)
	{
		// 0 selects easy and 1 selects medium. Any other value, including one outside 0..2, falls
		// through to hard.
		if (p == 0)
		{
			this.SetModel(this.CreateEasyTask());
			return;
		}

		if (p == 1)
		{
			this.SetModel(this.CreateMediumTask());
			return;
		}

		this.SetModel(this.CreateHardTask());
	}

	/// <summary>
	/// 解答の結果を記録して次の難易度を決める
	/// </summary>
	/// <param name="p">解答が正解だった場合は <see langword="true" /></param>
	/// <param name="q">2 人目の解答が正解だった場合は <see langword="true" /></param>
	public override void RecordAnswers(bool p, bool q)
	{
		// 解答回数に 1 を加算する
		int count = this.Attempts();
		((NumberWords.Stopwatch<NumberWords.ActionContent>)this).SetAttempts(count + 1);

		// 解答が正解だった場合
		if (p)
		{
			// If both answers are right, only the first is counted, because this branch returns
			// early.
			this.level.RecordWin();

			// 正答回数に 1 を加算する
			count = ((Game.TimedActivity<NumberWords.ActionContent>)this).PrimaryCount();
			((Game.TimedActivity<NumberWords.ActionContent>)this).SetPrimaryCount(count + 1);
			return;
		}

		// 2 人目の解答が正解だった場合
		if (q)
		{
			this.level.RecordWin();

			// 2 人目の正答回数に 1 を加算する
			count = base.SecondaryCount();
			this.SetSecondaryCount(count + 1);
			return;
		}

		// A loss is recorded only when neither answer is right.
		this.level.RecordLoss();
	}

	/// <summary>
	/// 指定した 2 つの数の和を問う文字列を作成する
	/// </summary>
	/// <param name="p">1 つ目の数</param>
	/// <param name="q">2 つ目の数</param>
	[Core2.MethodMarker]
	protected virtual string FormatPair(int p, int q)
	{
		return string.Format(App.Strings.StringTable.TwoNumberFormat(), p, q);
	}

	/// <summary>
	/// 指定した 3 つの数の和を問う文字列を作成する
	/// </summary>
	/// <param name="p1">1 つ目の数</param>
	/// <param name="p2">2 つ目の数</param>
	/// <param name="p3">3 つ目の数</param>
	[Core2.MethodMarker]
	protected virtual string FormatTriple(int p1, int p2, int p3)
	{
		return string.Format(App.Strings.StringTable.ThreeNumberFormat(), p1, p2, p3);
	}

	/// <summary>
	/// 問題の式の数を保持する
	/// </summary>
	private struct NumberTriple
	{
		public int First;

		public int Second;

		public int Third;

		/// <summary>
		/// 現在のインスタンスが、指定したオブジェクトと等しいかどうかを判断する
		/// </summary>
		/// <param name="p">現在のインスタンスと比較する object</param>
		public override bool Equals(object p)
		{
			if (!(p is ThreeNumberQuiz.NumberTriple))
			{
				return false;
			}

			ThreeNumberQuiz.NumberTriple other = (ThreeNumberQuiz.NumberTriple)p;
			// Equality is ordered, unlike FactorPair: 6 + 41 and 41 + 6 are different triples.
			return this.First == other.First && this.Second == other.Second && this.Third == other.Third;
		}

		/// <summary>
		/// 現在のインスタンスのハッシュ コードを返す
		/// </summary>
		/// <returns>このインスタンスのハッシュ コード</returns>
		public override int GetHashCode()
		{
			// Equal triples get equal hashes, which hash-based lookups depend on.
			return ((31 * 17 + this.First) * 17 + this.Second) * 17 + this.Third;
		}
	}
}
