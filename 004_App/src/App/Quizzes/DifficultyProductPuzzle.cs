/*
 * Builds multiplication equations for a timed exercise in which the layout returned by Parent()
 * decides whether the equation is true or false. SetValue picks the factor row by level and calls
 * BuildQuestion. BuildQuestion draws a pair not in the five-entry history, records it, may swap
 * the two factors and formats the result into a Placement. For a false equation the second factor
 * is shifted after the product is fixed, so the shown product no longer matches.
 */
using System;

namespace App.Quizzes { /// <summary> 因数を入れ替えた乗法の式の正誤を問うクラス </summary>
	internal class DifficultyProductPuzzle : Game.TimedExerciseBase, Core2.ICounter { /// <summary> 難易度ごとの因数の候補テーブル </summary>
		private readonly int[][] factorTables = new int[][] {
				new int[]{ 2, 5, 10 },
				new int[]{ 3, 4, 8 },
				new int[]{ 6, 7, 9 }
			};
	/// <summary> 出題済みの問題の一覧 </summary>
	private Core2.BoundedList<Core2.FactorPair> history;
	public DifficultyProductPuzzle() {
		Category = App.Strings.StringTable.XY(); Title4 = App.Strings.StringTable.vc(); Pacer = new Core2.AdaptiveLevel(Stage, Tier);
		history = new Core2.BoundedList<Core2.FactorPair>(5);
		Hint = Owner(); Explanation = GetTimeLimit();
	}
	/// <summary>
	/// The row index is level, so only 0 to 2 are valid; the base Model(level) value is passed on
	/// after the question is set.
	/// </summary>
	public override void SetValue(int level) { SetModel(BuildQuestion(factorTables[level])); Model(Game.TimedExerciseBase.Model(level)); }
	/// <summary>
	/// 問題文を生成する。
	/// 配置が <see cref="Core2.Layout.Wide"/> のときは正しい式を、それ以外のときは誤った式を生成する。
	/// </summary>
	/// <returns> 生成した問題 </returns>
	/// <param name="factors"> 因数の候補テーブル </param>
	private NumberWords.Placement BuildQuestion(int[] factors) { var placement = new NumberWords.Placement(); placement.Position = ((Core2.Question)this).Parent();
		if (placement.Position == Core2.Layout.Wide) { Core2.FactorPair pair;
			do {
				pair.FirstFactor = Core2.RandomUtil.RandomItem(factors); pair.SecondFactor = Core2.RandomUtil.GetRandom().Next(1, 13); pair.Product = pair.FirstFactor * pair.SecondFactor;
			}
			while (history.Contains(pair)); history.Add(pair); if (Core2.RandomUtil.NextBool()) { Core2.RandomUtil.Swap(ref pair.FirstFactor, ref pair.SecondFactor); } placement.Content(FormatEquation(pair.FirstFactor, pair.SecondFactor, pair.Product));
		}
		else { Core2.FactorPair wrongPair;
			do {
				wrongPair.FirstFactor = Core2.RandomUtil.RandomItem(factors); wrongPair.SecondFactor = Core2.RandomUtil.GetRandom().Next(1, 13); wrongPair.Product = wrongPair.FirstFactor * wrongPair.SecondFactor; var original = wrongPair.SecondFactor;
				do {
					// The original value is shifted by 1 to 4 times NextSign() and redrawn until
					// it lies from 1 to 10. Product keeps the original value, so 4×6=24 might be
					// shown with 4, 8 and 24.
					wrongPair.SecondFactor = original + Core2.RandomUtil.NextSign() * Core2.RandomUtil.GetRandom().Next(1, 5);
				}
				while (wrongPair.SecondFactor < 1 || wrongPair.SecondFactor > 10);
			}
			// History records the pair before the optional swap, so a swapped and an unswapped
			// display count as the same entry.
			while (history.Contains(wrongPair)); history.Add(wrongPair); if (Core2.RandomUtil.NextBool()) { Core2.RandomUtil.Swap(ref wrongPair.FirstFactor, ref wrongPair.SecondFactor); } placement.Content(FormatEquation(wrongPair.FirstFactor, wrongPair.SecondFactor, wrongPair.Product)); }
		return placement; }
	/// <summary>
	/// 問題文を生成する。
	/// </summary>
	/// <returns> 生成した問題の文字列 </returns>
	/// <param name="firstFactor"> 問題の文字列に現れる因数 </param>
	/// <param name="secondFactor"> 問題の文字列に               現れる因数 </param>
	/// <param name="product"> 問題の文字列に               現れる積 </param>
	[Core2.MethodMarker]protected virtual string FormatEquation(int firstFactor, int secondFactor, int product) {
		return String.Format(App.Strings.StringTable.ls(), firstFactor, secondFactor, product);
	}
	[Core2.MethodMarker]protected virtual string Owner() { return App.Strings.StringTable.gC(); }
	[Core2.MethodMarker]protected virtual string GetTimeLimit() { return App.Strings.StringTable.gc(); }
}
}
