/*
 * Sets its name from the string table; Resolve builds a new formatter each call for the Paused,
 * Exited or Failed phase and throws LookupException with the phase otherwise.
 */
using App.Strings;
using Core;
using Quiz;
using Core2;

namespace Localization.Phrases
{
    internal class ScalePhraseCatalog : QuizFactory
    {
        public ScalePhraseCatalog()
        {
            this.name = StringTable.rx();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Paused:
                    return new ScalePhraseFormatter();
                case Phase.Exited:
                    return new RangePhraseFormatter();
                case Phase.Failed:
                    return new ScaleSuffixFormatter();
                default:
                    throw new LookupException(p);
            }
        }
    }
}
