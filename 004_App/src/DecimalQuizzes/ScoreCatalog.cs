/*
 * Gets its name from the string table; Resolve builds a new item on every call for Exited, Resumed
 * or Paused, and throws LookupException holding the phase otherwise.
 */
using App.Strings;
using Core;
using Exercises3;
using Core2;

namespace DecimalQuizzes
{
    internal class ScoreCatalog : LevelFactory
    {
        public ScoreCatalog()
        {
            this.name = StringTable.Sq();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Exited:
                    return new ScoreBlank();
                case Phase.Resumed:
                    return new ScoreUnit();
                case Phase.Paused:
                    return new ScoreFormatter();
                default:
                    throw new LookupException(p);
            }
        }
    }
}
