using System;

namespace App.Quizzes { /// <summary> 乗法九九・除法九九の選択クラス </summary>
	/// <summary>
	/// Grid multiple-choice quiz with a product or a quotient question and five answers.
	/// </summary>
	internal class NearbyAnswerPuzzle : Game.CoreGridSelector, Core2.ICounter { /// <summary> 難易度ごとの九九の段の候補テーブル </summary>
		private readonly int[][] factorTables = new int[][] {
				new int[]{ 2, 5, 10 },
				new int[]{ 3, 4, 8 },
				new int[]{ 6, 7, 9 }
			};
	/// <summary> 出題済みの問題の一覧 </summary>
	private Core2.BoundedList<string> history;
	public NearbyAnswerPuzzle() {
		category = App.Strings.StringTable.Xz(); leafName = App.Strings.StringTable.xA();
		history = new Core2.BoundedList<string>(5);
	}
	/// <summary>
	/// level must be 0 to 2, and this quiz has no repeat history check.
	/// </summary>
	public override void SetValue(int level) { var content = new NumberWords.QuizContent(); int factor = Core2.RandomUtil.RandomItem(factorTables[level]); var multiplier = Core2.RandomUtil.GetRandom().Next(1, 13); int product = factor * multiplier; FillQuestion(content, factor, multiplier, product); SetModel(content); }
	/// <summary>
	/// どちらか一方の問題を無作為に選び、問題文と候補を生成する。
	/// </summary>
	/// <param name="content"> 問題を生成する <see cref="NumberWords.QuizContent"/> </param>
	/// <param name="factor"> 問題に現れる因数 </param>
	/// <param name="multiplier"> 問題に現れる乗数 </param>
	/// <param name="product"> 問題に現れる積 </param>
	private void FillQuestion(NumberWords.QuizContent content, int factor, int multiplier, int product) { if (Core2.RandomUtil.NextBool()) { content.Content(FormatQuotientTitle(factor, multiplier)); foreach (var value in ProductNeighbors(factor, multiplier)) { content.Content().Add(new Core.Answer(value.ToString(), value == product)); } }
		else { content.Content(FormatProductTitle(product, factor)); foreach (var value in QuotientNeighbors(product, factor)) { content.Content().Add(new Core.Answer(value.ToString(), value == multiplier)); } } }
	/// <summary>
	/// 積とその近くの値から成る候補を生成する。
	/// </summary>
	/// <returns> 正解を含む、重複のない5個の正の整数の候補 </returns>
	/// <param name="multiplicand"> 被乗数 </param>
	/// <param name="multiplier"> 乗数 </param>
	private int[] ProductNeighbors(int multiplicand, int multiplier) { var product = multiplicand * multiplier; var values = new int[5]; values[0] = product; if (product != 144) { values[1] = product + multiplicand; }
		if (product != 1) { values[2] = product - multiplicand; }
		for (var index = 1; index < values.Length; index++) {
			if (values[index] == 0) {
				do { values[index] = product + Core2.RandomUtil.GetRandom().Next( -5, 5); }
				while (Array.IndexOf(values, values[index], 0, index) != -1 ||
				values[index] <= 0);
			}
		}
		Core2.RandomUtil.Shuffle(values); return values; }
	/// <summary>
	/// 商とその近くの値から成る候補を生成する。
	/// </summary>
	/// <returns> 正解を含む、重複のない5個の正の整数の候補 </returns>
	/// <param name="product"> 積 </param>
	/// <param name="divisor"> 除数 </param>
	private int[] QuotientNeighbors(int product, int divisor) { var quotient = product / divisor; var values = new int[5]; values[0] = quotient; if (quotient != 12) { values[1] = quotient + 1; }
		if (quotient != 1) { values[2] = quotient - 1; }
		for (var index = 1; index < values.Length; index++) {
			if (values[index] == 0) {
				do { values[index] = quotient + Core2.RandomUtil.GetRandom().Next( -5, 5); }
				while (Array.IndexOf(values, values[index], 0, index) != -1 ||
				values[index] <= 0);
			}
		}
		Core2.RandomUtil.Shuffle(values); return values; }
	/// <summary>
	/// 問題文を生成する。
	/// </summary>
	/// <returns> 生成した問題の文字列 </returns>
	/// <param name="first"> 問題の文字列に現れる代入文字 </param>
	/// <param name="second"> 問題の文字列に               現れる代入文字 </param>
	[Core2.MethodMarker]protected virtual string FormatQuotientTitle(int first, int second) {
		return string.Format(App.Strings.StringTable.lX(), first, second);
	}
	[Core2.MethodMarker]protected virtual string FormatProductTitle(int first, int second) {
		return string.Format(App.Strings.StringTable.LW(), first, second);
	}
}
}
