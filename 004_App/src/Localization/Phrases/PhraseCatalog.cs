/*
 * Shares its name string with PairPhraseCatalog; Resolve creates a new item for Active, Completed
 * or Exited on every call and throws LookupException for any other phase.
 */
using App.Strings;
using Core2;
using Core;
using Exercises3;

namespace Localization.Phrases
{
    internal class PhraseCatalog : BasicQuizFactory
    {
        public PhraseCatalog()
        {
            this.name = StringTable.rS();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Active:
                    return new Leaf47();
                case Phase.Completed:
                    return new SingularPhraseFormatter();
                case Phase.Exited:
                    return new Leaf48();
                default:
                    throw new LookupException(p);
            }
        }
    }
}
