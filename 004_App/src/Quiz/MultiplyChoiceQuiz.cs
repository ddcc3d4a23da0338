namespace Quiz;

/// <summary>
/// かけ算の積と数の大小を比べる問題の出力内容および解答の入力方式を定義する
/// </summary>
internal class MultiplyChoiceQuiz : Core2.ActionPicker, Core2.ICounter
{
	/// <summary>
	/// 積が数より小さい問題を表す識別子
	/// </summary>
	private readonly int lessIndex;

	/// <summary>
	/// 提供する難易度を特定する識別子を管理する
	/// </summary>
	private Core2.AdaptiveLevel level;

	/// <summary>
	/// 「小さい」を表す解答の動作
	/// </summary>
	private Core2.Pattern lessAction;

	/// <summary>
	/// 「大きい」を表す解答の動作
	/// </summary>
	private Core2.Pattern greaterAction;

	/// <summary>
	/// 「等しい」を表す解答の動作
	/// </summary>
	private Core2.Pattern equalAction;

	/// <summary>
	/// 次に正解とする動作を選ぶ
	/// </summary>
	private Core2.WeightedSelector actionSelector;

	/// <summary>
	/// 提供した問題の内容を記録する
	/// </summary>
	private Core2.BoundedList<Core2.FactorPair> recent;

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
	/// <see cref="MultiplyChoiceQuiz"/> クラスのインスタンスを初期化する
	/// </summary>
	public MultiplyChoiceQuiz()
	{
		// This must stay the index of greaterAction in the patterns array (patterns[1]). lessIndex
		// is never assigned, so it keeps the default 0, which matches patterns[0].
		this.greaterIndex = 1;
		// Each level draws the first factor from its own set: level 0 uses 1, 2 and 10, level 1
		// uses 3 to 5, and level 2 uses 6 to 9.
		this.easyFactors = new int[] { 1, 2, 10 };
		this.mediumFactors = new int[] { 3, 4, 5 };
		this.hardFactors = new int[] { 6, 7, 8, 9 };

		((NumberWords.Stopwatch<NumberWords.ActionContent>)this).SetTargetCount(10);

		// The arguments are HighestLevel() = 2 and InitialLevel() = 1 as this class defines them, whatever
		// their names say.
		this.level = new Core2.AdaptiveLevel(this.HighestLevel(), this.InitialLevel());

		// The three patterns are split by position. CreateContent depends on this order through
		// lessIndex (0) and greaterIndex (1); anything else counts as equal.
		Core2.Pattern[] patterns = Core2.ActionPicker.PickPatterns(3);
		this.lessAction = patterns[0];
		this.greaterAction = patterns[1];
		this.equalAction = patterns[2];
		// There is one weight per answer action, and the picked index is compared with
		// greaterIndex and lessIndex.
		this.actionSelector = new Core2.WeightedSelector(3);
		// Only the last 10 pairs block a repeat. Each level has at least 27 unordered pairs, so
		// the retry loop can always finish.
		this.recent = new Core2.BoundedList<Core2.FactorPair>(10);

		this.Items().Add(new Core2.ActionItem(App.Strings.StringTable.GreaterLabel(), this.greaterAction));
		this.Items().Add(new Core2.ActionItem(App.Strings.StringTable.LessLabel(), this.lessAction));
		this.Items().Add(new Core2.ActionItem(App.Strings.StringTable.EqualLabel(), this.equalAction));
		// Only the button order is shuffled. The correct answer is tied to the pattern, not to the
		// position, so the shuffle does not change which answer is right.
		Core2.RandomUtil.Shuffle<Core2.ActionItem>(this.Items());
	}

	/// <summary>
	/// 積が数より大きい問題を表す識別子
	/// </summary>
	private readonly int greaterIndex;

	/// <summary>
	/// 易しい難易度で使う因数の候補
	/// </summary>
	private readonly int[] easyFactors;

	/// <summary>
	/// 普通の難易度で使う因数の候補
	/// </summary>
	private readonly int[] mediumFactors;

	/// <summary>
	/// 難しい難易度で使う因数の候補
	/// </summary>
	private readonly int[] hardFactors;

	/// <summary>
	/// 作問処理を実行する
	/// </summary>
	public override void Start()
	{
		// 現在の難易度クラスの識別子を取得する
		this.SetValue(this.level.GetLevel());
	}

