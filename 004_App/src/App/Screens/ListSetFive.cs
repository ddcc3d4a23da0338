/*
 * RatioQuiz subclass that sets the category and title strings and returns 3, 4, 8 from
 * DefaultLevels.
 */
namespace App.Screens {
	internal class ListSetFive : App.Quizzes.RatioQuiz {
		public ListSetFive() { Category = App.Strings.StringTable.ZS(); Title4 = App.Strings.StringTable.Zs(); }
		protected override int[] DefaultLevels() {
			return new int[] { 3, 4, 8 };
		}
	}
}
