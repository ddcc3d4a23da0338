/*
 * Maps a Phase to a newly built exercise. Resumed builds EmptyEntryTen, Paused builds
 * QuadFormatter and Failed builds NoArgFormatterThree, and the name Text1684 is the same one
 * ChoiceSelector uses.
 */
namespace Dutch.Wording
{
    using Core;
    using Core2;
    using Exercises3;

    internal class CountSelector : DifficultyFactory
    {
        public CountSelector()
        {
            base.name = App.Strings.StringTable.Text1684();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Resumed:
                    return new EmptyEntryTen();

                case Phase.Paused:
                    return new QuadFormatter();

                case Phase.Failed:
                    return new NoArgFormatterThree();
            }
            // Any other Phase, Active for one, raises LookupException.
            throw new LookupException(p);
        }
    }
}
