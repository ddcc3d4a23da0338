namespace Core
{
	#region Namespaces
	using System;
	#endregion
	
	/// <summary>
	/// Timed item with a run count and a limit. Clone returns a separate instance of the item.
	/// </summary>
	public interface ITimedItem
	{
		#region Properties
		TimeSpan Duration();
		int Count();
		bool IsRunning();
		ContentItem Model();
		int Attempts();
		bool IsPaused();
		#endregion
		#region Methods
		/// <summary>
		/// Start, Pause, Resume and StartTimer drive IsRunning. Elapsed reports the time run so far.
		/// </summary>
		void Start();
		ITimedItem Clone();
		void StartTimer();
		TimeSpan Elapsed();
		void Pause();
		void Resume();
		bool IsReset();
		#endregion
	}
}
