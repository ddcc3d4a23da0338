/*
 * An integer Number plus Format, which turns a long into text.
 */
namespace Core2
{
	#region Namespaces
	#endregion
	
	internal interface INumericLabel
	{
		#region Properties
		int Number();
		#endregion
		#region Methods
		string Format(long value);
		#endregion
	}
}
