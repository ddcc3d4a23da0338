using System;

namespace App.Quizzes { /// <summary> 乗法九九・除法九九クラス </summary>
	/// <summary>
	/// Multiple-choice quiz that picks a product or a quotient question at random.
	/// </summary>
	internal class EstimatePuzzle : Game.CoreBalloonSelector, Core2.ICounter { /// <summary> 難易度ごとの九九の段の候補テーブル </summary>
		private readonly int[][] factorTables = new int[][] {
				new int[]{ 2, 5, 10 },
				new int[]{ 3, 4, 8 },
				new int[]{ 6, 7, 9 }
			};
	/// <summary> 出題済みの問題の一覧 </summary>
	private readonly Core2.BoundedList<string> history;
	public EstimatePuzzle() {
		category = App.Strings.StringTable.Xy(); leafName = App.Strings.StringTable.XZ();
		history = new Core2.BoundedList<string>(5);
	}
	public override void SetValue(int level) {
		NumberWords.QuizContent question = null;
		// Reruns the generator, up to 20 tries, until its question text is not in the history. The
		// last question built is kept either way.
		Core2.RandomUtil.GenerateUnique(history, delegate {
			// count of 4 or 5 must be at least 3, because the neighbour builders write indexes 0
			// to 2.
			var count = Core2.RandomUtil.GetRandom().Next(4, 6); var factor = Core2.RandomUtil.RandomItem(factorTables[level]); if (Core2.RandomUtil.NextBool()) {
				question = BuildQuotientQuestion(factor, count);
			}
			else {
				question = BuildProductQuestion(factor, count);
			}
		return ((Core.ContentItem)question).Content(); },
		20); SetModel(question); }
	/// <summary>
	/// 除法の問題文と候補を生成する。
	/// </summary>
	/// <returns> 生成した問題と候補の組 </returns>
	/// <param name="divisor"> 問題に現れる除数（0以下なら無作為に選ぶ） </param>
	/// <param name="count"> 候補の個数 </param>
	internal NumberWords.QuizContent BuildProductQuestion(int divisor, int count) {
		// A divisor of 0 or less means a random divisor from 1 to 12.
		var content = new NumberWords.QuizContent(); if (divisor <= 0) {
			divisor = Core2.RandomUtil.GetRandom().Next(1, 13);
		}
		// The answer that equals the quotient is the one marked correct.
		var quotient = Core2.RandomUtil.GetRandom().Next(1, 13); var product = divisor * quotient; content.Content(FormatProductTitle(product, divisor)); foreach (var value in QuotientNeighbors(product, divisor, count)) { content.Content().Add(new Core.Answer(value.ToString(), value == quotient)); }
		return content; }
	/// <summary>
	/// 乗法の問題文と候補を生成する。
	/// </summary>
	/// <returns> 生成した問題と候補の組 </returns>
	/// <param name="factor"> 問題に現れる因数（0以下なら無作為に選ぶ） </param>
	/// <param name="count"> 候補の個数 </param>
	internal NumberWords.QuizContent BuildQuotientQuestion(int factor, int count) {
		if (factor <= 0) {
			factor = Core2.RandomUtil.GetRandom().Next(1, 13);
		}
		var multiplier = Core2.RandomUtil.GetRandom().Next(1, 13);
		var product = factor * multiplier; var content = new NumberWords.QuizContent(); content.Content(FormatQuotientTitle(factor, multiplier)); foreach (var value in ProductNeighbors(factor, multiplier, count)) { content.Content().Add(new Core.Answer(value.ToString(), value == product)); }
		return content; }
	/// <summary>
	/// 積とその近くの値から成る候補を生成する。
	/// </summary>
	/// <returns> 正解を含む、重複のない正の整数の候補 </returns>
	/// <param name="multiplicand"> 被乗数 </param>
	/// <param name="multiplier"> 乗数 </param>
	/// <param name="length"> 配列の長さ </param>
	private int[] ProductNeighbors(int multiplicand, int multiplier, int length) { var product = multiplicand * multiplier; var values = new int[length]; values[0] = product; if (product != 144) { values[1] = product + multiplicand; }
		if (product != 1) { values[2] = product - multiplicand; }
		for (var index = 1; index < values.Length; index++) {
			// Empty slots are filled with distinct positive values within the product minus 5 to
			// plus 4.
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
	/// <returns> 正解を含む、重複のない正の整数の候補 </returns>
	/// <param name="product"> 積 </param>
	/// <param name="divisor"> 除数 </param>
	/// <param name="length"> 配列の長さ </param>
	private int[] QuotientNeighbors(int product, int divisor, int length) { var quotient = product / divisor; var values = new int[length]; values[0] = quotient; if (quotient != 12) { values[1] = quotient + 1; }
		if (quotient != 1) { values[2] = quotient - 1; }
		for (var index = 1; index < values.Length; index++) {
			if (values[index] == 0) {
				// Refills stay in the quotient minus 5 to plus 4 and must be positive and
				// distinct.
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
