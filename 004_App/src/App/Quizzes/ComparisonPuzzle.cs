/*
 * Builds true-or-false questions on a multiplication or division fact drawn from the level's
 * factor table. Each question is answered by choosing one of two patterns. The constructor picks
 * the correct and wrong patterns and registers them as the two items. SetValue draws a factor and
 * a multiplier, FillQuestion writes the equation and the expected pattern into one ActionContent,
 * and SetModel stores the result. The neighbor helpers produce five shuffled candidates around the
 * true value, and the first candidate is the value shown when the equation is not forced to be
 * correct.
 */
using System;

namespace App.Quizzes { /// <summary> 乗法・除法の式の正誤判定クラス </summary>
	internal class ComparisonPuzzle : Game.CoreNestedSelector, Core2.ICounter { /// <summary> 難易度ごとの九九の段の候補テーブル </summary>
		/// <summary>
		/// The row index is the level passed to SetValue, so only levels 0 to 2 are valid. Each row
		/// lists the tables a factor is drawn from.
		/// </summary>
		private readonly int[][] factorTables = new int[][] {
				new int[]{ 2, 5, 10 },
				new int[]{ 3, 4, 8 },
				new int[]{ 6, 7, 9 }
			};
	/// <summary> 式が正しいことを表す記号 </summary>
	private readonly Core2.Pattern correctPattern;
	/// <summary> 式が誤りであることを表す記号 </summary>
	private readonly Core2.Pattern wrongPattern;
	/// <summary> 正しい式を必ず出すかどうかを選ぶためのインデックス </summary>
	private Core2.WeightedSelector modeSelector;
	/// <summary> 出題済みの問題の一覧 </summary>
	private Core2.BoundedList<string> history;
	public ComparisonPuzzle() {
		// PickPatterns(2) supplies the two patterns in correct, wrong order.
		category = App.Strings.StringTable.xa(); leafName = App.Strings.StringTable.xB(); var patterns = Core2.ActionPicker.PickPatterns(2); correctPattern = patterns[0]; wrongPattern = patterns[1]; range = new Core2.AdaptiveLevel(maximum, minimum);
		// Two-way selector used in FillQuestion: a pick of 0 forces a correct equation, and any
		// other pick shows a candidate whose pattern is checked against the true value.
		modeSelector = new Core2.WeightedSelector(2);
		SetItems(new System.Collections.Generic.List<Core2.ActionItem>());
		// Item 0 carries correctPattern and item 1 carries wrongPattern, and FillQuestion marks
		// each answer with one of these same pattern objects.
		Items().Add(new Core2.ActionItem(GetTitle(), correctPattern)); Items().Add(new Core2.ActionItem(GetHint(), wrongPattern));
		history = new Core2.BoundedList<string>(5);
	}
	public override void SetValue(int level) {
		NumberWords.ActionContent content = new NumberWords.ActionContent();
		// Each run of the delegate refills the one shared content object and returns its text to
		// GenerateUnique along with history, so SetModel receives whatever the last run filled in.
		Core2.RandomUtil.GenerateUnique(history, delegate {
			// The multiplier is 1 to 12 because Next excludes its upper bound; for example, factor
			// 7 and multiplier 8 give product 56.
			var factor = Core2.RandomUtil.RandomItem(factorTables[level]); var multiplier = Core2.RandomUtil.GetRandom().Next(1, 13); var product = factor * multiplier; FillQuestion(content, factor, multiplier, product); return ((Core.ContentItem)content).Content(); },
			20); SetModel(content); }
	/// <summary>
	/// どちらか一方の問題を無作為に選び、問題文と正解の記号を生成する。
	/// </summary>
	/// <param name="content"> 問題を生成する <see cref="NumberWords.ActionContent"/> </param>
	/// <param name="factor"> 問題に現れる因数 </param>
	/// <param name="multiplier"> 問題に現れる乗数 </param>
	/// <param name="product"> 問題に現れる積 </param>
	private void FillQuestion(NumberWords.ActionContent content, int factor, int multiplier, int product) { if (Core2.RandomUtil.NextBool()) {
			// The candidates come back shuffled, so element 0 is any of the five: it can be the
			// true product or one of its neighbors.
			var shownProduct = ProductNeighbors(factor, multiplier)[0];
			if (modeSelector.Pick() == 0) {
				content.Content(FormatProductEquation(factor, multiplier, product)); content.Action(correctPattern); }
			else {
				// The expected pattern follows the shown value. For 3 and 4, a shown 15 needs
				// wrongPattern, while a shown 12 needs correctPattern.
				content.Content(FormatProductEquation(factor, multiplier, shownProduct)); content.Action(shownProduct == product ? correctPattern : wrongPattern); }
		}
		else { int shownQuotient = QuotientNeighbors(product, factor)[0]; if (modeSelector.Pick() == 0) {
				content.Content(FormatQuotientEquation(product, factor, multiplier)); content.Action(correctPattern); }
			else {
				// Same check for division: the shown quotient is compared with multiplier, which
				// is the true value of product / factor.
				content.Content(FormatQuotientEquation(product, factor, shownQuotient)); content.Action(shownQuotient == multiplier ? correctPattern : wrongPattern); }
		}
	}
	/// <summary>
	/// 積とその近くの値から成る候補を生成する。
	/// </summary>
	/// <returns> 正解を含む、重複のない5個の正の整数の候補 </returns>
	/// <param name="multiplicand"> 被乗数 </param>
	/// <param name="multiplier"> 乗数 </param>
	private int[] ProductNeighbors(int multiplicand, int multiplier) { var product = multiplicand * multiplier; var values = new int[5]; values[0] = product; if (product != 144) { values[1] = product + multiplicand; }
		// Slot 1 is product plus multiplicand and slot 2 is product minus multiplicand. Slot 1 is
		// skipped when the product is 144 and slot 2 when it is 1, which leaves 0 in that slot for
		// the loop to fill.
		if (product != 1) { values[2] = product - multiplicand; }
		for (var index = 1; index < values.Length; index++) {
			if (values[index] == 0) {
				// Zero marks an empty slot, and slot 2 is also zero when the multiplier is 1.
				// Random fills are the product -5 to +4, redrawn while they repeat an earlier slot
				// or are not positive. For example, 3×4 gives 12, 15 and 9 plus two distinct
				// values from 7 to 16.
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
		// Same scheme on the quotient with a step of 1: slot 1 is skipped at 12 and slot 2 at 1.
		// For example, quotient 6 gives 6, 7 and 5 plus two random picks from 1 to 10.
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
	/// <param name="result"> 式の右辺に示す値 </param>
	[Core2.MethodMarker]protected virtual string FormatProductEquation(int first, int second, int result) {
		// The third format argument is the value written on the right side, which may or may not
		// be the true result.
		return String.Format(App.Strings.StringTable.lC(), first, second, result);
	}
	[Core2.MethodMarker]protected virtual string FormatQuotientEquation(int first, int second, int result) {
		return String.Format(App.Strings.StringTable.lj(), first, second, result);
	}
	[Core2.MethodMarker]protected virtual string GetTitle() {
		return App.Strings.StringTable.gC();
	}
	[Core2.MethodMarker]protected virtual string GetHint() {
		return App.Strings.StringTable.gc();
	}
}
}
