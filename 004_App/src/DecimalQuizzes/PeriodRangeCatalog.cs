/*
 * Names itself from the string table; Resolve returns a new item per call for the Resumed, Paused
 * or Failed phase, and throws LookupException carrying the phase for any other value.
 */
using App.Strings;
using Core;
using Exercises3;
using Core2;

namespace DecimalQuizzes
{
    internal class PeriodRangeCatalog : ArithmeticPuzzleFactory
    {
        public PeriodRangeCatalog()
        {
            this.name = StringTable.Sm();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Resumed:
                    return new PeriodRangeBlank();
                case Phase.Paused:
                    return new PeriodRangeFormatter();
                case Phase.Failed:
                    return new PeriodRangeUnit();
                default:
                    throw new LookupException(p);
            }
        }
    }
}
