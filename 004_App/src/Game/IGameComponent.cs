/*
 * A disposable screen that ticks with GameTime, reports whether it was hit, and has an enable
 * switch and an integer priority.
 */
namespace Game
{
	#region Namespaces
	using Core2;
	using Microsoft.Xna.Framework;
	using System;
	#endregion
	
	public interface IGameComponent : IScreen, IDisposable
	{
		#region Properties
		bool IsHit();
		void SetEnabled(bool value);
		int Priority();
		void SetPriority(int value);
		#endregion
		#region Methods
		void Tick(GameTime gameTime);
		#endregion
	}
}
