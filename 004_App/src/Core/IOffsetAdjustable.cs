/*
 * Adjust takes both coordinates by reference and may change them in place.
 */
namespace Core
{
	public interface IOffsetAdjustable
	{
		#region Methods
		void Adjust(ref float x, ref float y);
		#endregion
	}
}
