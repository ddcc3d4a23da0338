/*
 * A menu screen with a caption, Action callbacks for select and back, visibility and focus flags,
 * and a ComponentGroup of items; Open, Close, Refresh and Update with GameTime act on it.
 */
namespace Game
{
	#region Namespaces
	using Microsoft.Xna.Framework;
	using System;
	#endregion
	
	public interface IGameMenu : Core2.IScreen, IDisposable
	{
		#region Properties
		string Caption();
		void SetCaption(string value);
		Action OnSelect();
		void SetOnSelect(Action value);
		Action OnBack();
		void SetOnBack(Action value);
		bool IsVisible();
		bool IsFocused();
		void SetVisible(bool value);
		Puzzles.ComponentGroup Items();
		void SetItems(Puzzles.ComponentGroup value);
		#endregion
		#region Methods
		void Update(GameTime gameTime);
		void Open();
		void Close();
		void Refresh();
		#endregion
	}
}
