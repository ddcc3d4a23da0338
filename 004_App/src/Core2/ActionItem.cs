/*
 * Pairs a label text with a Pattern through get and set methods; the parameterless constructor
 * leaves the text null and the action at the enum's default value.
 */
using System.Diagnostics;

namespace Core2
{
    [DebuggerDisplay("{Text}={Action}")]
    class ActionItem
    {
        private Pattern action;
        private string text;

        public ActionItem()
        {
        }

        public ActionItem(string text, Pattern action)
        {
            this.Text(text);
            this.Action(action);
        }

        public Pattern Action()
        {
            return action;
        }

        public void Action(Pattern value)
        {
            action = value;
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
