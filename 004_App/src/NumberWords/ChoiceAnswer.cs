/*
 * Content item pairing a text with an index. The parameterless constructor keeps the base's empty
 * text and an index of 0.
 */
using System.Diagnostics;
using Core;

namespace NumberWords
{
    [DebuggerDisplay("CorrectIndex={CorrectIndex}, Content={Content}")]
    class ChoiceAnswer : ContentItem
    {
        private int index;

        public ChoiceAnswer(string content, int index)
        {
            this.Content(content);
            this.Index(index);
        }

        public ChoiceAnswer()
        {
            this.Index(0);
        }

        /// <summary>
        /// The picked index.
        /// </summary>
        public int Index()
        {
            return index;
        }

        public void Index(int value)
        {
            index = value;
        }
    }
}
