/*
 * DigitSlotProblem subclass whose constructor only sets the category string.
 */
namespace App.Screens {
	internal class SumSetSix : Exercises2.DigitSlotProblem {
		public SumSetSix() { category = App.Strings.StringTable.Zn(); }
	}
}
