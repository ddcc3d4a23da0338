/*
 * A disposable screen that tallies with GameTime and carries a score setter and a correct flag;
 * Deactivate returns an int.
 */
namespace Game
{
	#region Namespaces
	using Microsoft.Xna.Framework;
	using System;
	#endregion
	
	public interface IScoreTracker : Core2.IScreen, IDisposable
	{
		#region Properties
		int Deactivate();
		void SetScore(int value);
		bool IsCorrect();
		void SetCorrect(bool value);
		#endregion
		#region Methods
		void Tally(GameTime gameTime);
		#endregion
	}
}
