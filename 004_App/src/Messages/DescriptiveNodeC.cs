/*
 * Gives CompareLevel its Parent and RightLabel texts from StringTable.mH() and mh().
 */
namespace Messages
{
    using App.Strings;
    using Exercises3;

    internal class DescriptiveNodeC: CompareLevel
    {
        protected override string Parent()
        {
            return StringTable.mH();
        }

        protected override string RightLabel()
        {
            return StringTable.mh();
        }
    }
}
