namespace Dutch.Wording
{
    using Quiz;

#if ALTERNATIVE_CATALOGUES // derives from Quiz.CategoryCatalog; see README
    /// <summary>
    /// Adds no overrides; the base category catalog is used unchanged.
    /// </summary>
    internal class EmptyEntryFortyOne : CategoryCatalog
    {
    }
#endif
}
