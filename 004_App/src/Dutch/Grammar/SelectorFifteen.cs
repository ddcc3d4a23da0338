/*
 * Maps a Phase to a newly built exercise. Resumed builds EmptyEntryThirtySeven, Paused builds
 * QuadFormatterTwo and Failed builds NoArgFormatterSixteen, and the factory name is entry
 * Text1711.
 */
namespace Dutch.Grammar
{
    using Core;
    using Core2;
    using App.Strings;
    using Exercises3;

    internal class SelectorFifteen : DifficultyFactory
    {
        public SelectorFifteen()
        {
            base.name = StringTable.Text1711();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Resumed:
                    return new EmptyEntryThirtySeven();

                case Phase.Paused:
                    return new QuadFormatterTwo();

                case Phase.Failed:
                    return new NoArgFormatterSixteen();
            }
            // Active and any other Phase not listed above raise LookupException here.
            throw new LookupException(p);
        }
    }
}
