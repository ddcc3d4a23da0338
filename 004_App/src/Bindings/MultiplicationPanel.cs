/*
 * Configures ChallengeGame with its category and leaf name strings from the string table.
 */
using App.Strings;
using Exercises;
namespace Bindings
{
    internal class MultiplicationPanel : ChallengeGame
    {
        public MultiplicationPanel()
        {
            base.category = StringTable.zK();
            base.leafName = StringTable.tO();
        }
    }
}
