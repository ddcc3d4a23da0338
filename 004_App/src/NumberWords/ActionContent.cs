/*
 * Content item carrying a Pattern. Content() hides the base string version and returns the
 * pattern, which Action sets. New instances start at Pattern.First, and the inherited string
 * content stays empty.
 */
using System.Diagnostics;
using Core;
using Core2;

namespace NumberWords
{
    [DebuggerDisplay("Action={Action}, Content={Content}")]
    class ActionContent : ContentItem
    {
        [global::System.Runtime.CompilerServices.SpecialName]
        public new Pattern Content()
        {
            return action;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public void Action(Pattern value)
        {
            action = value;
        }

        public ActionContent()
        {
            this.Action(Pattern.First);
        }

        private Pattern action;
    }
}
