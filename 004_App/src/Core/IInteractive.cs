/*
 * An element with five flags for enabled, visible, hovered, pressed and selected, and an Interact
 * step taking a target and the current GameTime.
 */
namespace Core
{
	#region Namespaces
	using Microsoft.Xna.Framework;
	#endregion
	
	public interface IInteractive
	{
		#region Properties
		bool IsEnabled();
		bool IsVisible();
		bool IsHovered();
		bool IsPressed();
		bool IsSelected();
		#endregion
		#region Methods
		void Interact(IPositioned target, GameTime gameTime);
		#endregion
	}
}
