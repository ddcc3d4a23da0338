/*
 * ChoiceSetQuiz subclass that sets the category and leaf name strings and gives the inherited
 * factors the table 3, 4, 8.
 */
namespace App.Screens {
	internal class ListSetEight : App.Quizzes.ChoiceSetQuiz {
		public ListSetEight() { category = App.Strings.StringTable.ZV(); leafName = App.Strings.StringTable.Zv();
			factors = new int[] { 3, 4, 8 };
		}
	}
}
