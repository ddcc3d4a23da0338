/*
 * Maps a Phase to a newly built quiz. Paused builds DecimalPairFormatter, Resumed builds
 * PairFormatterPlain and Completed builds DecimalTripleFormatter, and the factory name is entry
 * Text1692.
 */
namespace Dutch.Wording
{
    using Core;
    using Core2;
    using App.Strings;
    using Quiz;

    internal class DecimalSelector : ProblemFactory
    {
        public DecimalSelector()
        {
            base.name = StringTable.Text1692();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Paused:
                    return new DecimalPairFormatter();

                case Phase.Resumed:
                    return new PairFormatterPlain();

                case Phase.Completed:
                    return new DecimalTripleFormatter();
            }
            // Active, Failed, Exited and any other Phase not listed above raise LookupException.
            throw new LookupException(p);
        }
    }
}
