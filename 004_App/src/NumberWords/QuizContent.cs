/*
 * Content item holding a list of Answers. Content() hides the base string version and returns that
 * list, and Answers() replaces it. New instances start with an empty list.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Core;

namespace NumberWords
{
    [DebuggerDisplay("Count = {Answers.Count}, Content = {Content}")]
    public class QuizContent : ContentItem
    {
        public QuizContent()
        {
            this.Answers((IList<Answer>)new List<Answer>());
        }

        #region Properties

        [global::System.Runtime.CompilerServices.SpecialName]
        public new IList<Answer> Content()
        {
            return answers;
        }

        /// <summary>
        /// Sets a Answers
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public void Answers(IList<Answer> value)
        {
            // The list reference is stored as given, so passing null makes Content() return null.
            answers = value;
        }
        #endregion Properties
        #region Fields

        private IList<Answer> answers;

        #endregion Fields
    }
}
