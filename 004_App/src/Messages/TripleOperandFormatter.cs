/*
 * Builds PlaceValueTask's text from three place digits: each is rendered as its value plus a
 * suffix for its place, and then all three go into the StringTable.lQ() format.
 */
namespace Messages
{
    using App.Strings;
    using Quiz;
    using System;

    internal class TripleOperandFormatter: PlaceValueTask
    {
        protected override string FormatPlaceText(PlaceDigit first, PlaceDigit second, PlaceDigit third)
        {
            return string.Format(StringTable.lQ(), this.FormatDigit(first), this.FormatDigit(second), this.FormatDigit(third));
        }

        private string FormatDigit(PlaceDigit digit)
        {
            switch (digit.digitKind)
            {
                case DigitKind.Units:
                    return digit.digitValue + StringTable.of();
                case DigitKind.Tens:
                    return digit.digitValue + StringTable.oF();
                case DigitKind.Hundreds:
                    return digit.digitValue + StringTable.sU();
                default:
                    // Any DigitKind other than Units, Tens or Hundreds is rejected with
                    // ArgumentOutOfRangeException.
                    throw new ArgumentOutOfRangeException("digit");
            }
        }
    }
}
