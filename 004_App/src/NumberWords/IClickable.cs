/*
 * An updatable item whose clicked handlers, taking ProgressEventArgs, are added and removed
 * through two paired methods.
 */
namespace NumberWords
{
	#region Namespaces
	using Core;
	using System;
	#endregion
	
	public interface IClickable : IUpdatable
	{
		#region Methods
		void AddClicked(EventHandler<ProgressEventArgs> handler);
		
		void RemoveClicked(EventHandler<ProgressEventArgs> handler);
		#endregion
	}
}
