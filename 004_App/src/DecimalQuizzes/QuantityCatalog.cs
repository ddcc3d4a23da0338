/*
 * Reads its name from the string table; Resolve maps Active, Completed and Failed to a new
 * instance each call and throws LookupException, passing it the phase, for any other value.
 */
using App.Strings;
using Core;
using Exercises3;
using Core2;

namespace DecimalQuizzes
{
    internal class QuantityCatalog : ExerciseFactory2
    {
        public QuantityCatalog()
        {
            this.name = StringTable.So();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Active:
                    return new QuantityFormatter();
                case Phase.Completed:
                    return new QuantityUnit();
                case Phase.Failed:
                    return new QuantityLabel();
                default:
                    throw new LookupException(p);
            }
        }
    }
}
