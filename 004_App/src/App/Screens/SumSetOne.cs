/*
 * PairProblem subclass whose constructor only sets the category string.
 */
namespace App.Screens {
	internal class SumSetOne : Exercises2.PairProblem {
		public SumSetOne() { Category = App.Strings.StringTable.ZL(); }
	}
}
