/*
 * Uses the same string-table name as RatioCatalog; Resolve creates a fresh item for Active,
 * Completed or Exited on every call and throws LookupException naming any other phase.
 */
using App.Strings;
using Core;
using Exercises3;
using Core2;

namespace DecimalQuizzes
{
    internal class RatioWordCatalog : BasicQuizFactory
    {
        public RatioWordCatalog()
        {
            this.name = StringTable.Sr();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Active:
                    return new RatioBlank();
                case Phase.Completed:
                    return new RatioWordLabel();
                case Phase.Exited:
                    return new RatioSuffix();
                default:
                    throw new LookupException(p);
            }
        }
    }
}
