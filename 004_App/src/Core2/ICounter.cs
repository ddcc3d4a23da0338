/*
 * Exposes highest and initial level numbers and a value setter.
 */
namespace Core2
{
	#region Namespaces
	#endregion
	
	internal interface ICounter
	{
		#region Properties
		int HighestLevel();
		int InitialLevel();
		#endregion
		#region Methods
		void SetValue(int value);
		#endregion
	}
}
