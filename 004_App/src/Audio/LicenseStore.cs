/*
 * Keeps license state on disk or in the registry and decides the license status. The static
 * constructor picks the file path and date value names, and sets registry keys only when
 * ProductInfo.HasLicenseFile is false. LoadLicenseStatus reads the license file, decrypts it,
 * verifies its RSA signature and checks product, expiry and disk identifier; without a file it
 * falls back to stored first and last dates. A decryption failure starts a blocking online
 * reactivation through LicenseClient, whose Activate calls back into SaveLicenseBytes,
 * ValidateLicenseData and StoreDates.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using App.Strings;
using Core;
using Microsoft.Win32;

namespace Audio
{
	internal static class LicenseStore
	{
		static LicenseStore()
		{
			// In file mode datesRegistryKey and licenseRegistryKey stay null; the read and store
			// helpers below switch on the same flag to use files instead.
			if (ProductInfo.HasLicenseFile)
			{
				LicenseStore.licenseFilePath = CoreHelpers.GetCommonDataFilePath(StringTable.Text570());
				LicenseStore.firstDateName = StringTable.Text571();
				LicenseStore.lastDateName = StringTable.Text572();
				return;
			}
			LicenseStore.licenseFilePath = CoreHelpers.GetPersonalFilePath(StringTable.Text570());
			LicenseStore.firstDateName = StringTable.Text573();
			LicenseStore.lastDateName = StringTable.Text574();
			LicenseStore.datesRegistryKey = StringTable.Text575();
			LicenseStore.licenseRegistryKey = StringTable.Text576();
		}

		public static LicenseData GetCurrentLicense()
		{
			return LicenseStore.currentLicense;
		}

		private static void SetCurrentLicense(LicenseData Value)
		{
			LicenseStore.currentLicense = Value;
		}

		public static void DeleteLicenseFile()
		{
			try
			{
				File.Delete(LicenseStore.licenseFilePath);
			}
			catch (Exception Error)
			{
				Log.LogWarning(StringTable.Text577(), Error);
			}
		}

		public static bool RemoveLicenseArtifacts()
		{
			bool result = true;
			// Tries every known location whatever the mode, and one failure does not stop the
			// rest; the result is true only when none threw.
			string path = CoreHelpers.GetCommonDataFilePath(StringTable.Text570());
			try
			{
				File.Delete(path);
			}
			catch
			{
				result = false;
			}
			path = CoreHelpers.GetPersonalFilePath(StringTable.Text570());
			try
			{
				File.Delete(path);
			}
			catch
			{
				result = false;
			}
			path = CoreHelpers.GetCommonDataFilePath(StringTable.Text578());
			try
			{
				File.Delete(path);
			}
			catch
			{
				result = false;
			}
			try
			{
				Registry.CurrentUser.DeleteSubKey(LicenseStore.licenseRegistryKey);
			}
			catch
			{
				result = false;
			}
			return result;
		}

		public static Category LoadLicenseStatus()
		{
			Category result;
			try
			{
				Category status = LicenseStore.LoadLicenseFile(LicenseStore.licenseFilePath);
				// Multiplication only comes from a missing license file; then the stored dates
				// decide the status and a background check of the current license starts.
				if (status == Category.Multiplication)
				{
					status = LicenseStore.CheckStoredDates();
					LicenseStore.VerifyActivationInBackground();
				}
				result = status;
			}
			catch (CryptographicException Error)
			{
				Log.LogError(Error);
				if (!LicenseStore.ReactivateOnline())
				{
					result = Category.Mixed;
				}
				else
				{
					// After a successful reactivation the file is read again; the background check
					// is not repeated on this path.
					Category status2 = LicenseStore.LoadLicenseFile(LicenseStore.licenseFilePath);
					if (status2 == Category.Multiplication)
					{
						status2 = LicenseStore.CheckStoredDates();
					}
					result = status2;
				}
			}
			catch (Exception Error2)
			{
				Log.LogError(Error2);
				result = Category.Mixed;
			}
			return result;
		}

		public static Category LoadLicenseFile(string str)
		{
			if (string.IsNullOrEmpty(str))
			{
				throw new ArgumentException(StringTable.Text579(), StringTable.Text580());
			}
			if (!File.Exists(str))
			{
				// A missing file is not an error but a distinct category that LoadLicenseStatus
				// handles.
				return Category.Multiplication;
			}
			byte[] data = File.ReadAllBytes(str);
			return LicenseStore.ValidateLicenseData(data);
		}

		public static Category ValidateLicenseData(byte[] array)
		{
			if (array == null)
			{
				throw new ArgumentNullException(StringTable.Text552());
			}
			string text = LicenseStore.DecryptLicense(array);
			LicenseData license = LicenseStore.ParseLicense(text);
			// The checks run in this order and the first failing one decides: wrong product gives
			// Mixed, an expiry day before today gives Subtraction, and a disk identifier unlike
			// the email field gives Division, so an expired license on another machine reports
			// Subtraction. Only a license passing all three becomes current.
			if (license.GetProduct() != StringTable.Text505())
			{
				return Category.Mixed;
			}
			if (license.GetExpiry().Date < DateTime.Now.Date)
			{
				return Category.Subtraction;
			}
			if (new DiskSerialReader().ReadSerialNumber() != license.GetEmail())
			{
				return Category.Division;
			}
			LicenseStore.SetCurrentLicense(license);
			return Category.Addition;
		}

		public static void SaveLicenseBytes(byte[] str)
		{
			if (str == null)
			{
				throw new ArgumentNullException(StringTable.Text552());
			}
			try
			{
				// Deletion errors are ignored, while a failure of the write below still
				// propagates.
				File.Delete(LicenseStore.licenseFilePath);
			}
			catch
			{
			}
			LicenseStore.WriteBytes(LicenseStore.licenseFilePath, str);
		}

		public static void WriteBytes(string str, byte[] data)
		{
			if (string.IsNullOrEmpty(str))
			{
				throw new ArgumentException(StringTable.Text579(), StringTable.Text580());
			}
			if (data == null)
			{
				throw new ArgumentNullException(StringTable.Text552());
			}
			File.WriteAllBytes(str, data);
		}

		public static string ReadStoredLicenseText()
		{
			string result;
			try
			{
				if (ProductInfo.HasLicenseFile)
				{
					result = LicenseStore.ReadLicenseTextFromFile();
				}
				else
				{
					result = LicenseStore.ReadLicenseTextFromRegistry();
				}
			}
			catch (Exception)
			{
				// Any failure, such as a missing registry key making OpenSubKey return null,
				// yields an empty string, which LicenseKey later rejects.
				return string.Empty;
			}
			return result;
		}

		private static string ReadLicenseTextFromFile()
		{
			return File.ReadAllText(CoreHelpers.GetCommonDataFilePath(StringTable.Text578()));
		}

		private static string ReadLicenseTextFromRegistry()
		{
			string result;
			using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(LicenseStore.licenseRegistryKey))
			{
				// The license text lives in the key's default, unnamed value.
				result = registryKey.GetValue(string.Empty).ToString();
			}
			return result;
		}

		public static void StoreLicenseText(string str)
		{
			try
			{
				if (ProductInfo.HasLicenseFile)
				{
					LicenseStore.WriteLicenseTextToFile(str);
				}
				else
				{
					LicenseStore.WriteLicenseTextToRegistry(str);
				}
			}
			catch (Exception Error)
			{
				Log.LogError(Error);
			}
		}

		private static void WriteLicenseTextToFile(string str)
		{
			File.WriteAllText(CoreHelpers.GetCommonDataFilePath(StringTable.Text578()), str);
		}

		private static void WriteLicenseTextToRegistry(string str)
		{
			using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(LicenseStore.licenseRegistryKey))
			{
				registryKey.SetValue(string.Empty, str);
			}
		}

		/// <summary>
		/// Used only when the license has no features entry.
		/// </summary>
		private static string[] GetDefaultFeatures()
		{
			return new string[]
			{
				StringTable.Text581(),
				StringTable.Text582(),
				StringTable.Text583(),
				StringTable.Text584(),
				StringTable.Text585(),
				StringTable.Text586(),
				StringTable.Text587()
			};
		}

		private static LicenseData ParseLicense(string str)
		{
			if (string.IsNullOrEmpty(str))
			{
				throw new ArgumentException(StringTable.Text588(), StringTable.Text589());
			}
			// The text is split into at most five lines and each line at its first tab into key
			// and value; a later duplicate key overwrites an earlier one. With six lines the fifth
			// element keeps the rest, so "a\tb\nc\td\ne\tf\ng\th\ni\tj\nk\tl" gives key "i" the
			// value "j\nk\tl". A line without a tab throws IndexOutOfRangeException and a missing
			// required key throws KeyNotFoundException.
			string[] array = str.Split(new char[]
			{
				'\n'
			}, 5);
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			string[] array2 = array;
			for (int i = 0; i < array2.Length; i++)
			{
				string text = array2[i];
				string[] array3 = text.Split(new char[]
				{
					'\t'
				}, 2);
				dictionary[array3[0]] = array3[1];
			}
			LicenseData data = new LicenseData();
			data.SetProduct(dictionary[StringTable.Text590()]);
			data.SetLicenseKey(dictionary[StringTable.Text558()]);
			// The expiry is parsed with the current culture.
			data.SetExpiry(DateTime.Parse(dictionary[StringTable.Text591()]));
			data.SetEmail(dictionary[StringTable.Text592()]);
			LicenseData Result = data;
			string text2;
			if (dictionary.TryGetValue(StringTable.Text593(), out text2))
			{
				// Feature names are separated by spaces, with empty entries dropped.
				Result.SetFeatures(text2.Split(new char[]
				{
					' '
				}, StringSplitOptions.RemoveEmptyEntries));
			}
			else
			{
				Result.SetFeatures(LicenseStore.GetDefaultFeatures());
			}
			return Result;
		}

		private static string DecryptLicense(byte[] array)
		{
			if (array == null)
			{
				throw new ArgumentNullException(StringTable.Text552());
			}
			// The first 128 bytes are the signature and the rest the AES ciphertext; a payload
			// shorter than 128 bytes makes Array.Copy throw.
			byte[] array2 = new byte[128];
			Array.Copy(array, array2, 128);
			byte[] array3 = new byte[array.Length - 128];
			Array.Copy(array, 128, array3, 0, array.Length - 128);
			string text = CryptoHelper.DecryptAes(array3, Convert.FromBase64String(StringTable.Text594()), Convert.FromBase64String(StringTable.Text595()));
			// The signature covers the decrypted text, not the ciphertext, so decryption has to
			// run first.
			if (!CryptoHelper.VerifySignature(text, array2, StringTable.Text596()))
			{
				throw new InvalidOperationException(StringTable.Text597());
			}
			return text;
		}

		private static bool ReactivateOnline()
		{
			bool result;
			try
			{
				bool valid = false;
				// Blocks the calling thread for up to 10000 milliseconds while the worker runs; on
				// timeout the flag stays false unless a handler already set it. An empty stored
				// text makes LicenseKey throw, which the catch turns into false.
				AutoResetEvent waitEvent = new AutoResetEvent(false);
				string key = LicenseStore.ReadStoredLicenseText();
				LicenseClient client = new LicenseClient();
				client.AddSucceeded(delegate(object sender, ResultEventArgs args)
				{
					valid = true;
					waitEvent.Set();
				});
				client.AddFailed(delegate(object sender, ResultEventArgs args)
				{
					valid = false;
					waitEvent.Set();
				});
				client.Submit(new LicenseKey(key));
				waitEvent.WaitOne(10000);
				result = valid;
			}
			catch (Exception Error)
			{
				Log.LogError(Error);
				result = false;
			}
			return result;
		}

		private static void VerifyActivationInBackground()
		{
			try
			{
				string key = LicenseStore.GetCurrentLicense().GetLicenseKey();
				LicenseClient client = new LicenseClient();
				client.AddSucceeded(delegate(object sender, ResultEventArgs args)
				{
				});
				client.AddFailed(delegate(object sender, ResultEventArgs args)
				{
					// Only the results GetResultFor gives for HTTP 409, 410 and 404 remove the
					// license; network failures and other results leave it in place.
					if (args.GetResult() == Gesture.SquatGesture || args.GetResult() == Gesture.Swing || args.GetResult() == Gesture.Reach)
					{
						try
						{
							File.Delete(LicenseStore.licenseFilePath);
						}
						catch
						{
						}
						// Setting the first date 100 years ahead makes CheckStoredDates return
						// Subtraction on later loads, because today is then earlier than that
						// date.
						LicenseStore.StoreDate(LicenseStore.firstDateName, DateTime.Now.AddYears(100));
					}
				});
				// The worker's result arrives through the handlers after this method has returned;
				// on success Activate rewrites the license file.
				client.Submit(new LicenseKey(key));
			}
			catch (Exception Error)
			{
				Log.LogError(Error);
			}
		}

		public static void StoreDates(DateTime Time)
		{
			// Both names get the same time, so right after activation neither limit is ahead of
			// the other.
			LicenseStore.StoreDate(LicenseStore.firstDateName, Time);
			LicenseStore.StoreDate(LicenseStore.lastDateName, Time);
		}

		private static Category CheckStoredDates()
		{
			DateTime? first = LicenseStore.ReadDate(LicenseStore.firstDateName);
			DateTime? last = LicenseStore.ReadDate(LicenseStore.lastDateName);
			// Comparisons use the local date, and stored values are truncated to their date on
			// read. If the clock is moved back a day after a run, today is earlier than the stored
			// last date and the result is Subtraction; otherwise today becomes the new last date.
			DateTime date = DateTime.Now.Date;
			if (first != null && date < first.Value)
			{
				return Category.Subtraction;
			}
			if (last != null && date < last.Value)
			{
				return Category.Subtraction;
			}
			LicenseStore.StoreDate(LicenseStore.lastDateName, date);
			return Category.Addition;
		}

		private static void StoreDate(string str, DateTime time)
		{
			// Storage errors are logged and swallowed, so a failed write does not change the
			// status the caller returns.
			try
			{
				if (ProductInfo.HasLicenseFile)
				{
					LicenseStore.StoreDateInFile(str, time);
				}
				else
				{
					LicenseStore.StoreDateInRegistry(str, time);
				}
			}
			catch (Exception Error)
			{
				Log.LogError(Error);
			}
		}

		private static void StoreDateInFile(string str, DateTime time)
		{
			string path = CoreHelpers.GetCommonDataFilePath(str);
			byte[] contents = LicenseStore.EncodeDate(time);
			File.WriteAllBytes(path, contents);
		}

		private static void StoreDateInRegistry(string str, DateTime time)
		{
			using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(LicenseStore.datesRegistryKey))
			{
                byte[] contents = LicenseStore.EncodeDate(time);
				registryKey.SetValue(str, contents, RegistryValueKind.Binary);
			}
		}

		private static DateTime? ReadDate(string str)
		{
			DateTime? result;
			try
			{
				// Any read failure, including a missing file or a registry value of another type,
				// becomes null, which CheckStoredDates treats as no limit.
				if (ProductInfo.HasLicenseFile)
				{
					result = LicenseStore.ReadDateFromFile(str);
				}
				else
				{
					result = LicenseStore.ReadDateFromRegistry(str);
				}
			}
			catch (Exception Error)
			{
				Log.LogError(Error);
				result = null;
			}
			return result;
		}

		private static DateTime? ReadDateFromFile(string str)
		{
			DateTime value = LicenseStore.DecodeDate(File.ReadAllBytes(CoreHelpers.GetCommonDataFilePath(str))).Date;
			return new DateTime?(value);
		}

		private static DateTime? ReadDateFromRegistry(string str)
		{
			DateTime? result;
			using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(LicenseStore.datesRegistryKey))
			{
				// A missing key or value gives null rather than an error.
				if (registryKey == null)
				{
					result = null;
				}
				else
				{
					byte[] data;
					if ((data = (byte[])registryKey.GetValue(str)) == null)
					{
						result = null;
					}
					else
					{
						DateTime dateTime = LicenseStore.DecodeDate(data);
						result = new DateTime?(dateTime.Date);
					}
				}
			}
			return result;
		}

		private static byte[] EncodeDate(DateTime time)
		{
			// The date is formatted with the string table's format, encoded as UTF-8 and each byte
			// XORed with the same constant; applying that XOR again restores the text, which
			// DecodeDate relies on.
			string s = time.ToString(StringTable.Text598(), CultureInfo.InvariantCulture);
			byte[] bytes = Encoding.UTF8.GetBytes(s);
			for (int i = 0; i < bytes.Length; i++)
			{
				bytes[i] ^= 90;
			}
			return bytes;
		}

		private static DateTime DecodeDate(byte[] array)
		{
			if (array == null)
			{
				throw new ArgumentNullException(StringTable.Text552());
			}
			// XORs the caller's array in place, so the passed bytes are changed after the call;
			// parsing uses the current culture.
			for (int i = 0; i < array.Length; i++)
			{
				array[i] ^= 90;
			}
			return DateTime.Parse(Encoding.UTF8.GetString(array));
		}

		/// <summary>
		/// Chosen once by the static constructor, under either the common data or the personal
		/// folder.
		/// </summary>
		private static readonly string licenseFilePath;

		private static readonly string datesRegistryKey;

		private static readonly string firstDateName;

		private static readonly string lastDateName;

		private const byte DateXorKey = 90;

		private static readonly string licenseRegistryKey;

		/// <summary>
		/// Set only by ValidateLicenseData when all checks pass; null until then.
		/// </summary>
		private static LicenseData currentLicense;
	}
}
