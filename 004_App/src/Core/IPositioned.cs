/*
 * Something with an integer index and a 3D location.
 */
namespace Core
{
	#region Namespaces
	using Microsoft.Xna.Framework;
	using System;
	#endregion
	
	public interface IPositioned
	{
		#region Properties
		int Index();
		Vector3 Location();
		#endregion
	}
}
