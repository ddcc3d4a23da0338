/*
 * Base for choice quizzes built on CountedActivity over ChoiceAnswer content. It holds the list of
 * choices offered and an index that subclasses set. Its Count() hides the inherited one and
 * returns that stored index instead of the target count, so the value a caller gets depends on the
 * static type it calls through. Choice is a simple holder for one option's text.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Game;
using NumberWords;

namespace Core
{
    abstract class ChoiceQuizBase : CountedActivity<ChoiceAnswer>
    {
        public const int ChoiceLimit = 20;

        private IList<Choice> choices;

        private int correctIndex;

        public ChoiceQuizBase()
        {
            // Starts with an empty list so Choices() never returns null after construction.
            this.SetChoices((IList<Choice>)new List<Choice>());
        }

        #region Properties

        /// <summary>
        /// The choices offered.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public IList<Choice> Choices()
        {
            return choices;
        }

        /// <summary>
        /// The given list is stored as-is, not copied, so later changes to the caller's list show
        /// through Choices().
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        protected internal void SetChoices(IList<Choice> value)
        {
            choices = value;
        }

        /// <summary>
        /// Through a ChoiceQuizBase reference this returns correctIndex; through a Stopwatch or
        /// CountedActivity reference, Count() returns the target count instead.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public new int Count()
        {
            return correctIndex;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        protected internal void SetCorrectIndex(int value)
        {
            correctIndex = value;
        }
        #endregion Properties
    }

    [DebuggerDisplay("{Text}")]
    class Choice
    {
        private string text;

        /// <summary>
        /// The parameterless constructor leaves the text null, unlike the one that takes a string.
        /// </summary>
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
