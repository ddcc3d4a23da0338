/*
 * Maps a Phase to a newly built exercise. Active builds EmptyEntryThirty, Resumed builds
 * NoArgFormatterFourteen and Paused builds SingleTextFormatterTwo, and the factory name is entry
 * Text1707.
 */
namespace Dutch.Grammar
{
    using Core;
    using Core2;
    using App.Strings;
    using Exercises3;

    internal class TextFormatterSelector : GroupedPuzzleFactory
    {
        public TextFormatterSelector()
        {
            base.name = StringTable.Text1707();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Active:
                    return new EmptyEntryThirty();

                case Phase.Resumed:
                    return new NoArgFormatterFourteen();

                case Phase.Paused:
                    return new SingleTextFormatterTwo();
            }
            // Completed, Failed, Exited and any other Phase not listed above raise
            // LookupException.
            throw new LookupException(p);
        }
    }
}
