/*
 * Builds comparisons between two four-digit expressions, each a sum or a difference that evaluates
 * to a drawn value. The constructor adds three choices with values 0, 1 and 2, matching the
 * relation indexes. SetValue picks a layout and a relation, draws the two values to fit the
 * relation and writes each side with AppendSum or AppendDifference. It then fills a new
 * TweenSettings model with the text and the relation.
 */
using System.Text;

namespace App.Quizzes { /// <summary> 式の大小比較クラス </summary>
	internal class RangeSumPuzzle : Game.ExerciseBase { /// <summary> 左辺が大きいことを表すインデックス </summary>
		private readonly int leftLargerIndex = 0;
		/// <summary> 右辺が大きいことを表すインデックス </summary>
		private readonly int rightLargerIndex = 2;
		/// <summary> 大小関係を決めているインデックス </summary>
		private readonly Core2.WeightedSelector relationSelector;
		/// <summary> 問題文の構成を決めているインデックス </summary>
		private readonly Core2.WeightedSelector layoutSelector;
		public RangeSumPuzzle() {
			Category = App.Strings.StringTable.xc(); Title2 = App.Strings.StringTable.xD(); Pacer = new Core2.AdaptiveLevel(Stage, Tier); ((Core2.ChoiceGroup)this).Choices().Add(new Core2.Choice(App.Strings.StringTable.LQ(), 0)); ((Core2.ChoiceGroup)this).Choices().Add(new Core2.Choice(App.Strings.StringTable.LR(), 1));
			((Core2.ChoiceGroup)this).Choices().Add(new Core2.Choice(App.Strings.StringTable.Lq(), 2)); leftLargerIndex = 0; rightLargerIndex = 2; relationSelector = new Core2.WeightedSelector(3);
			layoutSelector = new Core2.WeightedSelector(4);
		}
		/// <summary>
		/// Layout 0 to 3 sets both sides: 0 is sum vs sum, 1 is sum vs difference, 2 is difference
		/// vs sum, and 3 is difference vs difference.
		/// </summary>
		public override void SetValue(int level) { var layout = layoutSelector.Pick(); var leftIsSum = layout / 2 == 0; var rightIsSum = layout % 2 == 0; var relation = relationSelector.Pick(); int left; int right;
			if (relation == rightLargerIndex) {
				// Right is 3000 to 7999 and left is 2000 to right - 1, so left is smaller.
				// Relation 1 takes the last branch, where both sides are equal.
				right = Core2.RandomUtil.GetRandom().Next(3000, 8000);
				left = Core2.RandomUtil.GetRandom().Next(2000, right);
			}
			else if (relation == leftLargerIndex) {
				left = Core2.RandomUtil.GetRandom().Next(3000, 8000);
				right = Core2.RandomUtil.GetRandom().Next(2000, left);
			}
			else {
				left = right = Core2.RandomUtil.GetRandom().Next(2000, 8000);
			} var text = new StringBuilder(); if (leftIsSum) {
				AppendSum(left, text);
			}
			else {
				AppendDifference(left, text);
			}
			text.Append(App.Strings.StringTable.xd()); if (rightIsSum) {
				AppendSum(right, text);
			}
			else {
				AppendDifference(right, text);
			} SetModel(new NumberWords.TweenSettings()); ((NumberWords.Stopwatch<NumberWords.TweenSettings>)this).Model().Content(text.ToString()); ((NumberWords.Stopwatch<NumberWords.TweenSettings>)this).Model().Duration(relation); ((NumberWords.Stopwatch<NumberWords.TweenSettings>)this).Model().Ease(Deck.Next()); ((NumberWords.Stopwatch<NumberWords.TweenSettings>)this).Model().Delay(Pool.Pick()); ((NumberWords.Stopwatch<NumberWords.TweenSettings>)this).Model().Scale(ComputeWeight(level)); SetMaximum(Game.ExerciseBase.Model(level)); }
		/// <summary>
		/// First is 1000 to total - 1001, so both terms are at least 1000; for example, total 5000
		/// might give 2300+2700.
		/// </summary>
		private static void AppendSum(int total, StringBuilder text) { int first = Core2.RandomUtil.GetRandom().Next(1000, total - 1000); var second = total - first; text.Append(first).Append('+').Append(second); }
		/// <summary>
		/// First is total + 1000 to 9999, so the subtracted term is at least 1000 and first stays
		/// at four digits; for example, 5000 might give 7200-2200.
		/// </summary>
		private static void AppendDifference(int total, StringBuilder text) { int first = Core2.RandomUtil.GetRandom().Next(total + 1000, 10000); var second = first - total; text.Append(first).Append('-').Append(second); }
	}
}
