namespace App.Screens {
    using App.Strings;
    using Exercises;

    /// <summary>
    /// Decimal choice exercise with its own category title.
    /// </summary>
    internal class ResourceLessonE : DecimalChoiceExercise {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceLessonE"/> class.
        /// </summary>
        public ResourceLessonE() {
            // Only the category title changes; the exercise behaviour is DecimalChoiceExercise's.
            Category = StringTable.Text2610();
        }
    }
}
