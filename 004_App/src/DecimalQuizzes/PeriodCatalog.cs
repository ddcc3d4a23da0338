/*
 * Gets its name from the string table; Resolve builds a new item on each call for the Completed,
 * Resumed or Exited phase, and any other phase throws LookupException.
 */
using App.Strings;
using Core;
using Exercises3;
using Core2;

namespace DecimalQuizzes
{
    internal class PeriodCatalog : ExerciseFactory
    {
        public PeriodCatalog()
        {
            this.name = StringTable.SL();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Completed:
                    return new DurationUnitFormatter();
                case Phase.Resumed:
                    return new PeriodBlank();
                case Phase.Exited:
                    return new DurationUnitBlank();
                default:
                    throw new LookupException(p);
            }
        }
    }
}
