namespace Removal
{
    /// <summary>
    /// Static class to store messages ware used in this assembly.
    /// </summary>
    public static class Messages
    {
        //Messages for users
        public const string TitleText = "Zalronix Uninstaller";
        /// <summary>
        /// Constants are compiled into any caller, so changing a value needs those callers rebuilt.
        /// </summary>
        public const string ConfirmQuestion = "Are you sure you want to uninstall Zalronix?";
        public const string CaptionText = "Zalronix Uninstaller";
        public const string AdminRequiredMessage = "You must run this program as administrator";

    }
}
