/*
 * Named from the same string as PhraseCatalog; Resolve returns a fresh item for Active, Paused or
 * Completed and throws LookupException otherwise, with the same phase-to-base layout as
 * RatioWordTable.
 */
using App.Strings;
using Core;
using Core2;
using Exercises3;

namespace Localization.Phrases
{
    internal class PairPhraseCatalog : ExtendedQuizFactory
    {
        public PairPhraseCatalog()
        {
            this.name = StringTable.rS();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Active:
                    return new ZeroPhraseFormatter();
                case Phase.Paused:
                    return new PairPhraseFormatter();
                case Phase.Completed:
                    return new ZeroPhraseFormatterPlural();
                default:
                    throw new LookupException(p);
            }
        }
    }
}
