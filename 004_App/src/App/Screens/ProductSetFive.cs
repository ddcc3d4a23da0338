/*
 * LargeNumberPairExercise subclass whose constructor only sets the category string.
 */
namespace App.Screens {
	internal class ProductSetFive : Exercises.LargeNumberPairExercise {
		public ProductSetFive() { category = App.Strings.StringTable.Zk(); }
	}
}
