using System;
using System.IO;
using App.Strings;
using Audio;
using Xunit;
using Assert = Xunit.Assert;

namespace Game.Tests
{
    /// <summary>
    /// The licence checks that the launcher's start and its activation window rest on.
    /// </summary>
    public class LicenceTests
    {
        // ActivateWindow.activateButton_Click shows these three as an invalid key.
        [Fact]
        public void LicenseKey_RefusesAMissingEmptyOrMalformedKey()
        {
            Assert.Throws<ArgumentNullException>(() => new LicenseKey(null));
            Assert.Throws<ArgumentException>(() => new LicenseKey(string.Empty));
            Assert.Throws<FormatException>(() => new LicenseKey("not a key"));
        }

        // App.OnStartup opens the launcher only for Category.Addition; the offline path of
        // ActivateWindow (ProcessActivationResponse) turns an exception into an invalid key.
        [Fact]
        public void LicenceThatIsNotSigned_IsRefusedAtStartAndWhenPasted()
        {
            var unsigned = new byte[200];
            string path = CoreHelpers.GetCommonDataFilePath(StringTable.Text570());
            try
            {
                File.WriteAllBytes(path, unsigned);
                Assert.Equal(Category.Mixed, LicenseStore.LoadLicenseStatus());
                Assert.ThrowsAny<Exception>(() => LicenseStore.ValidateLicenseData(unsigned));
                Assert.Throws<ArgumentNullException>(() => LicenseStore.ValidateLicenseData(null));
            }
            finally
            {
                File.Delete(path);
            }
        }

        // With no licence file, LoadLicenseStatus checks the stored dates: a stored date later than
        // today (the clock turned back) gives the expired status.
        [Fact]
        public void StoredDatesLaterThanToday_GiveExpiredStatus()
        {
            string[] dateFiles = { CoreHelpers.GetCommonDataFilePath(StringTable.Text571()),
                                   CoreHelpers.GetCommonDataFilePath(StringTable.Text572()) };
            try
            {
                LicenseStore.StoreDates(DateTime.Now.AddDays(1));
                Assert.Equal(Category.Subtraction, LicenseStore.LoadLicenseStatus());
            }
            finally
            {
                foreach (string file in dateFiles) File.Delete(file);
            }
        }
    }
}
