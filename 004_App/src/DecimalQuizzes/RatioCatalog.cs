/*
 * Shares its string-table name with RatioWordCatalog and RatioWordTable; Resolve returns a new
 * item for Resumed, Paused or Failed and throws LookupException for every other phase.
 */
using App.Strings;
using Core;
using Exercises3;
using Core2;

namespace DecimalQuizzes
{
    internal class RatioCatalog : DifficultyFactory
    {
        public RatioCatalog()
        {
            this.name = StringTable.Sr();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Resumed:
                    return new RatioUnit();
                case Phase.Paused:
                    return new RatioFormatter();
                case Phase.Failed:
                    return new RatioLabel();
                default:
                    throw new LookupException(p);
            }
        }
    }
}
