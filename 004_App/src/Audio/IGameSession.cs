/*
 * Pairs a game descriptor and its timed screen with a Speed2 setting that can be read and
 * replaced.
 */
namespace Audio
{
	#region Namespaces
	using Game;
	using Core;
	#endregion
	
	internal interface IGameSession
	{
		#region Properties
		IGameDescriptor Descriptor();
		ITimedItem Screen();
		Core2.Speed2 Settings();

		void SetSettings(Core2.Speed2 value);
		#endregion
	}
}
