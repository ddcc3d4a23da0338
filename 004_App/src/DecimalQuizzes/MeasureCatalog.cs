/*
 * Sets its name from the string table; Resolve creates a new item each call for the Failed, Exited
 * or Resumed phase, and throws LookupException naming any other phase.
 */
using App.Strings;
using Core;
using Exercises3;
using Core2;

namespace DecimalQuizzes
{
    internal class MeasureCatalog : AdvancedExerciseFactory
    {
        public MeasureCatalog()
        {
            this.name = StringTable.SQ();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Failed:
                    return new MeasureLabel();
                case Phase.Exited:
                    return new MeasureBlank();
                case Phase.Resumed:
                    return new MeasureUnit();
                default:
                    throw new LookupException(p);
            }
        }
    }
}
