/*
 * DecimalPairQuiz subclass whose constructor only sets the category string.
 */
namespace App.Screens {
	internal class ProductSetTwo : Exercises.DecimalPairQuiz {
		public ProductSetTwo() { category = App.Strings.StringTable.Zj(); }
	}
}
