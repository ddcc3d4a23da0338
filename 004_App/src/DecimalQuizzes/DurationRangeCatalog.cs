/*
 * Takes its name from the string table; Resolve maps Failed, Paused and Active to new instances of
 * three formatters, built afresh on each call, and throws LookupException for any other phase.
 */
using App.Strings;
using Core;
using Quiz;
using Core2;

namespace DecimalQuizzes
{
    internal class DurationRangeCatalog : ModeFactory
    {
        public DurationRangeCatalog()
        {
            this.name = StringTable.Sk();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Failed:
                    return new DurationTripleFormatter();
                case Phase.Paused:
                    return new DurationPairFormatter();
                case Phase.Active:
                    return new DurationRangeFormatter();
                default:
                    throw new LookupException(p);
            }
        }
    }
}
