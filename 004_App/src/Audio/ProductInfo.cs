namespace Audio
{
    using System;

    /// <summary>
    /// Facts about how this build of the product is installed.
    /// </summary>
    internal static class ProductInfo
    {
        /// <summary>
        /// True when the licence, its check dates and the input-mode setting are kept as files in
        /// the common data folder; false when they are kept in the per-user registry and personal
        /// folder (LicenseStore, BehaviorLoader). The registry exists only on Windows, so other
        /// systems always use files.
        /// </summary>
        public static bool HasLicenseFile
        {
            get { return !OperatingSystem.IsWindows(); }
        }
    }
}
