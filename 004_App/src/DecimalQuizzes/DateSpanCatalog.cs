/*
 * Named from the string table; Resolve returns a new item for the Paused, Exited or Active phase
 * and throws LookupException for the rest. Two of its items come from the Localization.Phrases
 * namespace.
 */
using App.Strings;
using Core;
using Quiz;
using Localization.Phrases;
using Core2;

namespace DecimalQuizzes
{
    internal class DateSpanCatalog : TaskFactory
    {
        public DateSpanCatalog()
        {
            this.name = StringTable.SJ();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Paused:
                    return new DateSpanLabelFormatter();
                case Phase.Exited:
                    return new DateSpanFormatter();
                case Phase.Active:
                    return new ShortFormBlank();
                default:
                    throw new LookupException(p);
            }
        }
    }
}
