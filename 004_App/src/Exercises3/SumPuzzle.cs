using System.Collections.Generic;

namespace Exercises3;

/// <summary>
/// 2 つの足し算の和の大小を比べる問題
/// </summary>
internal class SumPuzzle : Core2.ChoiceGroup
{
	/// <summary>
	/// 和を作る式の生成手続き
	/// </summary>
	private System.Func<int, int, SumPuzzle.UnorderedPair>[] generators;

	/// <summary>
	/// 問題の表示に使う姿勢
	/// </summary>
	private Core2.ShuffledCycle<Core2.Pose> poses;

	/// <summary>
	/// 表示の遅延を選ぶ
	/// </summary>
	private Core2.WeightedSelector delaySelector;

	/// <summary>
	/// 正解とする選択肢を選ぶ
	/// </summary>
	private Core2.WeightedSelector choiceSelector;

	/// <summary>
	/// 使う生成手続きを選ぶ
	/// </summary>
	private Core2.WeightedSelector generatorSelector;

	/// <summary>
	/// 生成手続きの選択と同数の予備の選択
	/// </summary>
	private Core2.WeightedSelector spareSelector;

	/// <summary>
	/// 「大きい」を表す選択肢の識別子
	/// </summary>
	private int greaterIndex;

	/// <summary>
	/// 「小さい」を表す選択肢の識別子
	/// </summary>
	private int lessIndex;

	/// <summary>
	/// 「等しい」を表す選択肢の識別子
	/// </summary>
	private int equalIndex;

	/// <summary>
	/// 提供する難易度を特定する識別子を管理する
	/// </summary>
	private Core2.AdaptiveLevel level;

	/// <summary>
	/// 最初の出題かどうか
	/// </summary>
	private bool isFirstRound;

	/// <summary>
	/// 提供した式を記録する
	/// </summary>
	private List<SumPuzzle.UnorderedPair> recent;

	/// <summary>
	/// <see cref="SumPuzzle"/> クラスのインスタンスを初期化する
	/// </summary>
	public SumPuzzle()
	{
		// This is indexed by the clamped level (0..2) in Model(int). It needs exactly three
		// entries.
		this.groupValues = new float[] { 4f, 4f, 3f };
		// This is one scale per level and is applied after the group value. It also needs three
		// entries.
		this.tweenScales = new float[] { 10f, 7f, 6f };

		((NumberWords.Stopwatch<NumberWords.TweenSettings>)this).SetTargetCount(10);

		// 提供する難易度を特定する識別子を管理するクラスを初期化する
		this.level = new Core2.AdaptiveLevel(2, 1);

		base.SetMaximum(4f);
		base.AssignValue(3);
		this.isFirstRound = true;

		// 選択肢の識別子を決める
		this.greaterIndex = 0;
		this.lessIndex = 1;
		this.equalIndex = 2;
		// Each choice carries the index constant that CreateContent compares against the picked
		// answer.
		base.Choices().Add(new Core2.Choice(App.Strings.StringTable.GreaterLabel(), this.greaterIndex));
		base.Choices().Add(new Core2.Choice(App.Strings.StringTable.LessLabel(), this.lessIndex));
		base.Choices().Add(new Core2.Choice(App.Strings.StringTable.EqualLabel(), this.equalIndex));

		// This is a cycle over a single default Pose.
		this.poses = new Core2.ShuffledCycle<Core2.Pose>(new Core2.Pose[1]);
		this.delaySelector = new Core2.WeightedSelector(3);
		// The picked number is used as the correct choice index, so the selector's size must equal
		// the number of choices.
		this.choiceSelector = new Core2.WeightedSelector(base.Choices().Count);
		this.recent = new List<SumPuzzle.UnorderedPair>(10);

		// Listing a generator twice gives it two indices in the selector, so it appears more often
		// if the selector spreads picks evenly. The order must match the selector size below.
		this.generators = new System.Func<int, int, SumPuzzle.UnorderedPair>[]
		{
			this.CreateTwoDigitPair,
			this.CreateSingleDigitPair,
			this.CreateSingleDigitPair,
			this.CreateTensPair,
			this.CreateTensPair
		};

		this.generatorSelector = new Core2.WeightedSelector(this.generators.Length);
		// This is picked in step with generatorSelector in CreateContent, so both advance
		// together.
		this.spareSelector = new Core2.WeightedSelector(this.generators.Length);
	}

	/// <summary>
	/// 難易度ごとの選択肢グループの設定値
	/// </summary>
	private float[] groupValues;

	/// <summary>
	/// 難易度ごとの表示の倍率
	/// </summary>
	private float[] tweenScales;

	/// <summary>
	/// 作問処理を実行する
	/// </summary>
	public override void Start()
	{
		this.Model(this.level.GetLevel());
	}

