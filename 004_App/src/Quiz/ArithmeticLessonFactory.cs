/*
 * Maps six phases to newly built lesson and quiz objects, and holds the name, description and
 * phase list for this set. Resolve creates a fresh instance on each call, so no lesson state
 * carries over between resolutions; a phase without a case throws LookupException.
 */
using Core;
using Core2;
using NumberWords;
using Game;
using App.Strings;
namespace Quiz
{
    internal class ArithmeticLessonFactory : Core2.Template
    {
        public ArithmeticLessonFactory()
        {
            this.name = StringTable.ArithmeticName();
            this.description = StringTable.ArithmeticDescription();
            // Each phase listed here has a case in Resolve; a phase added here without one makes
            // Resolve throw for it.
            this.items = new Phase[]
            {
                Phase.Paused,
                Phase.Failed,
                Phase.Active,
                Phase.Exited,
                Phase.Resumed,
                Phase.Completed
            };
        }
        public override Core.ITimedItem Resolve(Core.Phase phase)
        {
            switch (phase)
            {
            case Phase.Active:
                return new FormulaQuiz();
            case Phase.Failed:
                return new FactorLesson();
            case Phase.Paused:
                return new DecompositionLesson();
            case Phase.Exited:
                return new RatioQuiz();
            case Phase.Resumed:
                return new ProportionLesson();
            case Phase.Completed:
                return new ComparisonLesson();
            default:
                throw new Core2.LookupException(phase);
            }
        }
    }
}
