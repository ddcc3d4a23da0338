/*
 * Builds questions that show a pair of factors, where the answer is the position of the number the
 * pair belongs to. The constructor draws five distinct numbers from 10 to 144. Each must yield at
 * least two factor pairs with both factors up to 12. The pairs are stored per number, and each
 * number is added as a choice in the same order. SetValue picks a number, takes one of its pairs
 * that is not in the seven-entry history, and shows the two factors in random order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace App.Quizzes { /// <summary> 因数の組を求めるクラス </summary>
	internal class FactorPairPuzzle : Game.CoreBasketSelector { /// <summary> 難易度ごとに基底クラスへ渡す値 </summary>
		private readonly int[] levelValues = new int[] { 4, 5, 6 };
		/// <summary> 出題する数ごとの因数の組のテーブル </summary>
		private readonly Core2.FactorPair[][] pairTables;
		/// <summary> 因数の組のテーブルを選択するためのインデックス </summary>
		private readonly Core2.WeightedSelector tableSelector;
		/// <summary> 出題済みの問題の一覧 </summary>
		private readonly Core2.BoundedList<Core2.FactorPair> history;
		public FactorPairPuzzle() {
			category = App.Strings.StringTable.XX(); leafName = App.Strings.StringTable.Xx();
			history = new Core2.BoundedList<Core2.FactorPair>(7); minimum = 0; maximum = 2; range = new Core2.AdaptiveLevel(maximum, minimum);
			// SetCorrectIndex receives 4, 5 or 6 from levelValues. The constructor uses the value
			// for the minimum level, and SetValue updates it each time.
			SetCorrectIndex(levelValues[minimum]); var numbers = new int[5];
			pairTables = new Core2.FactorPair[5][]; tableSelector = new Core2.WeightedSelector(5);
			int number = -1; int[] primeFactors = null; Core2.FactorPair[] pairs = null; var count = 0;
			while (count < numbers.Length) {
				pairs = null;
				number = Core2.RandomUtil.GetRandom().Next(10, 145);
				primeFactors = Core2.RandomUtil.PrimeFactors(number);
				if (primeFactors.Length >= 2) {
					pairs = BuildPairs(number, primeFactors);
				}
				// The loop skips numbers with fewer than two usable pairs or already chosen, and
				// runs until it has found five.
				if (pairs == null || pairs.Length < 2 || Array.IndexOf(numbers, number) != -1) {
					continue;
				}
				numbers[count] = number; pairTables[count] = pairs; Choices().Add(new Core.Choice(number.ToString())); count++;
			}
		}
		/// <summary>
		/// 素因数から、どちらも12以下になる因数の組を生成する。
		/// </summary>
		/// <returns> 因数の組の配列 </returns>
		/// <param name="number"> 因数分解する整数 </param>
		/// <param name="primeFactors"> 整数の素因数のテーブル </param>
		private static Core2.FactorPair[] BuildPairs(int number, int[] primeFactors) { var pairs = new List<Core2.FactorPair>(); var previous = 1;
			var accumulated = 0; foreach (var prime in primeFactors) {
				int factor;
				// The factor is the prime itself at its first occurrence. For repeats, accumulated
				// restarts at 1, so the second occurrence gives the prime again and later
				// occurrences give the running product. For 30 with primes 2, 3, 5, the pair
				// (2,15) is dropped and (3,10) and (5,6) are kept.
				if (previous != prime) {
					accumulated = 1; factor = prime;
				}
				else {
					accumulated *= prime; factor = accumulated;
				}
				var pair = new Core2.FactorPair();
				pair.FirstFactor = factor; pair.SecondFactor = number / factor;
				pair.Product = number;
				if (pair.SecondFactor <= 12 && pair.FirstFactor <= 12 && !pairs.Contains(pair)) {
					pairs.Add(pair);
				}
				previous = prime;
			}
			return pairs.ToArray();
		}
		/// <summary>
		/// The level comes from range.GetLevel(), not from the level argument.
		/// </summary>
		public override void SetValue(int level) { SetCorrectIndex(levelValues[range.GetLevel()]); var answer = new NumberWords.ChoiceAnswer(); var attempts = 0;
			answer.Index(tableSelector.Pick()); var pairs = pairTables[answer.Index()];
			Core2.FactorPair pair;
			do {
				pair = Core2.RandomUtil.RandomItem(pairs);
				attempts++;
				// After ten draws that all hit history, a number different from the current one is
				// picked and its pairs are tried instead, and attempts starts again at 0.
				if (attempts > 10) {
					attempts = 0; var previousIndex = answer.Index();
					while (previousIndex == answer.Index()) {
						answer.Index(tableSelector.Pick());
					}
					pairs = pairTables[answer.Index()];
				}
			}
			while (history.Contains(pair)); history.Add(pair);
			if (Core2.RandomUtil.NextBool()) {
				answer.Content(FormatFactorTitle(pair.FirstFactor, pair.SecondFactor));
			}
			else {
				answer.Content(FormatFactorTitle(pair.SecondFactor, pair.FirstFactor));
			}
			SetModel(answer); }
		/// <summary>
		/// 問題文を生成する。
		/// </summary>
		/// <returns> 生成した問題の文字列 </returns>
		/// <param name="firstFactor"> 因数の一方 </param>
		/// <param name="secondFactor"> 因数のもう一方 </param>
		[Core2.MethodMarker]protected virtual string FormatFactorTitle(int firstFactor, int secondFactor) {
			return String.Format(App.Strings.StringTable.lq(), firstFactor, secondFactor);
		}
	}
}
