/*
 * Sets its name from the string table; Resolve builds a new item for the Failed, Paused or Resumed
 * phase on every call and throws LookupException for any other phase.
 */
using App.Strings;
using Core;
using Quiz;
using Core2;

namespace Localization.Phrases
{
    internal class GenderRangeCatalog : ShuffledTrialFactory
    {
        public GenderRangeCatalog()
        {
            this.name = StringTable.SF();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Failed:
                    return new GenderRangeLabel();
                case Phase.Paused:
                    return new GenderRangeFormatter();
                case Phase.Resumed:
                    return new GenderRangeBlank();
                default:
                    throw new LookupException(p);
            }
        }
    }
}
