/*
 * Gives five exercise screens their labels. Each constructor only sets a category, plus a leaf
 * name or title for three of them, from the string table, and all behavior comes from the base
 * exercise. Two of the classes sit in the Bindings namespace and set the capitalized Title4 and
 * Category members.
 */
using App.Strings;
using App.MathQuiz;
using Exercises;
using Exercises2;

namespace App.Screens
{
    internal class ScorePanel : SumExercise
    {
        public ScorePanel()
        {
            category = StringTable.zF();
        }
    }
    internal class ChoiceDrillView : CarryExercise
    {
        public ChoiceDrillView()
        {
            Category = StringTable.zf();
        }
    }
    internal class TripleSplitDrillView : ColumnSpanExercise
    {
        public TripleSplitDrillView()
        {
            category = StringTable.zH(); leafName = StringTable.zh();
        }
    }
}

namespace Bindings
{
    internal class ResultLabelView : ChallengeGame
    {
        public ResultLabelView()
        {
            category = StringTable.zi();
            leafName = StringTable.tO();
        }
    }
    internal class ProgressBarView : RangeCompareExercise
    {
        public ProgressBarView()
        {
            Title4 = StringTable.tN(); Category = StringTable.zI();
        }
    }
}
