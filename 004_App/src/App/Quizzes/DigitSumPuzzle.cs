/*
 * Builds fill-in sums in which two adjacent digits of the total are hidden and the player picks
 * the two-digit number that fills them. The constructor draws three or four distinct numbers from
 * 20 to 99 and stores their digits in digitPairs. It adds one item per number with its own
 * pattern, so item i matches digitPairs[i]. SetValue picks a pair, builds a total with that pair
 * at a random position and splits the total into two addends with the level's digit counts. It
 * then writes the question text with the hidden digits shown as boxes.
 */
using System;
using System.Linq;
using System.Text;

namespace App.Quizzes { /// <summary> 和の数字の穴埋めクラス </summary>
	internal class DigitSumPuzzle : Game.CoreNestedSelector, Core2.ICounter { /// <summary> 問題の候補 </summary>
		private readonly int[][] digitPairs;
		/// <summary> 難易度ごとの第1項の桁数 </summary>
		private readonly int[] firstDigitCounts = new int[] {
			3, 4, 4
		};
		/// <summary> 難易度ごとの第2項の桁数 </summary>
		private readonly int[] secondDigitCounts = new int[] {
			2, 3, 4
		};
		/// <summary> 問題の候補用インデックス </summary>
		private readonly Core2.WeightedSelector pairSelector;
		public DigitSumPuzzle() {
			category = App.Strings.StringTable.xb(); leafName = App.Strings.StringTable.xC();
			// Next excludes 5, so count is 3 or 4.
			var count = Core2.RandomUtil.GetRandom().Next(3, 5);
			pairSelector = new Core2.WeightedSelector(count);
			digitPairs = new int[count][];
			for (var index = 0; index < count; index++) {
				// The value -1 keeps unfilled rows from matching a drawn pair in the duplicate
				// check.
				digitPairs[index] = new int[] {
					-1,
					-1
				};
			}
			var patterns = Core2.ActionPicker.PickPatterns(count);
			for (var current = 0; current < count; current++) { while (true) {
					var number = Core2.RandomUtil.GetRandom().Next(20, 100);
					digitPairs[current][0] = number / 10;
					digitPairs[current][1] = number % 10;
					// The count includes the current row itself, so a count above one means
					// another row holds the same digits, and the number is redrawn.
					if (digitPairs.Where(delegate(int[] other) { return other[0] == digitPairs[current][0] &&
					other[1] == digitPairs[current][1];
					})
					.Count() > 1) {
						continue;
					}
				Items().Add(new Core2.ActionItem(digitPairs[current][0].ToString() + digitPairs[current][1].ToString(), patterns[current])); break; }
			}
		}
		public override void SetValue(int level) {
			var pairIndex = pairSelector.Pick(); var pair = digitPairs[pairIndex]; var firstDigits = firstDigitCounts[level]; var secondDigits = secondDigitCounts[level]; var length = Math.Max(firstDigits, secondDigits);
			// The hidden window starts at 0 to length - 2. At level 0 the length is max(3, 2) = 3,
			// so the window starts at 0 or 1.
			var start = Core2.RandomUtil.GetRandom().Next(0, length - 2 + 1);
			var sum = 0; for (var position = 0; position < length; position++) {
				int digit;
				if (position < start || position >= start + 2) {
					if (position == 0) {
						// A leading digit outside the window is 2 to 9 so the total keeps its full
						// length. Window digits come from the pair, whose tens digit is at least
						// 2.
						digit = Core2.RandomUtil.GetRandom().Next(2, 10);
					}
					else {
						digit = Core2.RandomUtil.GetRandom().Next(0, 10);
					}
				}
				else {
					digit = pair[position - start];
				} sum += (int) Math.Pow(10, length - position - 1) * digit;
			}
			int first, second; if (firstDigits < secondDigits) {
				do {
					var upper = Math.Min(sum, (int) Math.Pow(10, firstDigits)); var lower = Core2.RandomUtil.GetRandom().Next((int) Math.Pow(10, firstDigits - 1), upper);
					first = Core2.RandomUtil.GetRandom().Next(lower, upper); second = sum - first;
				}
				while (Core2.RandomUtil.CountDigits(second) != secondDigits || second < 0);
			}
			else {
				do {
					// Second takes a random value between a random lower bound and upper - 1,
					// first takes the rest, and the draw repeats until first has the level's digit
					// count. For example, total 547 at level 0 gives upper = min(547, 100) = 100,
					// and second 63 gives first 484.
					var upper = Math.Min(sum, (int) Math.Pow(10, secondDigits)); var lower = Core2.RandomUtil.GetRandom().Next((int) Math.Pow(10, secondDigits - 1), upper); second = Core2.RandomUtil.GetRandom().Next(lower, upper);
					first = sum - second;
				}
				while (Core2.RandomUtil.CountDigits(first) != firstDigits || first < 0);
			}
			int[] digits = Core2.RandomUtil.ToDigits(sum); var text = new StringBuilder(); text.Append(first).Append(App.Strings.StringTable.HP()).Append(second).Append(App.Strings.StringTable.Text333());
			for (int index = 0; index < length; index++) {
				if (index < start || index >= start + 2) {
					text.Append(digits[index]);
				}
				else {
					text.Append('▢');
				}
			}
			// The answer pattern is the pattern of the chosen pair's item. It lines up because the
			// items were added in the same order as digitPairs.
			var content = new NumberWords.ActionContent(); content.Action(Items()[pairIndex].Action()); content.Content(text.ToString()); SetModel(content);
		}
	}
}
