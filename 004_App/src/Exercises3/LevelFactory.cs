/*
 * Template for the addition-pairs topic: it sets the topic name, description and three phases.
 * Resolve builds a new PairSumLevel, ChoicePickLevel or PairPickLevel for Exited, Resumed or
 * Paused respectively, and throws LookupException for any other phase.
 */
using Core2;
using App.Strings;

namespace Exercises3
{
    internal class LevelFactory : Template
    {
        public LevelFactory()
        {
            this.name = StringTable.PairsTopicName();
            this.description = StringTable.PairsTopicDescription();
            this.items = new Core.Phase[]
			{
                Core.Phase.Exited,
                Core.Phase.Resumed,
                Core.Phase.Paused
			};
        }

        public override Core.ITimedItem Resolve(Core.Phase phase)
        {
            switch (phase)
            {
                case Core.Phase.Exited:
                    return new PairSumLevel();
                case Core.Phase.Resumed:
                    return new ChoicePickLevel();
                case Core.Phase.Paused:
                    return new PairPickLevel();
            }
            throw new LookupException(phase);
        }
    }
}
