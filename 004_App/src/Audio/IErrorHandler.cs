/*
 * Three callbacks, named error, warning and fatal, each receiving a sender object and the
 * exception.
 */
namespace Audio
{
	#region Namespaces
	using System;
	#endregion
	
	public interface IErrorHandler
	{
		#region Methods
		void OnError(Object obj, System.Exception exception);
		void OnWarning(Object obj, System.Exception exception);
		void OnFatal(Object obj, System.Exception exception);
		#endregion
	}
}
