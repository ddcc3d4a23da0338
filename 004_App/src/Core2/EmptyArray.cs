/*
 * Hands out one shared zero-length array per element type, cached in EmptyArrayCache<T>.
 */
namespace Core2
{
    internal static class EmptyArray
    {
        public static T[] Get<T>()
        {
            return EmptyArrayCache<T>.Items;
        }
    }
}
