/*
 * Validates and normalizes a license key: it rejects null and empty input, upper-cases the text,
 * requires a regex match, then replaces one string table entry with another; ToString returns the
 * result, which LicenseClient puts into its payload.
 */
using System;
using System.Text.RegularExpressions;
using App.Strings;

namespace Audio
{
	internal class LicenseKey
	{
		public LicenseKey(string Id)
		{
			if (Id == null)
			{
				throw new ArgumentNullException(StringTable.Text558());
			}
			if (string.IsNullOrEmpty(Id))
			{
				throw new ArgumentException(StringTable.Text559(), StringTable.Text558());
			}
			// ToUpper uses the current culture.
			Id = Id.ToUpper();
			if (!Regex.IsMatch(Id, StringTable.Text560()))
			{
				throw new FormatException(StringTable.Text561());
			}
			this.value = Id.Replace(StringTable.Text048(), StringTable.Text163());
		}

		public string GetValue()
		{
			return this.value;
		}

		public override string ToString()
		{
			return this.value;
		}

		private string value = string.Empty;
	}
}
