/*
 * Holds the fields parsed from a decrypted license: product, key, expiry, email and feature names.
 * LicenseStore fills it in ParseLicense and compares the email field with the disk identifier
 * during validation.
 */
using System;

namespace Audio
{
	internal class LicenseData
	{
		public string GetProduct()
		{
			return this.product;
		}

		public void SetProduct(string value)
		{
			this.product = value;
		}

		public string GetLicenseKey()
		{
			return this.licenseKey;
		}

		public void SetLicenseKey(string value)
		{
			this.licenseKey = value;
		}

		public DateTime GetExpiry()
		{
			return this.expiry;
		}

		public void SetExpiry(DateTime value)
		{
			this.expiry = value;
		}

		public string GetEmail()
		{
			return this.email;
		}

		public void SetEmail(string value)
		{
			this.email = value;
		}

		public string[] GetFeatures()
		{
			return this.features;
		}

		/// <summary>
		/// The array is stored as given, not copied.
		/// </summary>
		public void SetFeatures(string[] value)
		{
			this.features = value;
		}

		private string product;

		private string licenseKey;

		private DateTime expiry;

		private string email;

		private string[] features;
	}
}
