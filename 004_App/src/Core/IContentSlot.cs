/*
 * A slot holding Layout values for content and resource, with loaded and ready checks, a state
 * setter and Release.
 */
namespace Core
{
	#region Namespaces
	#endregion
	
	public interface IContentSlot
	{
		#region Properties
		bool IsLoaded();
		bool IsReady();
		Core2.Layout Content();
		Core2.Layout Resource();
		#endregion
		#region Methods
		void SetState(Core2.Layout value);
		void Release();
		#endregion
	}
}
