namespace App.Screens {
    using App.Strings;
    using Exercises;

    /// <summary>
    /// Factor pair quiz with its own category title.
    /// </summary>
    internal class ResourceLessonA : FactorPairQuiz {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceLessonA"/> class.
        /// </summary>
        public ResourceLessonA() {
            // Only the category title changes; the question behaviour comes from FactorPairQuiz.
            category = StringTable.Text2606();
        }
    }
}
