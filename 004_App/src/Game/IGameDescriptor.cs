/*
 * Extends IGameInfo with a key, a Phase, a Copy method and a timed screen.
 */
namespace Game
{
	#region Namespaces
	using Core;
	#endregion
	
	public interface IGameDescriptor : Audio.IGameInfo
	{
		#region Properties
		string Key();
		Core.Phase Phase();
		#endregion
		#region Methods
		IGameDescriptor Copy();
		ITimedItem Screen();
		#endregion
	}
}
