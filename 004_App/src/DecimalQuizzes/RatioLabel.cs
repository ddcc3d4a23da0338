/*
 * Returns its two label strings straight from the string table for the base level to show.
 */
using App.Strings;
using Exercises3;

namespace DecimalQuizzes
{
    internal class RatioLabel : CompareLevel
    {
        protected override string Parent()
        {
            return StringTable.Lt();
        }

        protected override string RightLabel()
        {
            return StringTable.LU();
        }
    }
}
