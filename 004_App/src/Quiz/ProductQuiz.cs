namespace Quiz;

/// <summary>
/// かけ算の式が正しいかを問う問題の出力内容および解答の入力方式を定義する
/// </summary>
internal class ProductQuiz : Core2.Question, Core2.ICounter
{
	/// <summary>
	/// 問題の内容の提示方式を表す定数
	/// </summary>
	private const Core2.Layout wideLayout = Core2.Layout.Wide;

	/// <summary>
	/// 問題の内容の提示方式を表す定数
	/// </summary>
	private const Core2.Layout stackedLayout = Core2.Layout.Stacked;

	/// <summary>
	/// 提供する難易度を特定する識別子を管理する
	/// </summary>
	private Core2.AdaptiveLevel level;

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
		return 0;
	}

	/// <summary>
	/// <see cref="ProductQuiz"/> クラスのインスタンスを初期化する
	/// </summary>
	public ProductQuiz()
	{
		// These are the same factor sets as the comparison quiz: 1, 2 and 10, then 3 to 5, then 6
		// to 9.
		this.easyFactors = new int[] { 1, 2, 10 };
		this.mediumFactors = new int[] { 3, 4, 5 };
		this.hardFactors = new int[] { 6, 7, 8, 9 };

		// 提供する難易度を特定する識別子を管理するクラスを初期化する
		this.level = new Core2.AdaptiveLevel(this.HighestLevel(), this.InitialLevel());

		((NumberWords.Stopwatch<NumberWords.Placement>)this).SetTargetCount(16);

		// The hint and explanation are set once here through virtual calls, so they do not change
		// between questions.
		this.Hint = this.GetIntro();
		this.Explanation = this.GetOutro();

		// 提供した問題の内容を記録する
		this.recent = new Core2.BoundedList<Core2.FactorPair>(5);
	}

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
		// 難易度クラスの識別子に応じて因数の候補と制限時間を切り替える
		if (p == 0)
		{
			base.SetModel(this.CreateContent(this.easyFactors));
			// Harder levels also get a shorter time limit. The content and the limit are set
			// together for each level.
			base.Model(Core2.Question.LongLimit);
		}
		else if (p == 1)
		{
			base.SetModel(this.CreateContent(this.mediumFactors));
			base.Model(Core2.Question.MediumLimit);
		}
		else
		{
			base.SetModel(this.CreateContent(this.hardFactors));
			base.Model(Core2.Question.ShortLimit);
		}
	}

	/// <summary>
	/// 解答の結果に応じて次の難易度を決める
	/// </summary>
	/// <param name="p">解答が正解だった場合は <see langword="true" /></param>
	public override void SetRotation(bool p)
	{
		// The base handling runs before the level is updated.
		base.SetRotation(p);

		// 正解だった場合
		if (p)
		{
			this.level.RecordWin();
			return;
		}

		// 不正解だった場合
		this.level.RecordLoss();
	}

	/// <summary>
	/// 指定した因数の候補に基づいて作問する
	/// </summary>
	/// <param name="p">因数の候補</param>
	private NumberWords.Placement CreateContent(int[] p)
	{
		// 問題の内容を作問する
		NumberWords.Placement returnValue = new NumberWords.Placement();

		// 問題の提示方式を指定する
		returnValue.Position = this.Parent();

		// 正しい式を提示する場合
		if (returnValue.Position == Core2.Layout.Wide)
		{
			// 最近出題したものを除いて作問する
			Core2.FactorPair pair;
			// This repeats until the pair is not among the last 5. The smallest level has 3 × 10 =
			// 30 pairs, so the loop finishes.
			do
			{
				// Generate the first number.
				pair.FirstFactor = Core2.RandomUtil.RandomItem<int>(p);
				// The second factor is 1..10 because Next excludes 11.
				pair.SecondFactor = Core2.RandomUtil.GetRandom().Next(1, 11);

				// 正しい積を保持する
				pair.Product = pair.FirstFactor * pair.SecondFactor;
			} while (this.recent.Contains(pair));
			this.recent.Add(pair);

			// 左辺と右辺をランダムに入れ替える
			if (Core2.RandomUtil.NextBool())
			{
				// The swap happens after recording, so the recent list holds the generated order.
				Core2.RandomUtil.Swap<int>(ref pair.FirstFactor, ref pair.SecondFactor);
			}

			// This is a correct equation, because the product matches both factors.
			returnValue.Content(this.FormatQuestion(pair.FirstFactor, pair.SecondFactor, pair.Product));
		}

		// 誤った式を提示する場合
		else
		{
			// 最近出題したものを除いて作問する
			Core2.FactorPair pair;
			// The product is computed from the unshifted second factor. The factor is then moved,
			// so the shown equation is false.
			do
			{
				// 1 つ目の因数を生成する
				pair.FirstFactor = Core2.RandomUtil.RandomItem<int>(p);

				// 2 つ目の因数を生成する
				pair.SecondFactor = Core2.RandomUtil.GetRandom().Next(1, 11);

				// 正しい積を保持する
				pair.Product = pair.FirstFactor * pair.SecondFactor;

				// 2 つ目の因数をずらして誤った式にする
				int original = pair.SecondFactor;
				do
				{
					// This offsets the factor by NextSign times 1..4 and retries until it lands in
					// 1..10. For example, 9 + 3 = 12 is rejected and drawn again.
					pair.SecondFactor = original + (Core2.RandomUtil.NextSign() * Core2.RandomUtil.GetRandom().Next(1, 5));
				} while (pair.SecondFactor < 1 || pair.SecondFactor > 10);
			} while (this.recent.Contains(pair));
			// The recorded pair holds the shifted factor with the original product.
			this.recent.Add(pair);

			// 左辺と右辺をランダムに入れ替える
			if (Core2.RandomUtil.NextBool())
			{
				Core2.RandomUtil.Swap<int>(ref pair.FirstFactor, ref pair.SecondFactor);
			}

			returnValue.Content(this.FormatQuestion(pair.FirstFactor, pair.SecondFactor, pair.Product));
		}

		return returnValue;
	}

	/// <summary>
	/// 指定した式および積を保持する文字列を作成する
	/// </summary>
	/// <param name="p">1 つ目の因数</param>
	/// <param name="q">2 つ目の因数</param>
	/// <param name="r">積</param>
	[Core2.MethodMarker]
	protected virtual string FormatQuestion(int p, int q, int r)
	{
		return string.Format(App.Strings.StringTable.ProductQuestionFormat(), p, q, r);
	}

	/// <summary>
	/// 問題のヒントを返す
	/// </summary>
	[Core2.MethodMarker]
	protected virtual string GetIntro()
	{
		return App.Strings.StringTable.ProductHint();
	}

	/// <summary>
	/// 問題の説明を返す
	/// </summary>
	[Core2.MethodMarker]
	protected virtual string GetOutro()
	{
		return App.Strings.StringTable.ProductExplanation();
	}
}
