/*
 * Fills three integers into one string-table template per question and supplies intro and outro
 * texts, the same two strings several label classes here return.
 */
using App.Strings;
using Exercises3;

namespace DecimalQuizzes
{
    internal class DurationTripleFormatter : ProductQuizWithHints
    {
        protected override string FormatQuestion(int p, int q, int r)
        {
            return string.Format(StringTable.QC(), p, q, r);
        }

        protected override string GetIntro()
        {
            return StringTable.Lt();
        }

        protected override string GetOutro()
        {
            return StringTable.LU();
        }
    }
}
