/*
 * Six binder classes, each deriving from a quiz or drill type and adding only a constructor that
 * fills two inherited text members from string-table calls. None of them carries logic of its own,
 * so all behaviour comes from the base types.
 */
namespace Bindings
{
    class LmlBinder: App.Quizzes.ArithmeticDrill
    {
        public LmlBinder()
        {
            category = App.Strings.StringTable.aAI();
            leafName = App.Strings.StringTable.ly();
        }
    }

    /// <summary>
    /// This binder and LmMBinder assign the capitalized Category and title members of their bases,
    /// while the other four assign category and leafName.
    /// </summary>
    class LmmBinder: App.Quizzes.ChoiceDrill
    {
        public LmmBinder()
        {
            Category = App.Strings.StringTable.aAi();
            Title2 = App.Strings.StringTable.aAJ();
        }
    }

    class LmMBinder: App.Quizzes.SumDifferenceDrill
    {
        public LmMBinder()
        {
            Category = App.Strings.StringTable.aAj();
            Title4 = App.Strings.StringTable.aAK();
        }
    }

    class LyBinder: App.MathQuiz.SumExercise
    {
        public LyBinder()
        {
            category = App.Strings.StringTable.aAk();
            leafName = App.Strings.StringTable.lW();
        }
    }

    class LmNBinder: App.Quizzes.SplitDrill
    {
        public LmNBinder()
        {
            category = App.Strings.StringTable.aAL();
            leafName = App.Strings.StringTable.aAl();
        }
    }

    class LmnBinder: App.Quizzes.TripleSplitDrill
    {
        public LmnBinder()
        {
            category = App.Strings.StringTable.aAM();
            // Reuses the same leafName string as LmlBinder, paired with a different category
            // string.
            leafName = App.Strings.StringTable.ly();
        }
    }
}
