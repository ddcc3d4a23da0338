namespace App.Screens {
    using App.Strings;
    using Exercises;

    /// <summary>
    /// Binary quiz with its own category title.
    /// </summary>
    internal class ResourceLessonC : BinaryQuiz {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceLessonC"/> class.
        /// </summary>
        public ResourceLessonC() {
            // Only the category title is set; the quiz behaviour is BinaryQuiz's.
            Category = StringTable.Text2608();
        }
    }
}
