/*
 * A board that is also a game component and screen: it holds IHitbox tiles added singly or in bulk
 * and removed singly, can shuffle, clear and reset them, resizes by a scale, advances with
 * GameTime and carries a nullable timeout.
 */
namespace Game
{
	#region Namespaces
	using Core;
	using Core2;
	using Microsoft.Xna.Framework;
	using System;
	#endregion
	
	public interface IGameBoard : IGameComponent, IScreen, IDisposable
	{
		#region Properties
		Vector2 Origin();
		Orientation Mode();
		float? Timeout();
		void SetTimeout(float? value);
		#endregion
		#region Methods
		void Resize(float scale);
		void Clear();
		void Reset();
		void Advance(GameTime gameTime);
		IHitbox[] Tiles();
		void AddTile(IHitbox tile);
		void Shuffle();
		void RemoveTile(IHitbox tile);
		/// <summary>
		/// The params array lets callers pass tiles one by one or as an array.
		/// </summary>
		void AddTiles(params IHitbox[] elements);
		#endregion
	}
}
