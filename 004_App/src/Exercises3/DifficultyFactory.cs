/*
 * Template for the mental-math topic: the constructor sets the name, description and three phases.
 * Resolve returns a new MentalMathLevel, EquationLevel or CompareLevel for Resumed, Paused or
 * Failed respectively, and throws LookupException for any other phase.
 */
using Core2;
using App.Strings;

namespace Exercises3
{
    internal class DifficultyFactory : Template
    {

        public DifficultyFactory()
        {
            name = StringTable.MentalMathTopicName();
            description = StringTable.MentalMathTopicDescription();
            items = new Core.Phase[]
			{
				Core.Phase.Resumed,
				Core.Phase.Paused,
                Core.Phase.Failed
			};
        }

        public override Core.ITimedItem Resolve(Core.Phase phase)
        {

            switch (phase)
            {
                case Core.Phase.Resumed:
                    return new MentalMathLevel();
                case Core.Phase.Paused:
                    return new EquationLevel();
                case Core.Phase.Failed:
                    return new CompareLevel();
            }

            throw new LookupException(phase);
        }
    }
}
