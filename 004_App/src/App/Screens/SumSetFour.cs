/*
 * SteppedNumberSeries subclass whose constructor only sets the category string.
 */
namespace App.Screens {
	internal class SumSetFour : Exercises2.SteppedNumberSeries {
		public SumSetFour() { category = App.Strings.StringTable.Zm(); }
	}
}
