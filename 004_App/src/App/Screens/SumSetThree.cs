/*
 * UnitWordProblem subclass whose constructor only sets the category string.
 */
namespace App.Screens {
	internal class SumSetThree : Exercises2.UnitWordProblem {
		public SumSetThree() { category = App.Strings.StringTable.ZM(); }
	}
}
