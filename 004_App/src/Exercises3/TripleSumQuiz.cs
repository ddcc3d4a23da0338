/*
 * Offers five sum choices, drawn once in the constructor, and builds questions whose answer is one
 * of them. Each builder picks the correct index through sumSelector, stores it on the
 * ChoiceAnswer, and then builds an addition expression totalling sums at that index. Start passes
 * the level from AdaptiveLevel to SetValue, which clamps it and picks the easy, medium or hard
 * builder. SetRotation updates the counts and moves the level. Remember keeps only the ten most
 * recent triples, which the builders check to avoid repeats.
 */
using System.Collections.Generic;

namespace Exercises3;

/// <summary>
/// 足し算の式の和を選択肢から選ぶ問題
/// </summary>
internal class TripleSumQuiz : Core.ChoiceQuizBase, Core2.ICounter
{
	/// <summary>
	/// 選択肢として示す和
	/// </summary>
	private int[] sums;

	/// <summary>
	/// 次に正解とする選択肢を選ぶ
	/// </summary>
	private Core2.WeightedSelector sumSelector;

	/// <summary>
	/// 提供する難易度を特定する識別子を管理する
	/// </summary>
	private Core2.AdaptiveLevel level;

	/// <summary>
	/// 提供した問題の内容を記録する
	/// </summary>
	private List<TripleSumQuiz.SumTriple> recent;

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
		return 1;
	}

	/// <summary>
	/// <see cref="TripleSumQuiz"/> クラスのインスタンスを初期化する
	/// </summary>
	public TripleSumQuiz()
	{
		// Five slots. FillSums fills them before the selector and the choice list are sized from
		// the array length.
		this.sums = new int[5];

		// 選択肢として示す和を決める
		this.FillSums();

		this.sumSelector = new Core2.WeightedSelector(this.sums.Length);
		this.level = new Core2.AdaptiveLevel(this.HighestLevel(), this.InitialLevel());

		((NumberWords.Stopwatch<NumberWords.ChoiceAnswer>)this).SetTargetCount(20);
		this.SetChoices(new List<Core.Choice>(this.sums.Length));

		for (int index = 0; index < this.sums.Length; index++)
		{
			// The choice order matches sums, so index i in a ChoiceAnswer names sums[i].
			this.Choices().Add(new Core.Choice(this.sums[index].ToString()));
		}

		// The initial capacity of 10 is the bound Remember enforces.
		this.recent = new List<TripleSumQuiz.SumTriple>(10);
		base.SetCorrectIndex(7);
	}

	/// <summary>
	/// 互いに異なる 20 以上 100 以下の和を選択肢の数だけ決める
	/// </summary>
	private void FillSums()
	{
		// center is 30..79 and offsets are −20..19. Raw candidates therefore span 10..98, and the
		// range check below trims them to 20..98.
		int center = Core2.RandomUtil.GetRandom().Next(30, 80);
		int index = 0;
		while (index < this.sums.Length)
		{
			int candidate = center + Core2.RandomUtil.GetRandom().Next(-20, 20);
			// The array starts as zeros. Accepted values are at least 20, so unfilled zero slots
			// never cause a false duplicate.
			if (System.Array.IndexOf<int>(this.sums, candidate) != -1 || candidate < 20 || candidate > 100)
			{
				continue;
			}

			this.sums[index] = candidate;
			index++;
		}
	}

	/// <summary>
	/// 難易度クラスの識別子を指定して作問処理を実行する
	/// </summary>
	/// <param name="p">難易度クラスの識別子</param>
	public void SetValue(int p)
	{
		// Clamped to 0..2, so a level of −1 builds an easy task and 5 builds a hard one.
		int clamped = System.Math.Max(0, System.Math.Min(this.HighestLevel(), p));
		if (clamped == 0)
		{
			this.SetModel(this.CreateEasyTask());
			return;
		}

		if (clamped == 1)
		{
			this.SetModel(this.CreateMediumTask());
			return;
		}

		this.SetModel(this.CreateHardTask());
	}

	/// <summary>
	/// 作問処理を実行する
	/// </summary>
	public override void Start()
	{
		this.SetValue(this.level.GetLevel());
	}

	/// <summary>
	/// 提供した問題の内容を記録する
	/// </summary>
	/// <param name="p">問題の内容</param>
	private void Remember(TripleSumQuiz.SumTriple p)
	{
		// Count never exceeds 10, because the oldest entry at index 0 is dropped before adding at
		// the limit. The list is never overfilled, so its capacity stays 10.
		if (this.recent.Count == this.recent.Capacity)
		{
			this.recent.RemoveAt(0);
		}

		this.recent.Add(p);
	}

	/// <summary>
	/// 1 桁の数と残りの数の和を問う問題を作問する
	/// </summary>
	private NumberWords.ChoiceAnswer CreateEasyTask()
	{
		NumberWords.ChoiceAnswer returnValue = new NumberWords.ChoiceAnswer();

		// 正解とする選択肢を選ぶ
		returnValue.Index(this.sumSelector.Pick());
		// Index() returns the index set just above, which selects the correct sum.
		int sum = this.sums[returnValue.Index()];

		TripleSumQuiz.SumTriple triple = default(TripleSumQuiz.SumTriple);
		do
		{
			// First is 1..10 and Second is sum − First, which is at least 10 because sums are at
			// least 20.
			triple.First = Core2.RandomUtil.GetRandom().Next(1, 11);
			triple.Second = sum - triple.First;
		} while (this.recent.Contains(triple));
		// Recorded before the order is chosen, so the history keeps the built order that the
		// ordered equality compares.
		this.Remember(triple);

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
	private NumberWords.ChoiceAnswer CreateMediumTask()
	{
		NumberWords.ChoiceAnswer returnValue = new NumberWords.ChoiceAnswer();

		// 正解とする選択肢を選ぶ
		returnValue.Index(this.sumSelector.Pick());
		int sum = this.sums[returnValue.Index()];

		TripleSumQuiz.SumTriple triple = default(TripleSumQuiz.SumTriple);
		// A repeat is redrawn only while the history holds fewer two-number triples for this sum
		// than the sum − 20 possible First values. Once every value is recent, the repeat is
		// accepted. Example: sum 24 allows First 10..13, four values.
		do
		{
			// First is 10..sum−11, or exactly 10 when sum is 20. Second is therefore at least 10.
			triple.First = Core2.RandomUtil.GetRandom().Next(10, sum - 10);
			triple.Second = sum - triple.First;
		} while (this.recent.Contains(triple) && this.recent.FindAll(t => t.Third == 0 && t.First >= 10 && t.First < System.Math.Max(11, sum - 10) && t.First + t.Second == sum).Count < System.Math.Max(1, sum - 20));
		this.Remember(triple);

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
	private NumberWords.ChoiceAnswer CreateHardTask()
	{
		NumberWords.ChoiceAnswer returnValue = new NumberWords.ChoiceAnswer();

		// 正解とする選択肢を選ぶ
		returnValue.Index(this.sumSelector.Pick());
		int sum = this.sums[returnValue.Index()];

		// 和の十の位の数
		int tens = sum / 10;

		TripleSumQuiz.SumTriple triple = default(TripleSumQuiz.SumTriple);
		int[] numbers;
		do
		{
			// 1 つ目と 2 つ目の数の和はちょうど何十になる
			int partialSum = Core2.RandomUtil.GetRandom().Next(2, tens) * 10;
			do
			{
				// Excluding multiples of ten makes the ones digits of First and Second add to 10.
				triple.First = Core2.RandomUtil.GetRandom().Next(10, partialSum);
			} while (triple.First % 10 == 0);
			triple.Second = partialSum - triple.First;
			// Example: sum 83 gives tens 8. With partialSum 50 and First 23, the triple is 23, 27,
			// 33.
			triple.Third = sum - (triple.First + triple.Second);
		} while (this.recent.Contains(triple));
		this.Remember(triple);

		// 数の並びを混ぜる
		numbers = new int[] { triple.First, triple.Second, triple.Third };
		// Shuffled after Remember, so only the displayed order changes.
		Core2.RandomUtil.Shuffle<int>(numbers);

		returnValue.Content(this.FormatTriple(numbers[0], numbers[1], numbers[2]));
		return returnValue;
	}

	/// <summary>
	/// 解答の結果を記録して次の難易度を決める
	/// </summary>
	/// <param name="p">解答が正解だった場合は <see langword="true" /></param>
	public override void SetRotation(bool p)
	{
		// 解答回数に 1 を加算する
		int count = this.Attempts();
		this.SetAttempts(count + 1);

		if (p)
		{
			// A correct answer raises both the level record and the progress count. A wrong one
			// only records a loss.
			this.level.RecordWin();

			// 正答回数に 1 を加算する
			count = base.Progress();
			((Game.CountedActivity<NumberWords.ChoiceAnswer>)this).SetProgress(count + 1);
			return;
		}

		this.level.RecordLoss();
	}

	/// <summary>
	/// 指定した 2 つの数の和を問う文字列を作成する
	/// </summary>
	/// <param name="p1">1 つ目の数</param>
	/// <param name="p2">2 つ目の数</param>
	[Core2.MethodMarker]
	protected virtual string FormatPair(int p1, int p2)
	{
		return string.Format(App.Strings.StringTable.PairSumFormat(), p1, p2);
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
		return string.Format(App.Strings.StringTable.TripleSumFormat(), p1, p2, p3);
	}

	/// <summary>
	/// 問題の式の数を保持する
	/// </summary>
	private struct SumTriple
	{
		public int First;

		public int Second;

		public int Third;

		/// <summary>
		/// 現在のインスタンスが、指定したオブジェクトと等しいかどうかを判断します
		/// </summary>
		/// <param name="p">現在のインスタンスと比較する object</param>
		public override bool Equals(object p)
		{
			if (!(p is TripleSumQuiz.SumTriple))
			{
				return false;
			}

			TripleSumQuiz.SumTriple other = (TripleSumQuiz.SumTriple)p;
			// Ordered comparison: 14, 16, 27 and 16, 14, 27 are distinct entries in the history.
			return this.First == other.First && this.Second == other.Second && this.Third == other.Third;
		}

		/// <summary>
		/// 現在のインスタンスのハッシュ コードを返す
		/// </summary>
		/// <returns>このインスタンスのハッシュ コード</returns>
		public override int GetHashCode()
		{
			return ((31 * 17 + this.First) * 17 + this.Second) * 17 + this.Third;
		}
	}
}
