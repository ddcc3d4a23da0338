/*
 * Uses a string-table name; Resolve returns a fresh item for the Paused, Active or Completed phase
 * and throws LookupException otherwise, and both of its pair formatters share the same two
 * templates.
 */
using App.Strings;
using Core;
using Exercises3;
using Core2;

namespace DecimalQuizzes
{
    internal class PeriodAltCatalog : PuzzleFactory
    {
        public PeriodAltCatalog()
        {
            this.name = StringTable.SM();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Paused:
                    return new PeriodAltPairFormatter();
                case Phase.Active:
                    return new PeriodPairFormatter();
                case Phase.Completed:
                    return new PeriodLabel();
                default:
                    throw new LookupException(p);
            }
        }
    }
}
