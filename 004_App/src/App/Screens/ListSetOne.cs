/*
 * MultiplicationQuiz subclass that sets the category and leaf name strings and returns 3, 4, 8
 * from Factors.
 */
namespace App.Screens {
	internal class ListSetOne : App.Quizzes.MultiplicationQuiz {
		public ListSetOne() { category = App.Strings.StringTable.ZO(); leafName = App.Strings.StringTable.Zo(); }
		protected override int[] Factors() {
			return new int[] { 3, 4, 8 };
		}
	}
}
