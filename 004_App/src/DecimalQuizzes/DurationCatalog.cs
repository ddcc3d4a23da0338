/*
 * Reads its name from the string table; Resolve creates a new item per call for the Failed, Exited
 * or Completed phase, and any other phase makes it throw LookupException.
 */
using App.Strings;
using Core;
using Quiz;
using Core2;

namespace DecimalQuizzes
{
    internal class DurationCatalog : SessionFactory
    {
        public DurationCatalog()
        {
            this.name = StringTable.Sj();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Failed:
                    return new DurationLabel();
                case Phase.Exited:
                    return new DateSpanBlank();
                case Phase.Completed:
                    return new DateSpanUnit();
                default:
                    throw new LookupException(p);
            }
        }
    }
}
