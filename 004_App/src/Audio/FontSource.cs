namespace Audio
{
    /// <summary>
    /// A font file that the text renderer loads (Content/Fonts/*.ttf), as FontResourceWrapper wraps it.
    /// </summary>
    internal class FontSource
    {
        private readonly FontDescriptor descriptor = new FontDescriptor();

        /// <summary>
        /// The descriptor of this font.
        /// </summary>
        public FontDescriptor B()
        {
            return this.descriptor;
        }
    }

    /// <summary>
    /// Describes a loaded font for FontResourceWrapper.
    /// </summary>
    internal class FontDescriptor
    {
    }
}
