/*
 * Maps a Phase to a newly built exercise. Failed builds EmptyEntrySeven, Exited builds
 * EmptyEntryFive and Resumed builds EmptyEntrySix, so callers never share an instance.
 */
namespace Dutch.Formatting
{
    using Core;
    using Core2;
    using Exercises3;

    internal class EntrySelector : AdvancedExerciseFactory
    {
        public EntrySelector()
        {
            base.name = App.Strings.StringTable.Text1681();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Failed:
                    return new EmptyEntrySeven();

                case Phase.Exited:
                    return new EmptyEntryFive();

                case Phase.Resumed:
                    return new EmptyEntrySix();
            }
            // Every other Phase value ends here and raises LookupException carrying that phase.
            throw new LookupException(p);
        }
    }
}
