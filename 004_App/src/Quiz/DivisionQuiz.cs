namespace Quiz;

/// <summary>
/// わり算の商を選択肢から選ぶ問題の出力内容および解答の入力方式を定義する
/// </summary>
internal class DivisionQuiz : Core.QuizScreenBase, Core2.ICounter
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
	/// <see cref="DivisionQuiz"/> クラスのインスタンスを初期化する
	/// </summary>
	public DivisionQuiz()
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
	/// 易しい難易度で使う割る数の候補
	/// </summary>
	private readonly int[] easyFactors;

	/// <summary>
	/// 普通の難易度で使う割る数の候補
	/// </summary>
	private readonly int[] mediumFactors;

	/// <summary>
	/// 難しい難易度で使う割る数の候補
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
	public override void SetRotation(bool p)
	{
		// 解答回数に 1 を加算する
		int count = this.Attempts();
		// The attempt count is increased before the answer is checked, so it counts wrong answers
		// too.
		this.SetAttempts(count + 1);

		// 解答が正解だった場合
		if (p)
		{
			// 正答回数に 1 を加算する
			count = base.Progress();
			this.SetProgress(count + 1);

			// 次の難易度を提供する
			this.level.RecordWin();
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
		// This returns directly when the range has one value. Random.Next(p, p + 1) would return
		// the same value.
		if (p == q)
		{
			return p;
		}

		// 一様な確率分布から閉区間の値を取得する
		return Core2.RandomUtil.GetRandom().Next(p, q + 1);
	}

	/// <summary>
	/// 指定した割る数の候補と選択肢の数の範囲に基づいて作問する
	/// </summary>
	/// <param name="p">割る数の候補</param>
	/// <param name="q">選択肢の数の最小値</param>
	/// <param name="r">選択肢の数の最大値</param>
	private NumberWords.QuizContent CreateContent(int[] p, int q, int r)
	{
		// 問題の内容を作問する
		NumberWords.QuizContent returnValue = new NumberWords.QuizContent();

		// 最近出題したものを除いて作問する
		Core2.ProductTriple triple;
		// FirstFactor is the divisor and SecondFactor is the quotient (1..10). For example,
		// divisor 7 and quotient 6 show 42 ÷ 7.
		do
		{
			// 割る数を生成する
			triple.FirstFactor = Core2.RandomUtil.RandomItem<int>(p);

			// 商を生成する
			triple.SecondFactor = Core2.RandomUtil.GetRandom().Next(1, 11);

			// 割られる数を保持する
			triple.Product = triple.FirstFactor * triple.SecondFactor;
		} while (this.recent.Contains(triple));
		// Equality checks all three fields in order, so 42 ÷ 7 and 42 ÷ 6 are different questions.
		this.recent.Add(triple);

		// 問題文をセットする
		((Core.ContentItem)returnValue).Content(this.FormatQuestion(triple.Product, triple.FirstFactor));

		// 正答の選択肢を追加する
		returnValue.Content().Add(new Core.Answer(triple.SecondFactor.ToString(), true));
		// The correct answer takes one slot, so the number of wrong answers is the choice count
		// minus one (2 to 4).
		int[] wrongAnswers = new int[this.RandomCount(q, r) - 1];
		int filled = 0;
		// Wrong answers come from 1..9 and must differ from the quotient and from each other. At
		// most 4 are needed and at least 8 values are available, so the loop ends. Unfilled slots
		// hold 0, which is never a candidate.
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
	/// 指定した式を保持する文字列を作成する
	/// </summary>
	/// <param name="p">割られる数</param>
	/// <param name="q">割る数</param>
	[Core2.MethodMarker]
	protected virtual string FormatQuestion(int p, int q)
	{
		return string.Format(App.Strings.StringTable.DivisionQuestionFormat(), p, q);
	}
}
