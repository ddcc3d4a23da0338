/*
 * Supplies the available game entries as one IGameInfo array.
 */
namespace Audio
{
	#region Namespaces
	#endregion
	
	internal interface IGameListProvider
	{
		#region Methods
		IGameInfo[] GetGames();
		#endregion
	}
}
