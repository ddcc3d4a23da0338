/*
 * Named from the string table; Resolve creates a new formatter for the Paused, Resumed or
 * Completed phase on every call and throws LookupException with the phase for any other value.
 */
using App.Strings;
using Quiz;
using Core;
using Core2;

namespace Localization.Phrases
{
    internal class DecimalPhraseCatalog : ProblemFactory
    {
        public DecimalPhraseCatalog()
        {
            this.name = StringTable.rU();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Paused:
                    return new DecimalPairFormatter();
                case Phase.Resumed:
                    return new IntegerPairFormatter();
                case Phase.Completed:
                    return new DecimalTripleFormatter();
                default:
                    throw new LookupException(p);
            }
        }
    }
}
