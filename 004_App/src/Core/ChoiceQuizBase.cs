using System.Collections.Generic;
using System.Diagnostics;
using Game;
using NumberWords;

namespace Core
{
    /// <summary>
    /// Counted activity whose items are choices; it also holds the index of the correct one.
    /// </summary>
    abstract class ChoiceQuizBase : CountedActivity<ChoiceAnswer>
    {
        public const int ChoiceLimit = 20;

        private IList<Choice> choices;

        private int correctIndex;

        public ChoiceQuizBase()
        {
            // Starts with an empty list so Duration() never returns null after construction.
            this.Model((IList<Choice>)new List<Choice>());
        }

        #region Properties

        /// <summary>
        /// Hides the base Duration and returns the choices list, not a time span.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public new IList<Choice> Duration()
        {
            return choices;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        protected internal void Model(IList<Choice> value)
        {
            choices = value;
        }

        /// <summary>
        /// Hides the base Count and returns the correct choice index.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public new int Count()
        {
            return correctIndex;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        protected internal new void Model(int value)
        {
            correctIndex = value;
        }
        #endregion Properties
    }

    [DebuggerDisplay("{Text}")]
    class Choice
    {
        private string text;

        public Choice()
        {
        }

        public Choice(string text)
        {
            this.Text(text);
        }

        public string Text()
        {
            return text;
        }

        public void Text(string value)
        {
            text = value;
        }
    }
}
