/*
 * Removes an installed application in a fixed sequence. Main first asks the user to confirm and
 * then checks for administrator rights. It then opens the 32-bit view of the current-user hive and
 * passes it to three steps. DeleteInstallationFiles finds the installation directory through the
 * registry, deletes what it can, and starts a helper extracted from an embedded resource, giving
 * it this process's id, location and the installation path. DeleteRegistryKeys removes a user key
 * tree and a machine key tree, and DeleteFilesOnDesktop deletes one named file from two desktops.
 * Every message, key name and file name comes from StringTable, and most delete failures are
 * swallowed so one locked item does not stop the rest.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;
using Microsoft.Win32;
using Resources;

namespace Removal
{
    class Cleaner
    {
        const string PRODUCT_CODE = "{BFFB8696-2BFF-4642-8941-4188C4F60EF5}";

        /// <summary>
        /// Entry point. It does no work unless the user answers Yes and the process holds
        /// administrator rights.
        /// </summary>
        static void Main(string[] args)
        {
            //This program must be run as administrator.
            if (NativeMethods.MessageBox(
                IntPtr.Zero,
                StringTable.GetStringAt0(),
                StringTable.GetStringAt1(),
                MessageBoxFlags.YesNoButtons |
                MessageBoxFlags.QuestionIcon) == DialogResultCode.NoResult) {
                // The dialog only offers Yes and No, so any answer other than No lets the
                // uninstall continue.
                Environment.ExitCode = NativeMethods.ERROR_USER_EXIT;
                return;
            }
            Console.WriteLine(StringTable.GetStringAt2());
            // The rights check runs only after the user confirms. On failure a message is shown
            // and the method returns without setting an exit code, so the process ends with the
            // default of 0.
            if (!IsRunningAsAdmin()) {
                NativeMethods.MessageBox(
                    IntPtr.Zero,
                    StringTable.GetStringAt3(),
                    StringTable.GetStringAt1(),
                    MessageBoxFlags.HandIcon);
                return;
            }

            // Disposing this hive handle at the end of the block covers all three steps.
            using (RegistryKey currentUserKey =
                RegistryKey.OpenBaseKey(
                   RegistryHive.CurrentUser, RegistryView.Registry32)) {

                // This step reads the installation path from the registry, so it runs before
                // DeleteRegistryKeys changes any keys.
                DeleteInstallationFiles(currentUserKey);

                DeleteRegistryKeys(currentUserKey);

                DeleteFilesOnDesktop();
            }
        }

        /// <summary>
        /// Removes one subkey tree under the current-user hive and one under the 32-bit machine
        /// hive. Each parent key is opened writable, and a missing parent is skipped.
        /// </summary>
        static void DeleteRegistryKeys(RegistryKey currentUserKey)
        {
            Console.WriteLine(StringTable.GetStringAt4());
            using (RegistryKey userUninstallKey =
                currentUserKey.OpenSubKey(StringTable.GetStringAt5(), true)) {
                // Passing false means a subkey tree that is already gone is ignored instead of
                // throwing.
                userUninstallKey?.DeleteSubKeyTree(StringTable.GetStringAt6(), false);
            }
            using (RegistryKey machineKey =
                RegistryKey.OpenBaseKey(
                   RegistryHive.LocalMachine, RegistryView.Registry32)) {

                // Opening a machine key for writing needs the administrator rights that Main
                // checked earlier.
                RegistryKey shellExtensionKey = machineKey.OpenSubKey(StringTable.GetStringAt7(), true);
                if (shellExtensionKey != null) {
                    shellExtensionKey.DeleteSubKeyTree(
                        StringTable.GetStringAt8(), false);
                    shellExtensionKey.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns the default value of a per-user key when that key exists. Only when the key is
        /// absent does it fall back to a named value under the 32-bit machine hive. If the user key
        /// exists but has no default value, the result is null and the machine key is not
        /// consulted. If neither key exists, the result is also null.
        /// </summary>
        static string readInstallationPath(RegistryKey currentUserKey)
        {
            Console.WriteLine(StringTable.GetStringAt9());
            //Read the application installation path
            string installationPath = null;
            RegistryKey userInstallationDirKey = currentUserKey.OpenSubKey(StringTable.GetStringAt10());
            if (userInstallationDirKey != null) {
                installationPath = (string)userInstallationDirKey.GetValue(null);
                userInstallationDirKey.Dispose();
            } else {
                //If the application is uninstalling under different user account,
                //read the per-machine installation path..
                using (RegistryKey machineKey =
                    RegistryKey.OpenBaseKey(
                       RegistryHive.LocalMachine, RegistryView.Registry32)) {

                    RegistryKey machineInstallationDirKey =
                        machineKey.OpenSubKey(StringTable.GetStringAt11());
                    if (machineInstallationDirKey != null) {
                        installationPath =
                            (string)machineInstallationDirKey.GetValue(
                                StringTable.GetStringAt12());
                        machineInstallationDirKey.Dispose();
                    }
                }
            }
            return installationPath;
        }

        /// <summary>
        /// Deletes every top-level file except the running executable, then every subdirectory,
        /// ignoring per-item errors. The running executable and the directory itself are left for
        /// the helper process.
        /// </summary>
        static void DeleteInstallationFiles(RegistryKey currentUserKey)
        {
            Console.WriteLine(StringTable.GetStringAt13());
            string installationPath = readInstallationPath(currentUserKey);
            // If there is no path, or the path points to a directory that no longer exists,
            // nothing is deleted and no helper is started.
            if (installationPath == null || !Directory.Exists(installationPath)) {
                return;
            }
            string executingFile = Path.GetFileName(Assembly.GetExecutingAssembly().Location);

            //Delete all files without this uninstaller executable.
            foreach (string file in Directory.GetFiles(installationPath)) {
                // Only file names are compared, not full paths, with an ordinal, case-sensitive
                // match.
                if (Path.GetFileName(file) != executingFile) {
                    try {
                        File.Delete(file);
                    } catch { }
                }
            }

            //Delete directories
            foreach (string dir in Directory.GetDirectories(installationPath)) {
                try {
                    // The true argument deletes each subdirectory recursively. If one item is
                    // locked, the whole call throws and that directory is skipped.
                    Directory.Delete(dir, true);
                } catch { }
            }

            //Copy the embedded helper file to temporary directory.
            //This uninstaller executable cannot deleted and must be remained in the installation
            //directory until this uninstaller process exits. Thus we need to delay the deletion of
            //remaining files and directory, which used by this uninstaller itself, after termination
            //of this uninstaller.
            try {
                string tempFilePath = null;
                // A failure anywhere in this block lands in the catch below and is shown in a
                // message box, not thrown. That includes a null stream from CreateTemporaryFile or
                // a missing resource.
                using (FileStream destFile = CreateTemporaryFile(StringTable.GetStringAt14())) {
                    using (Stream sourceFile = typeof(Cleaner).Assembly.GetManifestResourceStream(StringTable.GetStringAt15())) {
                        tempFilePath = destFile.Name;
                        sourceFile.CopyTo(destFile);
                    }
                }

                //Register the helper file to be deleted at next reboot.
                NativeMethods.MoveFileEx(tempFilePath, null, MoveFileFlags.DelayUntilReboot);

                //Execute the helper to finish file removal process.
                // It receives this process id, this executable's location and the installation path.
                using (new FileStream(tempFilePath, FileMode.Open, FileAccess.Read,
                    FileShare.Read | FileShare.Delete, 2048, FileOptions.DeleteOnClose)) {
                    // The process starts while the DeleteOnClose handle is still open.
                    // FileShare.Read and FileShare.Delete let the new process open the file
                    // despite that handle. Once the handle closes, the file is marked for
                    // deletion.
                    Process.Start(new ProcessStartInfo {
                        FileName = tempFilePath,
                        CreateNoWindow = true,
                        WindowStyle = ProcessWindowStyle.Hidden,
                        UseShellExecute = false,
                        Arguments = string.Format(
                            StringTable.GetStringAt16(),
                            Process.GetCurrentProcess().Id,
                            typeof(Cleaner).Assembly.Location,
                            installationPath)
                    });

                    // Keeps the handle open briefly so the helper can start before the file is
                    // marked for deletion.
                    Thread.Sleep(100);
                }
            } catch (Exception ex) {
                NativeMethods.MessageBox(IntPtr.Zero, ex.Message, ex.GetType().Name, MessageBoxFlags.OkButton);
            }
        }

        /// <summary>
        /// Creates a new file in the temp directory and returns it open for writing, or null if
        /// every attempt fails. Any exception counts as a collision, not only an existing file. For
        /// a name such as a.ext, the attempts are a.ext, a0.ext, a1.ext and so on up to a98.ext,
        /// which is 100 tries. The name a99.ext is computed last but never tried.
        /// </summary>
        static FileStream CreateTemporaryFile(string fileName)
        {
            string parentDirPath = System.IO.Path.GetTempPath();
            string fileExtension = Path.GetExtension(fileName);
            string tempFileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);

            string tempFilePath = Path.Combine(parentDirPath, fileName);

            //Try to create file, and tries other file names when the same name file already exists.
            FileStream tempFileStream = null;
            for(int i = 0; i < 100; i++) {
                try {
                    tempFileStream = new FileStream(
                        tempFilePath, FileMode.CreateNew, FileAccess.Write);
                } catch {
                    tempFilePath =
                        Path.Combine(parentDirPath, tempFileNameWithoutExtension + i.ToString() + fileExtension);
                    continue;
                }
                break;
            }
            return tempFileStream;
        }

        /// <summary>
        /// Builds the SID S-1-5-32-544, the built-in Administrators group, and asks
        /// CheckTokenMembership whether the calling thread's token has it enabled. A zero token
        /// handle selects the caller's own token. Under UAC, a filtered token reports false. Any
        /// API failure also yields false.
        /// </summary>
        public static bool IsRunningAsAdmin()
        {
            Console.WriteLine(StringTable.GetStringAt17());
            //bool value to hold our return value
            bool isAdmin;
            SidIdentifierAuthority NtAuthority = SidIdentifierAuthority.CreateNtAuthority();

            bool retVal = NativeMethods.AllocateAndInitializeSid(
                ref NtAuthority, 2, NumericCodes.BuiltinDomainRid,
                NumericCodes.AdminsAliasRid,
                0, 0, 0, 0, 0, 0, out IntPtr ptrSid);

            if (!retVal) {
                return false;
            }

            bool checkMembershipResult =
                NativeMethods.CheckTokenMembership(IntPtr.Zero, ptrSid, out isAdmin);
            // The SID is freed before the membership result is checked, so it is released on both
            // the success path and the failure path.
            NativeMethods.FreeSid(ptrSid);
            ptrSid = IntPtr.Zero;

            if (!checkMembershipResult) {
                return false;
            }
            return isAdmin;
        }

        /// <summary>
        /// Tries the per-user desktop and the all-users desktop. File.Delete does not throw for a
        /// missing file, and any other error is ignored.
        /// </summary>
        static void DeleteFilesOnDesktop()
        {
            Console.WriteLine(StringTable.GetStringAt18());

            List<string> desktopPathList = new List<string>
            {
                Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory)
            };

            foreach (string desktopPath in desktopPathList) {
                string shortcutFile = Path.Combine(desktopPath, StringTable.GetStringAt19());
                try {
                    File.Delete(shortcutFile);
                } catch { }
            }
        }
    }


    //Structures used in Cleaner class.
    [StructLayout(LayoutKind.Sequential)]
    internal struct SidIdentifierAuthority
    {
        /// <summary>
        /// Marshals as six inline bytes, so Value must hold exactly six elements when it is passed
        /// to AllocateAndInitializeSid.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6, ArraySubType = UnmanagedType.I1)]
        public byte[] Value;

        public static SidIdentifierAuthority CreateNtAuthority()
        {
            // A value of 5 in the last byte, with the others zero, is the NT authority used for
            // the Administrators SID.
            return new SidIdentifierAuthority {
                Value = new byte[] { 0, 0, 0, 0, 0, 5 }
            };
        }
    }
}
