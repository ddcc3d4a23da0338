/*
 * Disposable screen lifecycle: Initialize2 receives the host, LoadContent2 a ContentManager, and
 * UnloadContent takes nothing.
 */
namespace Core2
{
	#region Namespaces
	using Microsoft.Xna.Framework.Content;
	using System;
	#endregion
	
	public interface IScreen : IDisposable
	{
		#region Methods
		void Initialize2(Audio.IScreenHost host);
		void LoadContent2(ContentManager content);
		void UnloadContent();
		#endregion
	}
}
