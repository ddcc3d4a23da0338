/*
 * Maps a Phase to a newly built exercise. Active builds EmptyEntryThree, Resumed builds
 * NoArgFormatter and Paused builds SingleTextFormatter, and the factory name is entry Text1676.
 */
namespace Dutch.Formatting
{
    using Core;
    using Core2;
    using Exercises3;

    internal class TextFormatterSelector : GroupedPuzzleFactory
    {
        public TextFormatterSelector()
        {
            base.name = App.Strings.StringTable.Text1676();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Active:
                    return new EmptyEntryThree();

                case Phase.Resumed:
                    return new NoArgFormatter();

                case Phase.Paused:
                    return new SingleTextFormatter();
            }
            // Completed, Failed, Exited and any other Phase not listed above raise
            // LookupException.
            throw new LookupException(p);
        }
    }
}
