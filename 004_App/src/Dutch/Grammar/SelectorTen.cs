/*
 * Maps a Phase to a newly built exercise. Completed builds EmptyEntryTwentySix, Resumed builds
 * EmptyEntryTwentySeven and Exited builds EmptyEntryTwentyFive, and the factory name is entry
 * Text1703.
 */
namespace Dutch.Grammar
{
    using Core;
    using Core2;
    using App.Strings;
    using Exercises3;

    internal class SelectorTen : ExerciseFactory
    {
        public SelectorTen()
        {
            base.name = StringTable.Text1703();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Completed:
                    return new EmptyEntryTwentySix();

                case Phase.Resumed:
                    return new EmptyEntryTwentySeven();

                case Phase.Exited:
                    return new EmptyEntryTwentyFive();
            }
            // Active, Paused, Failed and any other Phase not listed above raise LookupException.
            throw new LookupException(p);
        }
    }
}
