namespace App.Screens {
    using App.Strings;
    using Exercises;

    /// <summary>
    /// Mixed sum quiz with its own category title.
    /// </summary>
    internal class ResourceLessonD : MixedSumQuiz {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceLessonD"/> class.
        /// </summary>
        public ResourceLessonD() {
            // Only the category title is set; the quiz behaviour is MixedSumQuiz's.
            category = StringTable.Text2609();
        }
    }
}
