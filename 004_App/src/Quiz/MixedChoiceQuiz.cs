namespace Quiz;

/// <summary>
/// かけ算の式の空欄に入る数を選択肢から選ぶ問題の出力内容および解答の入力方式を定義する
/// </summary>
internal class MixedChoiceQuiz : Core2.ResultScreenBase, Core2.ICounter
{
	/// <summary>
	/// 提供する難易度を特定する識別子を管理する
	/// </summary>
	private Core2.AdaptiveLevel level;

	/// <summary>
	/// 提供した問題の内容を記録する
	/// </summary>
	private Core2.BoundedList<Core2.ProductTriple> recent;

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
	/// <see cref="MixedChoiceQuiz"/> クラスのインスタンスを初期化する
	/// </summary>
	public MixedChoiceQuiz()
	{
		this.easyFactors = new int[] { 1, 2, 10 };
		this.mediumFactors = new int[] { 3, 4, 5 };
		this.hardFactors = new int[] { 6, 7, 8, 9 };

		((NumberWords.Stopwatch<NumberWords.QuizContent>)this).SetTargetCount(10);

		this.level = new Core2.AdaptiveLevel(this.HighestLevel(), this.InitialLevel());

		// 提供した問題の内容を記録する
		this.recent = new Core2.BoundedList<Core2.ProductTriple>(5);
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
		// 難易度クラスの識別子に応じて候補と選択肢の数を切り替える
		if (p == 0)
		{
			// Level 0 gives 3 or 4 choices, level 1 gives exactly 4, and level 2 gives 5.
			this.SetModel(this.CreateContent(this.easyFactors, 3, 4));
		}
		else if (p == 1)
		{
			this.SetModel(this.CreateContent(this.mediumFactors, 4, 4));
		}
		else
		{
			this.SetModel(this.CreateContent(this.hardFactors, 5, 5));
		}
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
		((NumberWords.Stopwatch<NumberWords.QuizContent>)this).SetAttempts(count + 1);

		// 解答が正解だった場合
		if (p)
		{
			// 正答回数に 1 を加算する
			count = this.PrimaryCount();
			// The correct-answer count comes from PrimaryCount() and is written back through SetPrimaryCount.
			this.SetPrimaryCount(count + 1);

			// 次の難易度を提供する
			this.level.RecordWin();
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
			// Each branch returns, so RecordLoss runs only when neither flag is set.
			return;
		}

		// 難易度を下げる
		this.level.RecordLoss();
	}

	/// <summary>
	/// 指定した範囲から選択肢の数を返す
	/// </summary>
	/// <param name="p">最小値</param>
	/// <param name="q">最大値</param>
	private int RandomCount(int p, int q)
	{
		// This returns directly when the range has one value.
		if (p == q)
		{
			return p;
		}

		// 一様な確率分布から閉区間の値を取得する
		return Core2.RandomUtil.GetRandom().Next(p, q + 1);
	}

	/// <summary>
	/// 指定した因数の候補と選択肢の数の範囲に基づいて作問する
	/// </summary>
	/// <param name="p">因数の候補</param>
	/// <param name="q">選択肢の数の最小値</param>
	/// <param name="r">選択肢の数の最大値</param>
	private NumberWords.QuizContent CreateContent(int[] p, int q, int r)
	{
		// 問題の内容を作問する
		NumberWords.QuizContent returnValue = new NumberWords.QuizContent();

		// 最近出題したものを除いて作問する
		Core2.ProductTriple triple;
		// The question shows the product and the first factor, and the answer to choose is the
		// second factor (1..10).
		do
		{
			// 1 つ目の因数を生成する
			triple.FirstFactor = Core2.RandomUtil.RandomItem<int>(p);

			// 2 つ目の因数を生成する
			triple.SecondFactor = Core2.RandomUtil.GetRandom().Next(1, 11);

			// 積を保持する
			triple.Product = triple.FirstFactor * triple.SecondFactor;
		} while (this.recent.Contains(triple));
		// This is an order-sensitive record of the last 5 triples.
		this.recent.Add(triple);

		// 問題文をセットする
		((Core.ContentItem)returnValue).Content(this.FormatQuestion(triple.Product, triple.FirstFactor));

		// 正答の選択肢を追加する
		returnValue.Content().Add(new Core.Answer(triple.SecondFactor.ToString(), true));
		// The correct answer takes one slot, so the number of wrong answers is the choice count
		// minus one.
		int[] wrongAnswers = new int[this.RandomCount(q, r) - 1];
		int filled = 0;
		// Wrong answers come from 1..9 and exclude the answer and earlier picks. Unfilled zero
		// slots never collide because candidates start at 1.
		while (filled < wrongAnswers.Length)
		{
			// 1 桁の誤答を生成する
			int candidate = Core2.RandomUtil.GetRandom().Next(1, 10);
			if (candidate == triple.SecondFactor || System.Array.IndexOf<int>(wrongAnswers, candidate) != -1)
			{
				continue;
			}

			wrongAnswers[filled] = candidate;
			filled++;
		}
		foreach (int wrongAnswer in wrongAnswers)
		{
			returnValue.Content().Add(new Core.Answer(wrongAnswer.ToString(), false));
		}

		// 選択肢を混ぜる
		Core2.RandomUtil.Shuffle<Core.Answer>(returnValue.Content());
		// After the shuffle, the correct answer is identified by its Answer flag, not by its
		// position.
		return returnValue;
	}

	/// <summary>
	/// 指定した積と因数を保持する文字列を作成する
	/// </summary>
	/// <param name="p">積</param>
	/// <param name="q">1 つ目の因数</param>
	[Core2.MethodMarker]
	protected virtual string FormatQuestion(int p, int q)
	{
		return string.Format(App.Strings.StringTable.MissingFactorFormat(), p, q);
	}
}
