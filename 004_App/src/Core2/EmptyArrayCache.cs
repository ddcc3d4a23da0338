/*
 * Each closed type such as EmptyArrayCache<int> holds its own single empty array.
 */
namespace Core2
{
    internal static class EmptyArrayCache<T>
    {
        public static readonly T[] Items = new T[0];
    }
}
