/*
 * Named with the same string as RatioCatalog; Resolve returns a new item for Active, Paused or
 * Completed and throws LookupException otherwise, matching PairPhraseCatalog's phase-to-base
 * layout on the same factory base.
 */
using App.Strings;
using Core;
using Exercises3;
using Core2;

namespace DecimalQuizzes
{
    internal class RatioWordTable : ExtendedQuizFactory
    {
        public RatioWordTable()
        {
            this.name = StringTable.Sr();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Active:
                    return new RatioWordBlank();
                case Phase.Paused:
                    return new RatioWordFormatter();
                case Phase.Completed:
                    return new RatioWordUnit();
                default:
                    throw new LookupException(p);
            }
        }
    }
}
