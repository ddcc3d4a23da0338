/*
 * A screen that reports active, paused and exiting flags and runs one step against a target with
 * XNA GameTime.
 */
namespace Core
{
	#region Namespaces
	using Microsoft.Xna.Framework;
	#endregion
	
	public interface IGameScreen
	{
		#region Properties
		bool IsActive();
		bool IsPaused();
		bool IsExiting();
		#endregion
		#region Methods
		void Run(IPositioned target, GameTime gameTime);
		#endregion
	}
}
