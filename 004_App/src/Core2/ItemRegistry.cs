/*
 * Holds the single game catalog in a static field and looks items up in it. Initialize must run
 * before GetGroups or FindByName, because both call through Catalog and throw
 * NullReferenceException while it is null. FindByName scans grades, then the items yielded by each
 * grade's Count, then each theme's games.
 */
using NumberWords;

namespace Core2
{
    internal static class ItemRegistry
    {
        public static IGameCategoryProvider Catalog;

        public static IGameCategoryProvider GetCatalog()
        {
            return Catalog;
        }

        public static void Initialize()
        {
            // Replaces any previous catalog with a new Curriculum.
            Catalog = new Curriculum();
        }

        public static Grade[] GetGroups()
        {
            return Catalog.GetCategories();
        }

        /// <summary>
        /// Returns the first match, case-insensitive, searching grades first, then each grade's
        /// themes, then each theme's games. A game is matched on its Name.
        /// </summary>
        public static INode FindByName(string name)
        {
            var grades = Catalog.GetCategories();
            foreach (var grade in grades)
            {
                if (string.Equals(name, grade.Label, System.StringComparison.OrdinalIgnoreCase))
                {
                    return grade;
                }
                // Each item from Count is cast to MasterTheme, so an item of another type throws
                // InvalidCastException.
                foreach (MasterTheme theme in grade.Count())
                {
                    if (string.Equals(name, theme.name, System.StringComparison.OrdinalIgnoreCase))
                    {
                        return theme;
                    }
                    foreach (IDescribedItem item in theme.games)
                    {
                        if (string.Equals(name, ((INode) item).Name(), System.StringComparison.OrdinalIgnoreCase))
                        {
                            return item;
                        }
                    }
                }
            }
            // Returns null when no grade, theme or game matches.
            return null;
        }
    }
}
