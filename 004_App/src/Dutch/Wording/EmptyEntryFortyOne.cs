namespace Dutch.Wording
{
    using Quiz;

    /// <summary>
    /// Adds no overrides; the base category catalog is used unchanged.
    /// </summary>
    internal class EmptyEntryFortyOne : CategoryCatalog
    {
    }
}
