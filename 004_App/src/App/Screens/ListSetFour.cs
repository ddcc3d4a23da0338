/*
 * FactorQuiz subclass that sets the category and leaf name strings and returns 3, 4, 8 from
 * SourceNumbers.
 */
namespace App.Screens {
	internal class ListSetFour : App.Quizzes.FactorQuiz {
		public ListSetFour() { category = App.Strings.StringTable.ZR(); leafName = App.Strings.StringTable.Zr(); }
		protected override int[] SourceNumbers() {
			return new int[] { 3, 4, 8 };
		}
	}
}
