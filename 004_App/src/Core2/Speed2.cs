/*
 * Four explicit speeds, Slowest at 0 to Fastest at 3.
 */
namespace Core2
{
	#region Namespaces
	#endregion
	
    internal enum Speed2
    {
	    Slowest = 0,
	    Slow = 1,
	    Fast = 2,
	    Fastest = 3
    }
}
