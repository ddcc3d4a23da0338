/*
 * Builds multiplication equations for a timed exercise in which the layout returned by Parent()
 * decides whether the equation is true or false. SetValue picks the factor row by level and calls
 * BuildQuestion, which draws a triple not in the five-entry history and records it. BuildQuestion
 * then formats the triple with the product first. For a false equation the second factor is moved
 * after the product is fixed, so the three numbers no longer agree.
 */
using System;

namespace App.Quizzes { /// <summary> 乗法の式の正誤を問うクラス </summary>
	internal class DifficultyPuzzle : Game.TimedExerciseBase, Core2.ICounter { /// <summary> 難易度ごとの因数の候補テーブル </summary>
		private readonly int[][] factorTables = new int[][] {
				new int[]{ 2, 5, 10 },
				new int[]{ 3, 4, 8 },
				new int[]{ 6, 7, 9 }
			};
	/// <summary> 出題済みの問題の一覧 </summary>
	private readonly Core2.BoundedList<Core2.ProductTriple> history;
	public DifficultyPuzzle() {
		Category = App.Strings.StringTable.Xv(); Title4 = App.Strings.StringTable.VY(); Hint = Owner(); Explanation = GetTimeLimit(); Pacer = new Core2.AdaptiveLevel(Stage, Tier);
		history = new Core2.BoundedList<Core2.ProductTriple>(5);
	}
	public override void SetValue(int level) { SetModel(BuildQuestion(factorTables[level])); Model(Game.TimedExerciseBase.Model(level)); }
	/// <summary>
	/// 問題文を生成する。
	/// 配置が <see cref="Core2.Layout.Wide"/> のときは正しい式を、それ以外のときは誤った式を生成する。
	/// </summary>
	/// <returns> 生成した問題 </returns>
	/// <param name="factors"> 因数の候補テーブル </param>
	private NumberWords.Placement BuildQuestion(int[] factors) { var placement = new NumberWords.Placement(); placement.Position = ((Core2.Question)this).Parent();
		if (placement.Position == Core2.Layout.Wide) { Core2.ProductTriple triple;
			do {
				// The second factor is 1 to 12, so the table 6, 7, 9 gives products from 6 up to
				// 108.
				triple.FirstFactor = Core2.RandomUtil.RandomItem(factors); triple.SecondFactor = Core2.RandomUtil.GetRandom().Next(1, 13); triple.Product = triple.FirstFactor * triple.SecondFactor;
			}
			while (history.Contains(triple)); history.Add(triple); placement.Content(FormatEquation(triple.Product, triple.FirstFactor, triple.SecondFactor));
		}
		else { Core2.ProductTriple wrongTriple;
			do {
				wrongTriple.FirstFactor = Core2.RandomUtil.RandomItem(factors); wrongTriple.SecondFactor = Core2.RandomUtil.GetRandom().Next(1, 13); wrongTriple.Product = wrongTriple.FirstFactor * wrongTriple.SecondFactor; var original = wrongTriple.SecondFactor;
				do {
					// The shift is 1 to 4 times NextSign(), redrawn until the result lies from 1
					// to 12, while Product keeps the original value. For example, 7×5=35 might be
					// shown as 35, 7 and 3.
					wrongTriple.SecondFactor = original + Core2.RandomUtil.NextSign() * Core2.RandomUtil.GetRandom().Next(1, 5);
				}
				while (wrongTriple.SecondFactor < 1 || wrongTriple.SecondFactor > 12);
			}
			// History holds the altered triple, so a false question repeats only when the same
			// shifted factor comes up again.
			while (history.Contains(wrongTriple)); history.Add(wrongTriple); placement.Content(FormatEquation(wrongTriple.Product, wrongTriple.FirstFactor, wrongTriple.SecondFactor)); }
		return placement; }
	/// <summary>
	/// 問題文を生成する。
	/// </summary>
	/// <returns> 生成した問題の文字列 </returns>
	/// <param name="product"> 問題の文字列に現れる積 </param>
	/// <param name="firstFactor"> 問題の文字列に               現れる因数 </param>
	/// <param name="secondFactor"> 問題の文字列に               現れる因数 </param>
	[Core2.MethodMarker]protected virtual string FormatEquation(int product, int firstFactor, int secondFactor) {
		return String.Format(App.Strings.StringTable.EI(), product, firstFactor, secondFactor);
	}
	[Core2.MethodMarker]protected virtual string Owner() { return App.Strings.StringTable.gC(); }
	[Core2.MethodMarker]protected virtual string GetTimeLimit() { return App.Strings.StringTable.gc(); }
}
}
