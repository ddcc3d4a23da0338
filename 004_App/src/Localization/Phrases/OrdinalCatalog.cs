/*
 * Named from the string table; Resolve returns a new formatter for the Active, Paused or Completed
 * phase on each call and throws LookupException naming any other phase.
 */
using App.Strings;
using Core;
using Quiz;
using Core2;

namespace Localization.Phrases
{
    internal class OrdinalCatalog : TrialFactory
    {
        public OrdinalCatalog()
        {
            this.name = StringTable.SD();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Active:
                    return new OrdinalFormatter();
                case Phase.Paused:
                    return new OrdinalWordFormatter();
                case Phase.Completed:
                    return new OrdinalSuffixFormatter();
                default:
                    throw new LookupException(p);
            }
        }
    }
}
