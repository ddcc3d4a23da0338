/*
 * Named by StringTable.Td(). Failed gives TripleFormatterE, Exited PairFormatterC and Completed
 * TripleFormatterD, each new per call; every other phase throws LookupException carrying that
 * phase.
 */
namespace Messages
{
    using Core;
    using Core2;
    using Quiz;

    internal class ContentFactory: SessionFactory
    {
        public ContentFactory()
        {
            this.name = App.Strings.StringTable.Td();
        }

        public override ITimedItem Resolve(Phase phase)
        {
            switch (phase)
            {
                case Phase.Failed:
                    return new TripleFormatterE();
                case Phase.Exited:
                    return new PairFormatterC();
                case Phase.Completed:
                    return new TripleFormatterD();
                default:
                    throw new LookupException(phase);
            }
        }
    }
}
