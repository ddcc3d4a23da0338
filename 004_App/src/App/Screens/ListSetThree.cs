/*
 * FractionQuiz subclass that sets the category and title strings and returns the levels 3, 4, 8
 * from DefaultLevels.
 */
namespace App.Screens {
	internal class ListSetThree : App.Quizzes.FractionQuiz {
		public ListSetThree() { Category = App.Strings.StringTable.ZQ(); Title4 = App.Strings.StringTable.Zq(); }
		protected override int[] DefaultLevels() {
			return new int[] { 3, 4, 8 };
		}
	}
}
