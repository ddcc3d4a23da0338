/*
 * Names itself with StringTable.TB() and resolves Resumed, Failed and Completed to new formatter
 * instances; every other phase throws LookupException with that phase. Each call builds a fresh
 * object.
 */
namespace Localization2
{
    using Core;
    using Core2;
    using Quiz;

    internal class ClaimFactory: ReversedTrialFactory
    {
        public ClaimFactory()
        {
            this.name = App.Strings.StringTable.TB();
        }

        public override ITimedItem Resolve(Phase phase)
        {
            switch (phase)
            {
                case Phase.Resumed:
                    return new IntPairFormatterA();
                case Phase.Failed:
                    return new IntTripleLabelFormatter();
                case Phase.Completed:
                    return new IntTripleFormatterA();
                default:
                    throw new LookupException(phase);
            }
        }
    }
}
