/*
 * TableQuiz subclass that sets the category and leaf name strings and assigns factors 3, 4, 8.
 */
namespace App.Screens {
	internal class ListSetSix : App.Quizzes.TableQuiz {
		public ListSetSix() { category = App.Strings.StringTable.ZT(); leafName = App.Strings.StringTable.Zt();
			factors = new int[] { 3, 4, 8 };
		}
	}
}
