/*
 * Supplies SumPairQuiz's first and second operand labels from StringTable.mH() and mh().
 */
namespace Messages
{
    using App.Strings;
    using Exercises3;

    internal class DescriptiveNodeD: SumPairQuiz
    {
        protected override string FirstOperandLabel()
        {
            return StringTable.mH();
        }

        protected override string SecondOperandLabel()
        {
            return StringTable.mh();
        }
    }
}
