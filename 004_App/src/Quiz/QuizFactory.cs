/*
 * Names the question set and maps each of its three phase keys to a new quiz instance on every
 * call.
 */
using App.Strings;

namespace Quiz
{
    /// <summary>
    /// 負數與區間的題目集。
    /// </summary>
    internal class QuizFactory : Core2.Template
    {
        #region 建構函式

        public QuizFactory() {
            this.name = StringTable.QuizSetName();
            this.description = StringTable.QuizSetDescription();
            // These three keys are the only ones Resolve handles.
            this.items = new Core.Phase[] { Core.Phase.Paused, Core.Phase.Exited, Core.Phase.Failed};
        }
        #endregion

        #region 方法

        public override Core.ITimedItem Resolve(Core.Phase phase)
        {
            switch (phase)
            {
                case Core.Phase.Paused:
                    return new OrderingQuiz();

                case Core.Phase.Exited:
                    return new IntervalQuiz();

                case Core.Phase.Failed:
                    return new ComparisonQuiz();

                default:
                    // Any other phase throws a lookup exception instead of returning a quiz.
                    throw new Core2.LookupException(phase);
            }
        }
        #endregion
    }
}
