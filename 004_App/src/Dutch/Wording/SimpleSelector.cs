/*
 * Maps a Phase to a newly built quiz. Paused builds NoArgFormatterFive, Exited builds
 * TripleValueFormatter and Failed builds NoArgFormatterSix, and the factory name is entry
 * Text1693.
 */
namespace Dutch.Wording
{
    using Core;
    using Core2;
    using App.Strings;
    using Quiz;

    internal class SimpleSelector : QuizFactory
    {
        public SimpleSelector()
        {
            base.name = StringTable.Text1693();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Paused:
                    return new NoArgFormatterFive();

                case Phase.Exited:
                    return new TripleValueFormatter();

                case Phase.Failed:
                    return new NoArgFormatterSix();
            }
            // Active, Resumed, Completed and any other Phase not listed above raise
            // LookupException.
            throw new LookupException(p);
        }
    }
}
