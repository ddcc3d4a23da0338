/*
 * Two scaling calls: one from an x,y pair, one that updates a position and scale by reference.
 */
namespace Core
{
	#region Namespaces
	using Microsoft.Xna.Framework;
	#endregion
	
	public interface IScaler
	{
		#region Methods
		float Scale(float x, float y);
		void ComputeScale(int count, IPositioned target, ref Vector2 position, ref float scale);
		#endregion
	}
}
