/*
 * A screen host that is itself a screen, driven by Update and Draw with GameTime, with separate
 * add and remove calls for game components and for score trackers, which it takes as timers.
 */
namespace Game
{
	#region Namespaces
	using Audio;
	using Core2;
	using Microsoft.Xna.Framework;
	using System;
	#endregion
	
	public interface IGameHost : IScreenHost, IServiceProvider, IDisposable, IScreen
	{
		#region Methods
		void Update(GameTime gameTime);
		void Draw(GameTime gameTime);
		void AddComponent(IGameComponent component);
		void AddTimer(IScoreTracker timer);
		void RemoveComponent(IGameComponent component);
		void RemoveTimer(IScoreTracker timer);
		#endregion
	}
}
