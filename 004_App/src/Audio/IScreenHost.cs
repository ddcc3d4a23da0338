/*
 * Hosts screens: adds and removes IScreen objects, exposes an XNA ContentManager and resolves
 * services, and is itself disposable.
 */
namespace Audio
{
	#region Namespaces
	using Core2;
	using Microsoft.Xna.Framework.Content;
	using System;
	#endregion
	
	public interface IScreenHost : IServiceProvider, IDisposable
	{
		#region Properties
		ContentManager Content();
		#endregion
		#region Methods
		void AddScreen(IScreen screen);
		void RemoveScreen(IScreen screen);
		/// <summary>
		/// Typed counterpart of IServiceProvider.GetService, which takes a Type instead.
		/// </summary>
		T GetService<T>();
		#endregion
	}
}
