using System;

namespace App.Quizzes { /// <summary> 乗法クラス </summary>
	/// <summary>
	/// Multiple-choice quiz for a missing factor: shows a product and one factor, and the answers
	/// are candidate second factors from 1 to 12.
	/// </summary>
	internal class ProductChoicePuzzle : Game.CoreBalloonSelector, Core2.ICounter { /// <summary> 易しい段の因数の候補テーブル </summary>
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
		/// <summary> 出題済みの問題の一覧 </summary>
		private readonly Core2.BoundedList<Core2.ProductTriple> history;
		public ProductChoicePuzzle() {
			// The AdaptiveLevel is built from maximum and minimum as they stand when the
			// constructor runs.
			category = App.Strings.StringTable.Xt(); leafName = App.Strings.StringTable.XU(); range = new Core2.AdaptiveLevel(maximum, minimum);
			// Holds the last 5 triples, so the same factor, second factor and product are not
			// asked again within that window.
			history = new Core2.BoundedList<Core2.ProductTriple>(5);
		}
		public override void SetValue(int level) { switch (level) {
				// Level 0 uses the easy table with 3 or 4 answers in all; any level other than 0
				// and 2 falls through to the medium table.
				case 0: SetModel(BuildQuestion(easyFactors, 3, 4)); break;
				case 1:
				default:
					SetModel(BuildQuestion(mediumFactors, 4, 5)); break;
				case 2: SetModel(BuildQuestion(hardFactors, 4, 5)); break;
			} }
		/// <summary>
		/// 最小値から最大値までの範囲の整数を無作為に返す。
		/// </summary>
		/// <returns> 選出した整数 </returns>
		/// <param name="min"> 範囲の最小値 </param>
		/// <param name="max"> 範囲の最大値 </param>
		private int RandomBetween(int min, int max) {
			// Returns early when min equals max, so a fixed count skips the random call.
			if (min == max) {
				return min;
			}
			// Next's upper bound is exclusive, so max + 1 makes max itself reachable; for example
			// (3, 4) gives 3 or 4.
			return Core2.RandomUtil.GetRandom().Next(min, max + 1);
		}
		/// <summary> 問題文と候補を生成する。 </summary>
		/// <returns> 生成した問題と候補の組 </returns>
		/// <param name="factors"> 因数の候補テーブル </param>
		/// <param name="minCount"> 候補の個数の最小値 </param>
		/// <param name="maxCount"> 候補の個数の最大値 </param>
		private NumberWords.QuizContent BuildQuestion(int[] factors, int minCount, int maxCount) { var content = new NumberWords.QuizContent(); Core2.ProductTriple triple;
			// Redraws until the triple is not in the history. With 3 factors and 12 multipliers
			// there are 36 triples, more than the 5 kept, so the loop always ends.
			do {
				triple.FirstFactor = Core2.RandomUtil.RandomItem(factors); triple.SecondFactor = Core2.RandomUtil.GetRandom().Next(1, 13); triple.Product = triple.FirstFactor * triple.SecondFactor;
			}
			while (history.Contains(triple)); history.Add(triple); content.Content(FormatAnswer(triple.Product, triple.FirstFactor));
			// The wrong answers number one less than the total count; the correct answer is added
			// first.
			content.Content().Add(new Core.Answer(triple.SecondFactor.ToString(), true)); var wrongValues = new int[RandomBetween(minCount, maxCount) - 1]; var filled = 0;
			// Wrong candidates come from 1 to 12 and exclude the correct answer and any value
			// already taken. At most 4 are needed out of 11, so the loop ends.
			while (filled < wrongValues.Length) { int candidate; candidate = Core2.RandomUtil.GetRandom().Next(1, 13)
				;if (candidate == triple.SecondFactor ||
				Array.IndexOf(wrongValues, candidate) != -1) {
					continue;
				}
			wrongValues[filled] = candidate; filled++; }
			foreach (var value in wrongValues) { content.Content().Add(new Core.Answer(value.ToString(), false)); }
			// Shuffling after all answers are added keeps the correct one from always appearing
			// first.
			Core2.RandomUtil.Shuffle(content.Content()); return content; }
		/// <summary>
		/// 問題文を生成する。
		/// </summary>
		/// <returns> 生成した問題の文字列 </returns>
		/// <param name="product"> 問題の文字列に現れる積 </param>
		/// <param name="factor"> 問題の文字列に               現れる因数 </param>
		[Core2.MethodMarker]protected virtual string FormatAnswer(int product, int factor) {
			return String.Format(App.Strings.StringTable.lT(), product, factor);
		}
	}
}
