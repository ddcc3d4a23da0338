/*
 * A game component that exposes its board, scaler, target, options, hints and tiles as IPositioned
 * items, level and lives counts, locked and started switches, label calls, and accessors for
 * input, output, result, bounds and effects. Timer, Sounds and Animations share the IUpdatable
 * type, so callers can treat them alike.
 */
namespace Game
{
	#region Namespaces
	using Core;
	using Core2;
	using Microsoft.Xna.Framework;
	using System;
	#endregion
	
	public interface ILevelController : IGameComponent, IScreen, IDisposable
	{
		#region Properties
		string Title();
		bool IsLocked();
		void SetLocked(bool value);
		bool IsComplete();
		bool IsStarted();
		void SetStarted(bool value);
		int Lives();
		int Level();
		IPositioned[] Hints();
		IPositioned[] Tiles();
		IPositioned Hint();
		IPositioned Target();
		IGameBoard Board();
		IScaler Scoring();
		Vector2 Position();
		#endregion
		#region Methods
		void AddLabel(string text);
		void MoveBetween(Vector2 from, Vector2 to);
		void SetLabel(string text);
		void ShowLabel(string text);
		IPositioned Options();
		IUpdatable Timer();
		IUpdatable Sounds();
		IUpdatable Animations();
		IInteractive Input();
		IGameScreen Output();
		/// <summary>
		/// Result returns an IClickable whose clicked handlers receive ProgressEventArgs.
		/// </summary>
		NumberWords.IClickable Result();
		IOffsetAdjustable Bounds();
		IContentSlot Effects();
		#endregion
	}
}
