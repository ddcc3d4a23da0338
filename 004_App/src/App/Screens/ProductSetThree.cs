/*
 * DecimalChoiceExercise subclass whose constructor only sets the category string.
 */
namespace App.Screens {
	internal class ProductSetThree : Exercises.DecimalChoiceExercise {
		public ProductSetThree() { Category = App.Strings.StringTable.UF(); }
	}
}
