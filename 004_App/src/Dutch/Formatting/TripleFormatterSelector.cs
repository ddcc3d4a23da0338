/*
 * Maps a Phase to a newly built exercise. Active builds TripleFormatter, Completed builds
 * EmptyEntryFour and Failed builds NoArgFormatterTwo, and the factory name is entry Text1680.
 */
namespace Dutch.Formatting
{
    using Core;
    using Core2;
    using Exercises3;

    internal class TripleFormatterSelector : ExerciseFactory2
    {
        public TripleFormatterSelector()
        {
            base.name = App.Strings.StringTable.Text1680();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Active:
                    return new TripleFormatter();

                case Phase.Completed:
                    return new EmptyEntryFour();

                case Phase.Failed:
                    return new NoArgFormatterTwo();
            }
            // Any Phase not listed above, Paused for one, raises LookupException.
            throw new LookupException(p);
        }
    }
}
