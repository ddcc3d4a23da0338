namespace App.Screens {
    using App.Strings;
    using Exercises;

    /// <summary>
    /// Multiplication quiz with its own category title.
    /// </summary>
    internal class ResourceLessonB : MultiplicationQuiz {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceLessonB"/> class.
        /// </summary>
        public ResourceLessonB() {
            // Only the category title changes; the question behaviour comes from
            // MultiplicationQuiz.
            category = StringTable.Text2607();
        }
    }
}