	/// <summary>
	/// 難易度クラスの識別子を指定して作問処理を実行する
	/// </summary>
	/// <param name="p">難易度クラスの識別子</param>
	public void Model(int p)
	{
		// This clamps to 0..2 so the array lookups below stay in range.
		p = System.Math.Max(0, System.Math.Min(2, p));
		this.SetModel(this.CreateContent());
		base.SetMaximum(this.groupValues[p]);
		((NumberWords.Stopwatch<NumberWords.TweenSettings>)this).Model().Scale(this.tweenScales[p]);

		// 最初の出題だけ倍率を変える
		if (this.isFirstRound)
		{
			// The flag is cleared before the override, so the 0.5 scale replaces the level scale
			// only for the very first question.
			this.isFirstRound = false;
			((NumberWords.Stopwatch<NumberWords.TweenSettings>)this).Model().Scale(0.5f);
		}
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
			// 正答回数に 1 を加算する
			count = ((Game.CountedActivity<NumberWords.TweenSettings>)this).Progress();
			((Game.CountedActivity<NumberWords.TweenSettings>)this).SetProgress(count + 1);

			this.level.RecordWin();
			return;
		}

		this.level.RecordLoss();
	}

	/// <summary>
	/// 提供した式を記録する
	/// </summary>
	/// <param name="p">式</param>
	private void Remember(SumPuzzle.UnorderedPair p)
	{
		// The list's capacity of 10 is the history length. The oldest entry is dropped first.
		if (this.recent.Count == this.recent.Capacity)
		{
			this.recent.RemoveAt(0);
		}

		this.recent.Add(p);
	}

	/// <summary>
	/// 問題の内容を作問する
	/// </summary>
	private NumberWords.TweenSettings CreateContent()
	{
		NumberWords.TweenSettings returnValue = new NumberWords.TweenSettings();

		// 表示の設定と正解の選択肢を決める
		returnValue.Ease(this.poses.Next());
		returnValue.Delay(this.delaySelector.Pick());
		returnValue.Duration(this.choiceSelector.Pick());

		// 使う生成手続きを選ぶ
		int generatorIndex = this.generatorSelector.Pick();
		// The result is discarded. The call only keeps this selector advancing alongside
		// generatorSelector.
		this.spareSelector.Pick();

		// 基準の和を決める
		int total = Core2.RandomUtil.GetRandom().Next(30, 91);

		// 正解の選択肢に合うように 2 つの式を作る
		SumPuzzle.UnorderedPair first;
		SumPuzzle.UnorderedPair second;
		// For "greater", the first expression uses the base total and the second uses a smaller
		// one, so the first is larger. "Less" reverses the two. "Equal" uses the total for both.
		if (returnValue.Duration() == this.greaterIndex)
		{
			first = this.generators[generatorIndex].Invoke(this.equalIndex, total);
			second = this.generators[generatorIndex].Invoke(this.lessIndex, total);
		}
		else if (returnValue.Duration() == this.lessIndex)
		{
			first = this.generators[generatorIndex].Invoke(this.lessIndex, total);
			second = this.generators[generatorIndex].Invoke(this.equalIndex, total);
		}
		else
		{
			first = this.generators[generatorIndex].Invoke(this.equalIndex, total);
			// Both calls share the same total, but the recent check makes the second expression
			// differ from the first whenever another expression is available.
			second = this.generators[generatorIndex].Invoke(this.equalIndex, total);
		}
		returnValue.Content(this.FormatPuzzle(first.First, first.Second, second.First, second.Second));
		return returnValue;
	}

	/// <summary>
	/// 選択肢の種類に応じて式の和を決める
	/// </summary>
	/// <param name="p">選択肢の識別子</param>
	/// <param name="q">基準の和</param>
	private int PickTotal(int p, int q)
	{
		// 基準より小さい和
		if (p == this.lessIndex)
		{
			// This is 20..q − 1, always below the base total, because q is at least 30.
			return Core2.RandomUtil.GetRandom().Next(20, q);
		}

		// 基準以上の和
		if (p == this.greaterIndex)
		{
			// Next excludes its upper bound, so this is q..100.
			return Core2.RandomUtil.GetRandom().Next(q, 100 + 1);
		}

		// 基準と等しい和
		return q;
	}

	/// <summary>
	/// 1 桁の数と残りの数の式を作る
	/// </summary>
	/// <param name="p">選択肢の識別子</param>
	/// <param name="q">基準の和</param>
	private SumPuzzle.UnorderedPair CreateSingleDigitPair(int p, int q)
	{
		int total = this.PickTotal(p, q);

		SumPuzzle.UnorderedPair returnValue;
		do
		{
			// The first number is 1..9, and the second is the remainder of the chosen total.
			returnValue.First = Core2.RandomUtil.GetRandom().Next(1, 10);
			returnValue.Second = total - returnValue.First;
		} while (this.recent.Contains(returnValue));

		// This is recorded before the possible swap. Equality ignores order, so the swap does not
		// matter.
		this.Remember(returnValue);

		// 足す順序をランダムに決める
		if (Core2.RandomUtil.NextBool())
		{
			Core2.RandomUtil.Swap<int>(ref returnValue.First, ref returnValue.Second);
		}

		return returnValue;
	}

	/// <summary>
	/// 繰り上がりのない 2 桁の数どうしの式を作る
	/// </summary>
	/// <param name="p">選択肢の識別子</param>
	/// <param name="q">基準の和</param>
	private SumPuzzle.UnorderedPair CreateTwoDigitPair(int p, int q)
	{
		int total = this.PickTotal(p, q);

		bool hasFresh = this.HasFreshPair(total, 1, total - 1);

		SumPuzzle.UnorderedPair returnValue;
		do
		{
			// The first number is 10..total − 1. Draws that HasCarry reports, or that are recent
			// while a fresh pair remains, are drawn again.
			returnValue.First = Core2.RandomUtil.GetRandom().Next(10, total);
			returnValue.Second = total - returnValue.First;
		} while ((hasFresh && this.recent.Contains(returnValue)) || Core2.RandomUtil.HasCarry(returnValue.First, returnValue.Second));

		this.Remember(returnValue);

		// 足す順序をランダムに決める
		if (Core2.RandomUtil.NextBool())
		{
			Core2.RandomUtil.Swap<int>(ref returnValue.First, ref returnValue.Second);
		}

		return returnValue;
	}

	/// <summary>
	/// 記録にない繰り上がりのない組が残っているか調べる。最初の数は 10 から last まで step ずつ
	/// </summary>
	private bool HasFreshPair(int total, int step, int last)
	{
		for (int first = 10; first <= last; first += step)
		{
			SumPuzzle.UnorderedPair candidate;
			candidate.First = first;
			candidate.Second = total - first;
			if (!this.recent.Contains(candidate) && !Core2.RandomUtil.HasCarry(candidate.First, candidate.Second))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 何十と残りの数の繰り上がりのない式を作る
	/// </summary>
	/// <param name="p">選択肢の識別子</param>
	/// <param name="q">基準の和</param>
	private SumPuzzle.UnorderedPair CreateTensPair(int p, int q)
	{
		int total = this.PickTotal(p, q);

		// 和の十の位の数
		int tens = total / 10;

		bool hasFresh = this.HasFreshPair(total, 10, tens * 10);

		SumPuzzle.UnorderedPair returnValue;
		do
		{
			// The first number is a multiple of 10 up to tens × 10. For total 47 it is 10..40,
			// giving 37..7 as the second number.
			returnValue.First = Core2.RandomUtil.GetRandom().Next(1, tens + 1) * 10;
			returnValue.Second = total - returnValue.First;
		} while ((hasFresh && this.recent.Contains(returnValue)) || Core2.RandomUtil.HasCarry(returnValue.First, returnValue.Second));

		this.Remember(returnValue);

		// 足す順序をランダムに決める
		if (Core2.RandomUtil.NextBool())
		{
			Core2.RandomUtil.Swap<int>(ref returnValue.First, ref returnValue.Second);
		}

		return returnValue;
	}

	/// <summary>
	/// 2 つの式を上下に並べ、その間に比べる記号の空欄を置いた文字列を作成する
	/// </summary>
	/// <param name="p1">1 つ目の式の左の数</param>
	/// <param name="p2">1 つ目の式の右の数</param>
	/// <param name="p3">2 つ目の式の左の数</param>
	/// <param name="p4">2 つ目の式の右の数</param>
	[Core2.MethodMarker]
	protected string FormatPuzzle(int p1, int p2, int p3, int p4)
	{
		string firstSum = string.Concat(p1, '+', p2);
		string secondSum = string.Concat(p3, '+', p4);

		// 空欄を式の中央に寄せる
		int padding = (int)System.Math.Ceiling(System.Math.Max(firstSum.Length, secondSum.Length) / 2.0) + 1;
		string middle = string.Concat(new string(' ', padding), '▢');

		return string.Concat(firstSum, '\n', middle, '\n', secondSum);
	}

	/// <summary>
	/// 順序を区別しない 2 つの数の組
	/// </summary>
	private struct UnorderedPair
	{
		public int First;

		public int Second;

		/// <summary>
		/// 現在のインスタンスが、指定したオブジェクトと等しいかどうかを判断します
		/// </summary>
		/// <param name="p">現在のインスタンスと比較する object</param>
		public override bool Equals(object p)
		{
			if (!(p is SumPuzzle.UnorderedPair))
			{
				return false;
			}

			SumPuzzle.UnorderedPair other = (SumPuzzle.UnorderedPair)p;
			// The numbers are compared in either order, so 3+40 blocks 40+3 in the recent list.
			return this.First == other.First && this.Second == other.Second
				   || this.First == other.Second && this.Second == other.First;
		}

		/// <summary>
		/// 現在のインスタンスのハッシュ コードを返す
		/// </summary>
		/// <returns>このインスタンスのハッシュ コード</returns>
		public override int GetHashCode()
		{
			// The hash depends on field order, while Equals does not.
			return (31 * 17 + this.First) * 17 + this.Second;
		}

		/// <summary>
		/// このインスタンスの値を <see cref="string" /> に変換する
		/// </summary>
		/// <returns>このインスタンスの値を表す文字列</returns>
		public override string ToString()
		{
			return string.Format(App.Strings.StringTable.TwoNumberFormat(), this.First, this.Second);
		}
	}
}
