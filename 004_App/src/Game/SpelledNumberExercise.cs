namespace Game {
    internal class SpelledNumberExercise : NumberWords.LocalizedStrings {
        /// <summary>
        /// Initializes a new instance of the <see cref="SpelledNumberExercise"/> class.
        /// </summary>
        public SpelledNumberExercise() {
            // The words formatter is set as the root node of these localized strings.
            this.rootNode = new NumberWords.NumberToWords();
        }
    }
}
