/*
 * Reads its name from the string table; Resolve maps Active, Paused and Completed to new instances
 * created on each call and throws LookupException with the phase for every other value.
 */
using App.Strings;
using Core;
using Quiz;
using Core2;

namespace Localization.Phrases
{
    internal class LabelPhraseCatalog : MeasurementLessonFactory
    {
        public LabelPhraseCatalog()
        {
            this.name = StringTable.rY();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Active:
                    return new BlankFormatterA();
                case Phase.Paused:
                    return new BlankFormatterB();
                case Phase.Completed:
                    return new LabelFormatterA();
                default:
                    throw new LookupException(p);
            }
        }
    }
}
