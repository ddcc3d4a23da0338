/*
 * Sets its display name from the string table, then Resolve builds a new item for the Active,
 * Resumed or Paused phase on every call; each other phase throws LookupException with that phase.
 */
using App.Strings;
using Core;
using Exercises3;
using Core2;

namespace DecimalQuizzes
{
    internal class CountCatalog : GroupedPuzzleFactory
    {
        public CountCatalog()
        {
            this.name = StringTable.Sn();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Active:
                    return new CountBlank();
                case Phase.Resumed:
                    return new CountLabel();
                case Phase.Paused:
                    return new CountFormatter();
                default:
                    throw new LookupException(p);
            }
        }
    }
}
