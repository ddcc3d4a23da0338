/*
 * Gives a CompareLevel its Parent text Text1639 and its right label Text1640, the entries
 * NoArgFormatterFour also uses.
 */
namespace Dutch.Wording
{
    using Core2;
    using Exercises3;

    internal class NoArgFormatterThree : CompareLevel
    {
        protected override string Parent()
        {
            return App.Strings.StringTable.Text1639();
        }

        protected override string RightLabel()
        {
            return App.Strings.StringTable.Text1640();
        }
    }
}
