namespace NumberWords
{
	#region Namespaces
	using Core;
	#endregion
	
	/// <summary>
	/// Hides ITimedItem.Owner with an int version. Calls through ITimedItem still return
	/// ContentItem.
	/// </summary>
	internal interface IScalableItem : ITimedItem
	{
		#region Properties
		new int Owner();
		int Value();
		#endregion
		#region Methods
		void SetFlip(bool horizontal, bool vertical);
		#endregion
	}
}
