/*
 * A timed item with an integer progress and a rotation switch.
 */
namespace NumberWords
{
	#region Namespaces
	using Core;
	#endregion
	
	internal interface IRotatableItem : ITimedItem
	{
		#region Properties
		int Progress();
		#endregion
		#region Methods
		void SetRotation(bool value);
		#endregion
	}
}
