/*
 * Builds the place-value text for three digits by spelling each one with FormatPlace and filling
 * the three results, in argument order, into one string-table template.
 */
using App.Strings;
using Quiz;

namespace DecimalQuizzes
{
    internal class DateSpanLabelFormatter : PlaceValueTask
    {
        protected override string FormatPlaceText(PlaceValueTask.PlaceDigit p, PlaceValueTask.PlaceDigit q, PlaceValueTask.PlaceDigit r)
        {
            return string.Format(StringTable.lQ(), this.FormatPlace(p), this.FormatPlace(q), this.FormatPlace(r));
        }

        private string FormatPlace(PlaceValueTask.PlaceDigit p)
        {
            // A digit value other than 1, including 0, is written as the number followed by that
            // place's suffix, so 4 tens gives "4" + SH(); a value of exactly 1 uses the place's
            // own single string with no number. Any digit kind other than units, tens or hundreds
            // throws NotImplementedException.
            switch (p.digitKind)
            {
                case PlaceValueTask.DigitKind.Units:
                    {
                        if (p.digitValue != 1)
                        {
                            return string.Concat(p.digitValue, StringTable.SG());
                        }
                        return StringTable.Sg();
                    }
                case PlaceValueTask.DigitKind.Tens:
                    {
                        if (p.digitValue != 1)
                        {
                            return string.Concat(p.digitValue, StringTable.SH());
                        }
                        return StringTable.Sh();
                    }
                case PlaceValueTask.DigitKind.Hundreds:
                    {
                        if (p.digitValue != 1)
                        {
                            return string.Concat(p.digitValue, StringTable.SI());
                        }
                        return StringTable.Si();
                    }
                default:
                    {
                        throw new System.NotImplementedException();
                    }
            }
        }
    }
}
