/*
 * Takes its name from the string table; Resolve maps Active, Paused and Resumed to new instances
 * on every call and throws LookupException carrying any other phase.
 */
using App.Strings;
using Core;
using Quiz;
using Core2;

namespace Localization.Phrases
{
    internal class TimeUnitCatalog : ScaleLessonFactory
    {
        public TimeUnitCatalog()
        {
            this.name = StringTable.ry();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Active:
                    return new BlankFormatterC();
                case Phase.Paused:
                    return new BlankFormatterD();
                case Phase.Resumed:
                    return new TimeUnitFormatter();
                default:
                    throw new LookupException(p);
            }
        }
    }
}
