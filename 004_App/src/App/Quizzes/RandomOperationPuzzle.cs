using System;

namespace App.Quizzes { /// <summary> 比較クラス </summary>
	/// <summary>
	/// Comparison quiz: the player picks the symbol that relates a product to a number on the
	/// right.
	/// </summary>
	internal class RandomOperationPuzzle : Game.CoreNestedSelector, Core2.ICounter { /// <summary> 右辺を積より小さくする場合のインデックス </summary>
		private readonly int smallerIndex = 1;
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
		/// <summary> 右辺を積より大きくする場合のインデックス </summary>
		private readonly int largerIndex;
		/// <summary> 左辺が小さいことを表す記号 </summary>
		private Core2.Pattern lessPattern;
		/// <summary> 左辺が大きいことを表す記号 </summary>
		private Core2.Pattern greaterPattern;
		/// <summary> 両辺が等しいことを表す記号 </summary>
		private Core2.Pattern equalPattern;
		/// <summary> 大小関係を選ぶためのインデックス </summary>
		private Core2.WeightedSelector caseSelector;
		/// <summary> 出題済みの問題の一覧 </summary>
		private Core2.BoundedList<Core2.FactorPair> history;
		public RandomOperationPuzzle() {
			// The three patterns come from one PickPatterns(3) call and are given in less, greater, equal
			// order.
			category = App.Strings.StringTable.XW(); leafName = App.Strings.StringTable.Xw(); range = new Core2.AdaptiveLevel(maximum, minimum); var patterns = Core2.ActionPicker.PickPatterns(3);
			lessPattern = patterns[0]; greaterPattern = patterns[1]; equalPattern = patterns[2]; caseSelector = new Core2.WeightedSelector(3); history = new Core2.BoundedList<Core2.FactorPair>(10);
			Items().Add(new Core2.ActionItem(App.Strings.StringTable.LQ(), greaterPattern));
			Items().Add(new Core2.ActionItem(App.Strings.StringTable.Lq(), lessPattern));
			Items().Add(new Core2.ActionItem(App.Strings.StringTable.LR(), equalPattern));
			// The choice buttons are shuffled once at construction, so their order stays fixed for
			// the life of the instance.
			Core2.RandomUtil.Shuffle(Items());
		}
		public override void SetValue(int level) {
			if (level == 0) {
				SetModel(BuildQuestion(easyFactors)); return;
			}
			if (level == 1) {
				SetModel(BuildQuestion(mediumFactors)); return;
			}
			SetModel(BuildQuestion(hardFactors));
		}
		/// <summary>
		/// 問題文と正解の記号を生成する。
		/// </summary>
		/// <returns> 生成した問題と正解の組 </returns>
		/// <param name="factors"> 因数の候補テーブル </param>
		private NumberWords.ActionContent BuildQuestion(int[] factors) {
			// The pair is given starting values because C# needs the struct definitely assigned
			// before it is used after the loop.
			Core2.FactorPair pair; pair.FirstFactor = 1; pair.SecondFactor = 1; pair.Product = 1; var content = new NumberWords.ActionContent(); var selected = caseSelector.Pick();
			do {
				// The second factor starts at 2, so the product is never equal to the table factor
				// alone.
				pair.FirstFactor = Core2.RandomUtil.RandomItem(factors); pair.SecondFactor = Core2.RandomUtil.GetRandom().Next(2, 13); pair.Product = pair.FirstFactor * pair.SecondFactor;
			} while (history.Contains(pair)); history.Add(pair); if (Core2.RandomUtil.NextBool()) { Core2.RandomUtil.Swap(ref pair.FirstFactor, ref pair.SecondFactor); } var compared = 1;
			// Math.Max keeps the right side at 1 or more; for example 2×2=4 minus 4 gives 0, which
			// becomes 1.
			if (selected == smallerIndex) { content.Action(greaterPattern); compared = Math.Max(1, pair.Product - Core2.RandomUtil.GetRandom().Next(1, 5)); }
			else if (selected == largerIndex) { content.Action(lessPattern); compared = pair.Product + Core2.RandomUtil.GetRandom().Next(1, 5); }
			else { content.Action(equalPattern); compared = pair.Product; } content.Content(FormatEquation(pair.FirstFactor, pair.SecondFactor, compared)); return content;
		}
		/// <summary>
		/// 問題文を生成する。
		/// </summary>
		/// <returns> 生成した問題の文字列 </returns>
		/// <param name="firstFactor"> 左辺の因数 </param>
		/// <param name="secondFactor"> 左辺の因数 </param>
		/// <param name="compared"> 右辺の整数 </param>
		[Core2.MethodMarker]protected virtual string FormatEquation(int firstFactor, int secondFactor, int compared) {
			return String.Format(App.Strings.StringTable.lS(), firstFactor, secondFactor, compared);
		}
	}
}
