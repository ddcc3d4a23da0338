/*
 * Read-only details of a game: three texts, a nullable XNA rectangle and a textured sprite.
 */
namespace Audio
{
	#region Namespaces
	using Microsoft.Xna.Framework;
	#endregion
	
	public interface IGameInfo
	{
		#region Properties
		string Title();
		string Description();
		string Subtitle();
		Microsoft.Xna.Framework.Rectangle? Bounds();
		Puzzles.TexturedSprite Descriptor();
		#endregion
	}
}
