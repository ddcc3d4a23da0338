/*
 * Maps a Phase to a newly built exercise. Active builds EmptyEntryEleven, Completed builds
 * NoArgFormatterFour and Exited builds EmptyEntryTwelve. The name Text1684 is shared with
 * CountSelector and EntrySelectorTwo.
 */
namespace Dutch.Wording
{
    using Core;
    using Core2;
    using Exercises3;

    internal class ChoiceSelector : BasicQuizFactory
    {
        public ChoiceSelector()
        {
            base.name = App.Strings.StringTable.Text1684();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Active:
                    return new EmptyEntryEleven();

                case Phase.Completed:
                    return new NoArgFormatterFour();

                case Phase.Exited:
                    return new EmptyEntryTwelve();
            }
            // Any other Phase, Paused for one, raises LookupException.
            throw new LookupException(p);
        }
    }
}
