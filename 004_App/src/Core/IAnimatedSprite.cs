/*
 * A sprite that reports its current frame index, lets handlers be registered and unregistered for
 * frame changes, and exposes a settable tint and position.
 */
namespace Core
{
	#region Namespaces
	using Microsoft.Xna.Framework;
	using System;
	#endregion
	
	internal interface IAnimatedSprite
	{
		#region Properties
		int FrameIndex();
		void RegisterFrameChanged(EventHandler value);
		void UnregisterFrameChanged(EventHandler value);
		Color Tint();
		void SetTint(Color value);
		Vector2 Position();
		void SetPosition(Vector2 value);
		#endregion
	}
}
