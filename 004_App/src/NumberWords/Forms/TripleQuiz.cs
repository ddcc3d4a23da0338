/*
 * Builds the PlaceValueTask text by describing three place digits and filling the descriptions
 * into one template in the order boxA, boxB, boxC.
 */
using System;
using App.Strings;

namespace NumberWords.Forms {
	internal class TripleQuiz : Quiz.PlaceValueTask
	{
		protected override string FormatPlaceText(Quiz.PlaceValueTask.PlaceDigit boxA, Quiz.PlaceValueTask.PlaceDigit boxB, Quiz.PlaceValueTask.PlaceDigit boxC)
		{
			return String.Format(StringTable.lQ(), this.Describe(boxA), this.Describe(boxB), this.Describe(boxC));
		}

		/// <summary>
		/// Appends a suffix chosen by digit kind to the digit value; any kind other than units,
		/// tens or hundreds throws ArgumentOutOfRangeException.
		/// </summary>
		private string Describe(Quiz.PlaceValueTask.PlaceDigit item)
		{
			switch (item.digitKind) {
			case Quiz.PlaceValueTask.DigitKind.Units:
				return item.digitValue + StringTable.sJ();
			case Quiz.PlaceValueTask.DigitKind.Tens:
				return item.digitValue + StringTable.sj();
			case Quiz.PlaceValueTask.DigitKind.Hundreds:
				return item.digitValue + StringTable.sK();
			default:
				throw new ArgumentOutOfRangeException("item");
			}
		}
	}
}
