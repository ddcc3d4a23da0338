/*
 * SpokenNumberProblem subclass whose constructor only sets the category string.
 */
namespace App.Screens {
	internal class SumSetTwo : Exercises2.SpokenNumberProblem {
		public SumSetTwo() { Category = App.Strings.StringTable.Zl(); }
	}
}
