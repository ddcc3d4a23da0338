/*
 * A region with a point test, hit and missed flags, and reset and activation calls.
 */
namespace Core
{
	public interface IHitbox
	{
		#region Properties
		bool IsHit();
		bool IsMissed();
		#endregion
		#region Methods
		bool Contains(float x, float y);
		void Reset();
		void Activate();
		void Deactivate();
		#endregion
	}
}
