/*
 * DecimalQuiz subclass whose constructor only sets the category string.
 */
namespace App.Screens {
	internal class ProductSetOne : Exercises.DecimalQuiz {
		public ProductSetOne() { category = App.Strings.StringTable.ZJ(); }
	}
}
