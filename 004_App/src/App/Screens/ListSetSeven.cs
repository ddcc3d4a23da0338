/*
 * TableChoiceQuiz subclass that sets the category and leaf name strings and gives the inherited
 * factors the table 3, 4, 8.
 */
namespace App.Screens {
	internal class ListSetSeven : App.Quizzes.TableChoiceQuiz {
		public ListSetSeven() { category = App.Strings.StringTable.ZU(); leafName = App.Strings.StringTable.Zu();
			factors = new int[] { 3, 4, 8 };
		}
	}
}
