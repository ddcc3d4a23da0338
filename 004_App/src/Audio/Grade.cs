/*
 * Numbering starts at 1, so Grade3 is 3 and default(Grade), zero, names no member.
 */
namespace Audio
{
	#region Namespaces
	#endregion
	
	public enum Grade
	{
		Grade1 = 1,
		Grade2,
		Grade3
	}
}
