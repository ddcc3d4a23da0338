/*
 * Maps a Phase to a newly built exercise. Failed builds EmptyEntryThirtyFour, Exited builds
 * EmptyEntryThirtyTwo and Resumed builds EmptyEntryThirtyThree, and the factory name is entry
 * Text1709.
 */
namespace Dutch.Grammar
{
    using Core;
    using Core2;
    using App.Strings;
    using Exercises3;

    internal class SelectorThirteen : AdvancedExerciseFactory
    {
        public SelectorThirteen()
        {
            base.name = StringTable.Text1709();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Failed:
                    return new EmptyEntryThirtyFour();

                case Phase.Exited:
                    return new EmptyEntryThirtyTwo();

                case Phase.Resumed:
                    return new EmptyEntryThirtyThree();
            }
            // Active, Paused, Completed and any other Phase not listed above raise
            // LookupException.
            throw new LookupException(p);
        }
    }
}
