/*
 * Writes a three-place number for a PlaceValueTask by turning each PlaceDigit into text and
 * filling slots 0 to 2 of template Text1228 in the order p, q, r.
 */
namespace Dutch.Wording
{
    using App.Strings;
    using Quiz;
    using System;

    internal class GenderFormatter : PlaceValueTask
    {
        protected override string FormatPlaceText(PlaceValueTask.PlaceDigit p, PlaceValueTask.PlaceDigit q, PlaceValueTask.PlaceDigit r)
        {
            return string.Format(StringTable.Text1228(), this.FormatPlace(p), this.FormatPlace(q), this.FormatPlace(r));
        }

        /// <summary>
        /// A digit other than 1 becomes the digit followed by its place suffix, while 1 uses a
        /// standalone entry. Tens with 3 gives "3" plus Text1688, and Tens with 1 gives only
        /// Text1689.
        /// </summary>
        private string FormatPlace(PlaceValueTask.PlaceDigit p)
        {
            switch (p.digitKind)
            {
                case PlaceValueTask.DigitKind.Units:
                    if (p.digitValue != 1)
                    {
                        return (p.digitValue + StringTable.Text1686());
                    }
                    return StringTable.Text1687();

                case PlaceValueTask.DigitKind.Tens:
                    if (p.digitValue != 1)
                    {
                        return (p.digitValue + StringTable.Text1688());
                    }
                    return StringTable.Text1689();

                case PlaceValueTask.DigitKind.Hundreds:
                    if (p.digitValue != 1)
                    {
                        return (p.digitValue + StringTable.Text1690());
                    }
                    return StringTable.Text1691();
            }
            // Any DigitKind besides Units, Tens and Hundreds ends in NotImplementedException.
            throw new NotImplementedException();
        }
    }
}
