/*
 * Takes its name from the string table; Resolve returns a fresh item for Resumed, Failed or
 * Completed, and throws LookupException carrying the phase when given any other one.
 */
using App.Strings;
using Core;
using Quiz;
using Core2;

namespace Localization.Phrases
{
    internal class GenderCatalog : ReversedTrialFactory
    {
        public GenderCatalog()
        {
            this.name = StringTable.Sd();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Resumed:
                    return new GenderBlankFormatter();
                case Phase.Failed:
                    return new GenderLabelFormatter();
                case Phase.Completed:
                    return new OrdinalLabelFormatter();
                default:
                    throw new LookupException(p);
            }
        }
    }
}
