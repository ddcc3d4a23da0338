/*
 * Holds one answer's text and whether it counts as correct, using paired get and set methods
 * instead of properties. The parameterless constructor starts with empty text and a false flag,
 * while the two-argument constructor stores whatever text it is given, including null.
 */
using System.Diagnostics;

namespace Core
{
    [DebuggerDisplay("Correct={IsCorrect}, Content={Content}")]
    public class Answer
    {
        /// <summary>
        /// Represents Content
        /// </summary>
        private string text;

        /// <summary>
        /// Represents IsCorrect
        /// </summary>
        private bool isCorrect;

        public Answer(string text, bool isCorrect)
        {
            this.IsCorrect(isCorrect);
            this.Text(text);
        }

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the Answer class.
        /// </summary>
        public Answer()
        {
            this.Text(string.Empty);
            this.IsCorrect(false);
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// These methods are called as ordinary methods. The overload taking a value sets the
        /// field, and the one without arguments reads it.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public string Text()
        {
            return text;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public void Text(string value)
        {
            text = value;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public bool IsCorrect()
        {
            return isCorrect;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public void IsCorrect(bool value)
        {
            isCorrect = value;
        }

        #endregion Properties
    }
}
