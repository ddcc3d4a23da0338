using System;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace Removal
{
    /// <summary>
    /// Windows native constants.
    /// </summary>
    [Flags]
    internal enum MessageBoxFlags : uint
    {
        /// <summary>
        /// The message box contains one push button: OK. This is the default.
        /// </summary>
        OkButton = 0x00000000,
        /// <summary>
        /// The message box contains two push buttons: OK and Cancel.
        /// </summary>
        OkCancelButtons = 0x00000001,
        /// <summary>
        /// The message box contains three push buttons: Abort, Retry, and Ignore.
        /// </summary>
        AbortRetryIgnoreButtons = 0x00000002,
        /// <summary>
        /// The message box contains three push buttons: Yes, No, and Cancel.
        /// </summary>
        YesNoCancelButtons = 0x00000003,
        /// <summary>
        /// The message box contains two push buttons: Yes and No.
        /// </summary>
        YesNoButtons = 0x00000004,
        /// <summary>
        /// The message box contains two push buttons: Retry and Cancel.
        /// </summary>
        RetryCancelButtons = 0x00000005,
        /// <summary>
        /// The message box contains three push buttons: Cancel, Try Again, Continue. Use this message box type instead of MB_ABORTRETRYIGNORE.
        /// </summary>
        CancelTryContinueButtons = 0x00000006,

        /// <summary>
        /// Icon values share one field. Hand, Stop and Error are all 0x10; Warning and Exclamation
        /// are 0x30; Information and Asterisk are 0x40.
        /// </summary>
        HandIcon = 0x00000010,
        QuestionIcon = 0x00000020,
        /// <summary>
        /// An exclamation-point icon appears in the message box.
        /// </summary>
        WarningIcon = 0x00000030,
        /// <summary>
        /// An information-sign icon consisting of a lowercase letter i in a circle appears in the message box.
        /// </summary>
        InformationIcon = 0x00000040,
        UserIcon = 0x00000080,
        ExclamationIcon = 0x00000030,
        StopIcon = 0x00000010,
        AsteriskIcon = 0x00000040,
        /// <summary>
        /// A stop-sign icon appears in the message box.
        /// </summary>
        ErrorIcon = 0x00000010,
        /// <summary>
        /// Zero values combine as no-ops, so OR with them changes nothing.
        /// </summary>
        NoneFlag = 0x00000000,

        /// <summary>
        /// The second button is the default button.
        /// </summary>
        DefaultButtonTwo = 0x00000100,
        /// <summary>
        /// The third button is the default button.
        /// </summary>
        DefaultButtonThree = 0x00000200,
        /// <summary>
        /// The fourth button is the default button.
        /// </summary>
        DefaultButtonFour = 0x00000300,
        /// <summary>
        /// Bits 0x0F hold the buttons, 0xF0 the icon and 0xF00 the default button. Pick at most one
        /// value from each group before OR-ing, or the values mix.
        /// </summary>
        DefaultNone = 0x00000000,
        SystemModal = 0x00001000,
        TaskModal = 0x00002000,
        /// <summary>
        /// Adds a Help button to the message box. Choosing the Help button or pressing F1 generates a Help event.
        /// </summary>
        HelpButton = 0x00004000,
        NoFocus = 0x00008000,
        SetForeground = 0x00010000,
        DefaultDesktopOnly = 0x00020000,
        Topmost = 0x00040000,
        RightAligned = 0x00080000,
        RightToLeftReading = 0x00100000
    };

    internal static class NumericCodes
    {
        /// <summary>
        /// 32 is the BUILTIN domain RID and 544 the Administrators alias RID; together with
        /// authority 5 they form S-1-5-32-544.
        /// </summary>
        public const int BuiltinDomainRid = 32;
        public const int Code500 = 500;
        public const int Code501 = 501;
        public const int Code502 = 502;
        public const int Code512 = 512;
        public const int Code513 = 513;
        public const int Code514 = 514;
        public const int Code515 = 515;
        public const int Code516 = 516;
        public const int Code517 = 517;
        public const int Code518 = 518;
        public const int Code519 = 519;
        public const int Code520 = 520;
        public const int Code521 = 521;
        public const int Code522 = 522;
        public const int AdminsAliasRid = 544;
        public const int Code545 = 545;
        public const int Code546 = 546;
        public const int Code547 = 547;
        public const int Code548 = 548;
        public const int Code549 = 549;
        public const int Code550 = 550;
        public const int Code551 = 551;
        public const int Code552 = 552;
        public const int Code553 = 553;
        public const int Code554 = 554;
        public const int Code555 = 555;
        public const int Code556 = 556;
        public const int Code557 = 557;
        public const int Code558 = 558;
        public const int Code559 = 559;
        public const int Code560 = 560;
        public const int Code561 = 561;
        public const int Code562 = 562;
        public const int Code568 = 568;
        public const int Code569 = 569;
        public const int Code571 = 571;
        public const int Code572 = 572;
        public const int Code573 = 573;
        public const int Code574 = 574;
        public const int Code575 = 575;
        public const int Code576 = 576;
        public const int Code577 = 577;
        public const int Code578 = 578;
        public const int Code579 = 579;
        public const int Code580 = 580;
    }

    //For PendFileRenameOperation
    [Flags]
    internal enum MoveFileFlags : int
    {
        ReplaceExisting = 0x1,
        CopyAllowed = 0x2,
        /// <summary>
        /// With a null target this asks Windows to delete the file at next boot. It needs
        /// administrator rights.
        /// </summary>
        DelayUntilReboot = 0x4,
        WriteThrough = 0x8,
        CreateHardlink = 0x0010,
        FailIfNotTrackable = 0x0020
    }

    /// <summary>
    /// Values match the native IDOK to IDCONTINUE codes that MessageBox returns; renumbering them
    /// breaks the result checks.
    /// </summary>
    internal enum DialogResultCode : uint
    {
        OkResult = 1,
        CancelResult = 2,
        AbortResult = 3,
        RetryResult = 4,
        IgnoreResult = 5,
        YesResult = 6,
        NoResult = 7,
        CloseResult = 8,
        HelpResult = 9,
        TryAgainResult = 10,
        ContinueResult = 11,
        ServiceNotification = 32000
    }

    internal static class NativeMethods
    {
        /// <summary>
        /// Matches the Windows ERROR_INSTALL_USEREXIT code for a user cancel.
        /// </summary>
        public const int ERROR_USER_EXIT = 1602;

        /// <summary>
        /// SetLastError lets Marshal.GetLastWin32Error report why a false return failed.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool MoveFileEx(
            string lpExistingFileName, string lpNewFileName, MoveFileFlags dwFlags);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CheckTokenMembership(
            [In, Optional] IntPtr TokenHandle, [In] IntPtr SidToCheck,
            [MarshalAs(UnmanagedType.Bool)] out bool IsMember);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool AllocateAndInitializeSid(
            ref SidIdentifierAuthority pIdentifierAuthority, byte nSubAuthorityCount,
            int dwSubAuthority0, int dwSubAuthority1, int dwSubAuthority2, int dwSubAuthority3,
            int dwSubAuthority4, int dwSubAuthority5, int dwSubAuthority6, int dwSubAuthority7,
            out IntPtr pSid);

        [DllImport("advapi32.dll")]
        public static extern IntPtr FreeSid(IntPtr pSid);

        /// <summary>
        /// CharSet.Auto resolves to the Unicode MessageBoxW on NT-based Windows.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern DialogResultCode MessageBox(
            IntPtr hWnd, string text, string caption, MessageBoxFlags type);
    }
}
