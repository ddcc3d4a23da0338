/*
 * MultiplicationSetQuiz subclass that sets the category and leaf name strings and returns 3, 4, 8
 * from Tables.
 */
namespace App.Screens {
	internal class ListSetTwo : App.Quizzes.MultiplicationSetQuiz {
		public ListSetTwo() { category = App.Strings.StringTable.ZP(); leafName = App.Strings.StringTable.Zp(); }
		protected override int[] Tables() {
			return new int[] { 3, 4, 8 };
		}
	}
}
