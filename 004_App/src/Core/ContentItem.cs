/*
 * Base for content models, holding one string that starts empty rather than null; subclasses hide
 * Content() with a typed version of their own.
 */
namespace Core
{
    public abstract class ContentItem
    {
        private string content;

        public ContentItem()
        {
            this.Content(string.Empty);
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public string Content()
        {
            return content;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public void Content(string value)
        {
            content = value;
        }
    }
}
