/*
 * Key-activation window with an online path and an offline path, sharing state through a view
 * model bound as DataContext. Online, the typed key becomes a LicenseKey and is submitted through
 * the LicenseClient kept in Tag. The same key is also turned into a request code for later offline
 * use. On success the key is stored and the launcher replaces this window. On failure an error is
 * shown, and the JumpGesture and Stand results open the offline pane. Once that pane is visible,
 * the website button copies the request code and opens the site, and the activate button decodes
 * and validates the response pasted back.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using Audio;

namespace CyneLin.Zalronix.NoGameUI
{
	public partial class ActivateWindow : Window
	{
		/// <summary>
		/// Every text the user types or sees here goes through this model's bindings, not through
		/// the controls directly.
		/// </summary>
		private ActivateViewModel model = new ActivateViewModel();

		/// <summary>
		/// Each setter raises PropertyChanged only when the stored value really changes, so
		/// bindings refresh only then.
		/// </summary>
		private class ActivateViewModel : INotifyPropertyChanged
		{
			private string activationKey = string.Empty;
			private string errorMessage = string.Empty;
			private string version = string.Empty;
			private string copyright = string.Empty;
			private string activationRequest = string.Empty;
			private string activationResponse = string.Empty;

			public string ActivationKey
			{
				get { return activationKey; }
				set {
					// Trimmed before the comparison, so " ABC " after "ABC" counts as unchanged
					// and raises no event.
					value = value.Trim();
					if(activationKey != value)
					{
						activationKey = value;
						OnPropertyChanged("ActivationKey");
					}
				}
			}

			public string ErrorMessage
			{
				get { return errorMessage; }
				set {
					if(errorMessage != value)
					{
						errorMessage = value;
						OnPropertyChanged("ErrorMessage");
					}
				}
			}

			public string Version
			{
				get { return version; }
				set {
					if(version != value)
					{
						version = value;
						OnPropertyChanged("Version");
					}
				}
			}

			public string Copyright
			{
				get { return copyright; }
				set {
					if(copyright != value)
					{
						copyright = value;
						OnPropertyChanged("Copyright");
					}
				}
			}

			public string ActivationRequest
			{
				get { return activationRequest; }
				set {
					if(activationRequest != value)
					{
						activationRequest = value;
						OnPropertyChanged("ActivationRequest");
					}
				}
			}

			public string ActivationResponse
			{
				get { return activationResponse; }
				set {
					if(activationResponse != value)
					{
						activationResponse = value;
						OnPropertyChanged("ActivationResponse");
					}
				}
			}

			public event PropertyChangedEventHandler PropertyChanged;
			private void OnPropertyChanged(string property)
			{
				if(PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs(property));
				}
			}
		}

		public ActivateWindow()
		{
			InitializeComponent();

			Title = string.Format("Activate Zalronix {0}", "1.10.0.0");
			activateButton.Content = "Activate";
			promptLabel.Text = "Please, fill in your Activation key in the field below and press Activate button";

			websiteButton.Content = "Copy and open site";
			requestLabel.Text = "Zalronix cannot activate automatically. Press the button below to copy this code and open the activation site.";
			responseLabel.Text = "Paste the code you get from the site into the box below and press the button.";

			// Prefills the field with any key stored earlier.
			model.ActivationKey = LicenseStore.ReadStoredLicenseText();
			model.Version = string.Format("Version {0}", "1.10.0.0");
			model.Copyright = string.Format("© {0} Zalronix OOD. All rights reserved", "2013-" + DateTime.Now.Year);

			DataContext = model;

			// Both handlers are attached before anything can call Submit. Tag keeps the client so
			// the click handler can reach it.
			var activation = new LicenseClient();
			activation.AddSucceeded(new EventHandler<ResultEventArgs>(activation_Success));
			activation.AddFailed(new EventHandler<ResultEventArgs>(activation_Failure));
			Tag = activation;
		}

		/// <summary>
		/// Persists the key text held in the model, then hands over to the launcher. The offline
		/// path also calls this directly, with a null sender.
		/// </summary>
		private void activation_Success(object sender, ResultEventArgs e)
		{
			LicenseStore.StoreLicenseText(model.ActivationKey);

			HideLoading();

			var launchForm = new LauncherWindow();
			launchForm.Show();
			this.Close();
		}

		private void activation_Failure(object sender, ResultEventArgs e)
		{
			HideLoading();
			ShowError(e.GetResult());

			// Only online failures reach these two results. After ExpandWindow, IsOnlineActivation
			// is false, so the next click takes the offline path.
			if(e.GetResult() == Gesture.JumpGesture ||
			   e.GetResult() == Gesture.Stand)
			{
				ExpandWindow();
			}
		}

		#region Events

		/// <summary>
		/// Puts the caret after any prefilled key so typing continues from there.
		/// </summary>
		private void Window_Activated(object sender, EventArgs e)
		{
			keyText.Focus();
			keyText.CaretIndex = keyText.Text.Length;
		}

		private void activateButton_Click(object sender, RoutedEventArgs e)
		{
			// The mode is decided only by whether the offline pane is showing.
			if(IsOnlineActivation())
			{
				try
				{
					var activationKey = new LicenseKey(model.ActivationKey);

					var activator = (LicenseClient)Tag;
					activator.Submit(activationKey);

					// Built right after Submit so the code is ready if this attempt fails and the
					// offline pane opens.
					model.ActivationRequest = BuildActivationRequest(activationKey);

					// The button and field stay disabled until a result handler calls HideLoading.
					ShowLoading();
					HideError();
				}
				catch(FormatException)
				{
					// A key that cannot be built or submitted is reported as Sit, meaning an
					// invalid key.
					ShowError(Gesture.Sit);
				}
				catch(ArgumentException)
				{
					ShowError(Gesture.Sit);
				}
			}
			else
			{
				ProcessActivationResponse(model.ActivationResponse);
			}
		}

		private void websiteButton_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// If opening the site throws, the clipboard is not set. Any error here is only
				// logged, not shown.
				Process.Start(new ProcessStartInfo("https://secure.activation.example/activate") { UseShellExecute = true });
				Clipboard.SetText(model.ActivationRequest);
			}
			catch(Exception ex)
			{
				Log.LogError(ex);
			}
		}

		#endregion

		#region UI interaction

		private void ShowLoading()
		{
			activateButton.Content = "Working";
			activateButton.IsEnabled = false;
			keyText.IsEnabled = false;
		}

		private void HideLoading()
		{
			activateButton.Content = "Activate";
			activateButton.IsEnabled = true;
			keyText.IsEnabled = true;
		}

		/// <summary>
		/// Maps a result to a message. Sit and Reach share one text. Stand and any unlisted value
		/// get the default text. The error label then takes the prompt's place.
		/// </summary>
		private void ShowError(Gesture error)
		{
			switch(error)
			{
				case Gesture.Sit:
					model.ErrorMessage = "Error: Invalid key provided.";
					break;

				case Gesture.JumpGesture:
					model.ErrorMessage = "Error: No Internet connection.";
					break;

				case Gesture.SquatGesture:
					model.ErrorMessage = "Error: This key is already used on another computer.";
					break;

				case Gesture.Reach:
					model.ErrorMessage = "Error: Invalid key provided.";
					break;

				case Gesture.Swing:
					model.ErrorMessage = "Error: License is expired.";
					break;

				case Gesture.Kick:
					model.ErrorMessage = "Error: Fix your computer's date and time settings.";
					break;

				case Gesture.Clap:
					model.ErrorMessage = "Error: Cannot create secure connection";
					break;

				case Gesture.Stand:
				default:
					model.ErrorMessage = "Error: Licensing server cannot serve your request.";
					break;
			}

			errorLabel.Visibility = Visibility.Visible;
			promptLabel.Visibility = Visibility.Hidden;
		}

		private void HideError()
		{
			errorLabel.Visibility = Visibility.Hidden;
			promptLabel.Visibility = Visibility.Visible;
		}


		#endregion

		/// <summary>
		/// XORs each byte in place with one fixed constant, so applying it twice restores the data.
		/// </summary>
		private static void Encrypt(byte[] data)
		{
			for(int i=0,l=data.Length; i<l; i++)
			{
				data[i] = (byte)(data[i] ^ 206);
			}
		}

		/// <summary>
		/// Drops every character outside the Base64 alphabet. For example, "AB\nCD=" becomes
		/// "ABCD=", so pasted text with line breaks still decodes.
		/// </summary>
		private static string ParseBase64(string message)
		{
			return Regex.Replace(message, "[^A-Za-z0-9+/=]+", string.Empty);
		}

		/// <summary>
		/// Inserts a newline before every 70th character. A 150-character string becomes lines of
		/// 70, 70 and 10.
		/// </summary>
		private static string FormatBase64(string message)
		{
			var sb = new StringBuilder();

			for(int i = 0; i < message.Length; i++)
			{
				if(i != 0 && i % 70 == 0)  // linebreak every 70 chars
				{
					sb.Append('\n');
				}

				sb.Append(message[i]);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Moving up 150 while growing 300 keeps the window's centre in place. CollapseWindow
		/// undoes exactly these steps.
		/// </summary>
		private void ExpandWindow()
		{
			Top -= 150;
			Height += 300;
			offlinePane.Visibility = Visibility.Visible;

			root.RowDefinitions[1].Height = new GridLength(1, GridUnitType.Star);
			root.RowDefinitions[3].Height = new GridLength(8, GridUnitType.Star);
		}

		private void CollapseWindow()
		{
			Top += 150;
			Height -= 300;
			offlinePane.Visibility = Visibility.Collapsed;

			root.RowDefinitions[1].Height = new GridLength(3, GridUnitType.Star);
			root.RowDefinitions[3].Height = new GridLength(4, GridUnitType.Star);
		}

		private bool IsOnlineActivation()
		{
			return offlinePane.Visibility == Visibility.Collapsed;
		}

		/// <summary>
		/// The key payload is encoded as UTF-8 bytes, XORed, then Base64-encoded.
		/// </summary>
		private static string BuildActivationRequest(LicenseKey activationKey)
		{
			var keyRequest = LicenseClient.FormatKeyPayload(activationKey);
			var data = Encoding.UTF8.GetBytes(keyRequest);

			Encrypt(data);

			return Convert.ToBase64String(data);
		}

		/// <summary>
		/// Addition saves the decoded bytes and reuses the success handler. Subtraction maps to
		/// Swing, Division to SquatGesture, and any other category to Reach. Any exception,
		/// including bad Base64, is reported as Sit.
		/// </summary>
		private void ProcessActivationResponse(string response)
		{
			response = ParseBase64(response);

			try
			{
				var decoded = Convert.FromBase64String(response);

				var a = LicenseStore.ValidateLicenseData(decoded);
				if(a == Category.Addition)
				{
					LicenseStore.SaveLicenseBytes(decoded);
					activation_Success(null, new ResultEventArgs());
				}
				else
				{
					Gesture e = Gesture.Reach;
					if(a == Category.Subtraction)
					{
						e = Gesture.Swing;
					}
					else if(a == Category.Division)
					{
						e = Gesture.SquatGesture;
					}

					var evArgs = new ResultEventArgs();
					evArgs.SetResult(e);

					activation_Failure(null, evArgs);
				}
			}
			catch(Exception)
			{
				var evArgs = new ResultEventArgs();
				evArgs.SetResult(Gesture.Sit);

				activation_Failure(null, evArgs);
			}
		}
	}
}
