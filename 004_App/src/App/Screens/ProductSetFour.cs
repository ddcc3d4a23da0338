/*
 * ComplementExercise2 subclass whose constructor only sets the category string.
 */
namespace App.Screens {
	internal class ProductSetFour : Exercises.ComplementExercise2 {
		public ProductSetFour() { Category = App.Strings.StringTable.ZK(); }
	}
}
