using System.Windows;
using Core;

namespace CyneLin.Zalronix.NoGameUI
{
	public partial class App : Application
	{
		/// <summary>
		/// Launch arguments for the application.
		/// </summary>
		public LaunchArguments CommandLine { get; set; }
	}
}
