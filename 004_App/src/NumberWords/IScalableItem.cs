namespace NumberWords
{
	#region Namespaces
	using Core;
	#endregion
	
	/// <summary>
	/// Two players' counts of right answers, and the recording of an answer for each player.
	/// </summary>
	internal interface IScalableItem : ITimedItem
	{
		#region Properties
		int PrimaryCount();
		int SecondaryCount();
		#endregion
		#region Methods
		void RecordAnswers(bool firstRight, bool secondRight);
		#endregion
	}
}
