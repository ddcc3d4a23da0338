using System;

namespace App.Quizzes { /// <summary> 乗法クラス（誤答の候補は1から9まで） </summary>
	/// <summary>
	/// Same missing-factor quiz, but wrong answers are drawn only from 1 to 9.
	/// </summary>
	internal class ProductChoiceLimitedPuzzle : Game.CoreGridSelector, Core2.ICounter { /// <summary> 出題済みの問題の一覧 </summary>
		private Core2.BoundedList<Core2.ProductTriple> history;
		/// <summary> 易しい段の因数の候補テーブル </summary>
		private readonly int[] easyFactors = new int[] {
			2, 5, 10
		};
		/// <summary> 中程度の段の因数の候補テーブル </summary>
		private readonly int[] mediumFactors = new int[] {
			3, 4, 8
		};
		/// <summary> 難しい段の因数の候補テーブル </summary>
		private readonly int[] hardFactors = new int[] {
			6, 7, 9
		};
		public ProductChoiceLimitedPuzzle() {
			category = App.Strings.StringTable.Xu(); leafName = App.Strings.StringTable.XV();
			history = new Core2.BoundedList<Core2.ProductTriple>(5);
		}
		/// <summary>
		/// Unlike ProductChoicePuzzle, an unknown level falls back to the easy table here.
		/// </summary>
		public override void SetValue(int level) { switch (level) {
				case 1: SetModel(BuildQuestion(mediumFactors, 4, 5)); break;
				case 2: SetModel(BuildQuestion(hardFactors, 4, 5)); break;
				default: SetModel(BuildQuestion(easyFactors, 3, 4)); break;
			} }
		/// <summary> 問題文と候補を生成する。 </summary>
		/// <returns> 生成した問題と候補の組 </returns>
		/// <param name="factors"> 因数の候補テーブル </param>
		/// <param name="minCount"> 候補の個数の最小値 </param>
		/// <param name="maxCount"> 候補の個数の最大値 </param>
		private NumberWords.QuizContent BuildQuestion(int[] factors, int minCount, int maxCount) { var content = new NumberWords.QuizContent(); Core2.ProductTriple triple;
			do {
				triple.FirstFactor = Core2.RandomUtil.RandomItem(factors); triple.SecondFactor = Core2.RandomUtil.GetRandom().Next(1, 13); triple.Product = triple.FirstFactor * triple.SecondFactor;
			}
			while (history.Contains(triple)); history.Add(triple); content.Content(FormatAnswer(triple.Product, triple.FirstFactor));
			content.Content().Add(new Core.Answer(triple.SecondFactor.ToString(), true)); var wrongValues = new int[RandomBetween(minCount, maxCount) - 1]; var filled = 0;
			// Next(1, 10) gives 1 to 9. Leaving out the correct value still leaves at least 8
			// choices for the 4 or fewer needed, so the loop ends.
			while (filled < wrongValues.Length) { int candidate; candidate = Core2.RandomUtil.GetRandom().Next(1, 10)
				;if (candidate == triple.SecondFactor ||
				Array.IndexOf(wrongValues, candidate) != -1) {
					continue;
				}
			wrongValues[filled] = candidate; filled++; }
			foreach (var value in wrongValues) { content.Content().Add(new Core.Answer(value.ToString(), false)); }
			Core2.RandomUtil.Shuffle(content.Content()); return content; }
		/// <summary>
		/// 最小値から最大値までの範囲の整数を無作為に返す。
		/// </summary>
		/// <returns> 選出した整数 </returns>
		/// <param name="min"> 範囲の最小値 </param>
		/// <param name="max"> 範囲の最大値 </param>
		private int RandomBetween(int min, int max) {
			if (min == max) {
				return min;
			}
			return Core2.RandomUtil.GetRandom().Next(min, max + 1);
		}
		/// <summary>
		/// 問題文を生成する。
		/// </summary>
		/// <returns> 生成した問題の文字列 </returns>
		/// <param name="product"> 問題の文字列に現れる積 </param>
		/// <param name="factor"> 問題の文字列に現れる因数 </param>
		[Core2.MethodMarker]protected virtual string FormatAnswer(int product, int factor) {
			return String.Format(App.Strings.StringTable.LW(), product, factor);
		}
	}
}
