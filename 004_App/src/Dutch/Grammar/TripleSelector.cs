/*
 * Maps a Phase to a newly built exercise. Active builds TripleFormatterThree, Completed builds
 * EmptyEntryThirtyOne and Failed builds NoArgFormatterFifteen, and the factory name is entry
 * Text1708.
 */
namespace Dutch.Grammar
{
    using Core;
    using Core2;
    using App.Strings;
    using Exercises3;

    internal class TripleSelector : ExerciseFactory2
    {
        public TripleSelector()
        {
            base.name = StringTable.Text1708();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Active:
                    return new TripleFormatterThree();

                case Phase.Completed:
                    return new EmptyEntryThirtyOne();

                case Phase.Failed:
                    return new NoArgFormatterFifteen();
            }
            // Any other Phase, Paused for one, raises LookupException carrying that phase.
            throw new LookupException(p);
        }
    }
}
