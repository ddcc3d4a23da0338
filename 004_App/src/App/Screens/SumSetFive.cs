/*
 * DigitPlacementProblem subclass whose constructor only sets the category string.
 */
namespace App.Screens {
	internal class SumSetFive : Exercises2.DigitPlacementProblem {
		public SumSetFive() { category = App.Strings.StringTable.ZN(); }
	}
}
