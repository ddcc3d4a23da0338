/*
 * An Initialize call plus an Update step that takes a target and GameTime and returns a bool.
 */
namespace Core
{
	#region Namespaces
	using Microsoft.Xna.Framework;
	#endregion
	
	public interface IUpdatable
	{
		#region Methods
		void Initialize();
		bool Update(IPositioned target, GameTime gameTime);
		#endregion
	}
}
