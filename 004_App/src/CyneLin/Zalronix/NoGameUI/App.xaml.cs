using System.Windows;
using Audio;
using Core;

namespace CyneLin.Zalronix.NoGameUI
{
	public partial class App : Application
	{
		/// <summary>
		/// Launch arguments for the application.
		/// </summary>
		public LaunchArguments CommandLine { get; set; }

		/// <summary>
		/// Opens the launcher when the licence status is valid and a licence is loaded; otherwise
		/// the activation window, which opens the launcher once a key is activated.
		/// </summary>
		protected override void OnStartup(StartupEventArgs e)
		{
			base.OnStartup(e);
			CommandLine = new LaunchArguments(e.Args);

			if (LicenseStore.LoadLicenseStatus() == Category.Addition && LicenseStore.GetCurrentLicense() != null)
			{
				new LauncherWindow().Show();
			}
			else
			{
				new ActivateWindow().Show();
			}
		}
	}
}