	/// <summary>
	/// 難易度クラスの識別子を指定して作問処理を実行する
	/// </summary>
	/// <param name="p">難易度クラスの識別子</param>
	public void SetValue(int p)
	{
		// 難易度クラスの境界値を調整する
		int clamped = System.Math.Max(0, System.Math.Min(this.HighestLevel(), p));

		// 難易度クラスの識別子に応じて因数の候補を切り替える
		if (clamped == 0)
		{
			// The clamp above means any level outside 0..2 falls back to the nearest end.
			this.SetModel(this.CreateContent(this.easyFactors));
		}
		else if (clamped == 1)
		{
			this.SetModel(this.CreateContent(this.mediumFactors));
		}
		else
		{
			this.SetModel(this.CreateContent(this.hardFactors));
		}
	}

	/// <summary>
	/// 指定した因数の候補に基づいて作問する
	/// </summary>
	/// <param name="p">因数の候補</param>
	private NumberWords.ActionContent CreateContent(int[] p)
	{
		Core2.FactorPair pair;
		pair = default(Core2.FactorPair);

		// 問題の内容を作問する
		NumberWords.ActionContent returnValue = new NumberWords.ActionContent();

		// 正解とする動作を選ぶ
		int actionIndex = this.actionSelector.Pick();
		// This retries until the pair is not among the recent ones. Equality ignores factor order,
		// so 3×4 blocks 4×3 as well.
		do
		{
			// Generate the first number.
			pair.FirstFactor = Core2.RandomUtil.RandomItem<int>(p);
			// Random.Next excludes its upper bound, so the second factor is 2..10 and the product
			// is always at least 2.
			pair.SecondFactor = Core2.RandomUtil.GetRandom().Next(2, 11);
			pair.Product = pair.FirstFactor * pair.SecondFactor;
		} while (recent.Contains(pair));

		// The pair is recorded before the swap. Equality is order-free, so the stored order does
		// not matter.
		this.recent.Add(pair);

		// 左辺と右辺をランダムに入れ替える
		if (Core2.RandomUtil.NextBool())
		{
			Core2.RandomUtil.Swap<int>(ref pair.FirstFactor, ref pair.SecondFactor);
		}

		// 積が比べる数より大きくなるようにする
		int compared;
		if (actionIndex == this.greaterIndex)
		{
			returnValue.Action(this.greaterAction);
			// This subtracts 1..4 from the product and floors the result at 1. Because the product
			// is at least 2, the compared number stays strictly below it. For example, 2×2=4 minus
			// 4 gives 0, which is raised to 1.
			compared = System.Math.Max(1, pair.Product - Core2.RandomUtil.GetRandom().Next(1, 5));
		}
		// 積が比べる数より小さくなるようにする
		else if (actionIndex == this.lessIndex)
		{
			returnValue.Action(this.lessAction);
			// This adds 1..4, so the compared number is always strictly greater than the product.
			compared = pair.Product + Core2.RandomUtil.GetRandom().Next(1, 5);
		}
		// 積と比べる数を等しくする
		else
		{
			returnValue.Action(this.equalAction);
			// Every index other than greaterIndex and lessIndex produces an equal question.
			compared = pair.Product;
		}

		// The factors go to the format in their possibly swapped order, and the compared number
		// goes last.
		returnValue.Content(this.FormatQuestion(pair.FirstFactor, pair.SecondFactor, compared));
		return returnValue;
	}

	/// <summary>
	/// 指定した式および比べる数を保持する文字列を作成する
	/// </summary>
	/// <param name="p">左辺</param>
	/// <param name="q">右辺</param>
	/// <param name="r">比べる数</param>
	[Core2.MethodMarker]
	protected virtual string FormatQuestion(int p, int q, int r)
	{
		return string.Format(App.Strings.StringTable.MultiplyComparisonFormat(), p, q, r);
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
			// 正答回数に 1 を加算する
			count = ((Game.TimedActivity<NumberWords.ActionContent>)this).PrimaryCount();
			((Game.TimedActivity<NumberWords.ActionContent>)this).SetPrimaryCount(count + 1);

			// 次の難易度を提供する
			this.level.RecordWin();
			// Each branch returns, so RecordLoss runs only when neither flag is set.
			return;
		}

		// 2 人目の解答が正解だった場合
		if (q)
		{
			// 2 人目の正答回数に 1 を加算する
			count = base.SecondaryCount();
			this.SetSecondaryCount(count + 1);

			// 次の難易度を提供する
			this.level.RecordWin();
			return;
		}

		// 難易度を下げる
		this.level.RecordLoss();
	}
}
