/*
 * Members carry their own numbers, 1 to 7, 10 and 11; 0, 8 and 9 have none, so default(NumberWord)
 * names no member.
 */
namespace Core2
{
	#region Namespaces
	#endregion
	
	internal enum NumberWord
	{
		Three = 3,
		Two = 2,
		Eleven = 11,
		Five = 5,
		Seven = 7,
		One = 1,
		Four = 4,
		Ten = 10,
		Six = 6
	}
}
