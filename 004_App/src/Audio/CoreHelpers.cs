namespace Audio
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Runtime.ExceptionServices;
    using System.Security;
    using System.Security.Cryptography;
    using System.Text;
    using System.Windows;
    using App.Strings;
    using Core2;
    using Game;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;
    using Application = System.Windows.Application;

    /// <summary>
    /// Contains commonly used static methods and properties.
    /// </summary>
    public static class CoreHelpers
    {
        private static string applicationDirectory;

        private static string commonDataDirectory;

        private static Version installedVersion;

        private static string personalDataDirectory;

        /// <summary>
        /// Gets the application directory.
        /// </summary>
        /// <returns>The application directory path.</returns>
        public static string GetAppDirectory()
        {
            // The path is resolved once and cached for the life of the process; later calls never
            // query the assembly location again.
            if (applicationDirectory == null)
            {
                applicationDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            }

            return applicationDirectory;
        }

        /// <summary>
        /// Creates a file path in the application directory.
        /// </summary>
        /// <param name="path">File path.</param>
        /// <returns>Combined path with the application directory path and specified path.</returns>
        public static string GetAppFilePath(string path)
        {
            return Path.Combine(GetAppDirectory(), path);
        }

        /// <summary>
        /// Gets the common data directory.
        /// </summary>
        /// <returns>The common data directory path.</returns>
        public static string GetCommonDataDirectory()
        {
            // The check treats an empty string like null, so a failed or empty combination is
            // retried on the next call rather than cached.
            if (string.IsNullOrEmpty(commonDataDirectory))
            {
                commonDataDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments), StringTable.Text051());
                // The folder is created eagerly, and any filesystem error here propagates to the
                // caller, unlike the personal directory below.
                if (!Directory.Exists(commonDataDirectory))
                {
                    Directory.CreateDirectory(commonDataDirectory);
                }
            }

            return commonDataDirectory;
        }

        /// <summary>
        /// Creates a file path in the common data directory.
        /// </summary>
        /// <param name="path">File path.</param>
        /// <returns>Combined path with the common directory path and specified path.</returns>
        public static string GetCommonDataFilePath(string path)
        {
            return Path.Combine(GetCommonDataDirectory(), path);
        }

        /// <summary>
        /// Gets the version of the installed game.
        /// </summary>
        /// <returns>The version of the installed game.</returns>
        /// <remarks>
        /// Assumes the installed version will not change for the lifetime of the process.
        /// </remarks>
        public static Version GetAppVersion()
        {
            // The parsed version is cached, so a bad string table entry is logged only once per
            // process.
            if (installedVersion == null)
            {
                try
                {
                    installedVersion = new Version(StringTable.Text335());
                }
                catch (Exception e)
                {
                    Log.LogError(e);
                    installedVersion = new Version(1, 0, 0, 0);
                }
            }

            return installedVersion;
        }

        /// <summary>
        /// Gets the personal data directory.
        /// </summary>
        /// <returns>The personal data directory path.</returns>
        public static string GetPersonalDirectory()
        {
            if (personalDataDirectory == null)
            {
                personalDataDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), StringTable.Text051());

                if (!Directory.Exists(personalDataDirectory))
                {
                    // Creation failures are swallowed, so callers may receive a path to a folder
                    // that does not exist.
                    try
                    {
                        Directory.CreateDirectory(personalDataDirectory);
                    }
                    catch (Exception)
                    {
                        // Ignore any filesystem issues.
                    }
                }
            }

            return personalDataDirectory;
        }

        /// <summary>
        /// Creates a file path in the personal data directory.
        /// </summary>
        /// <param name="path">File path.</param>
        /// <returns>Combined path with the personal directory path and specified path.</returns>
        public static string GetPersonalFilePath(string path)
        {
            return Path.Combine(GetPersonalDirectory(), path);
        }

        /// <summary>
        /// Creates a timestamped file path in a subdirectory of the personal data directory.
        /// </summary>
        public static string CreateTimestampedPath()
        {
            // The subdirectory is created on demand before the timestamped name is combined with
            // it.
            var tempDirectory = new DirectoryInfo(GetPersonalFilePath(StringTable.Fc()));
            if (!tempDirectory.Exists)
            {
                tempDirectory.Create();
            }

            DateTime now = DateTime.Now;
            // The format receives seven values (year, month, day, hour, minute, millisecond,
            // millisecond); which of them appear depends on the format string.
            string name = string.Format(StringTable.FD(), now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Millisecond, now.Millisecond);

            return Path.Combine(tempDirectory.ToString(), name);
        }

        /// <summary>
        /// Gets the slash replacement for the content root directory.
        /// </summary>
        /// <param name="contentManager">The content manager.</param>
        /// <returns>The slash replacement.</returns>
        public static string GetContentSlashReplacement(ContentManager contentManager)
        {
            return GetSlashReplacement(contentManager.RootDirectory);
        }

        /// <summary>
        /// Builds a string with one replacement segment for every slash in the content path.
        /// </summary>
        /// <param name="contentPath">The content path.</param>
        /// <returns>The slash replacement.</returns>
        public static string GetSlashReplacement(string contentPath)
        {
            string content = string.Empty;
            // A content path equal to the root marker yields an empty replacement; otherwise one
            // segment is appended per forward slash, e.g. "a/b/c" gives two segments.
            if (contentPath != StringTable.Fd())
            {
                var builder = new StringBuilder();
                for (int i = 0; i < contentPath.Length; i++)
                {
                    // Only forward slashes are counted; backslashes do not produce a segment.
                    if (contentPath[i] == '/')
                    {
                        builder.Append(StringTable.FE());
                    }
                }

                content = builder.ToString();
            }

            return content;
        }

        /// <summary>
        /// Centers smaller rectangles in relation to a larger rectangle.
        /// </summary>
        /// <param name="largeRectangle">The larger rectangle.</param>
        /// <param name="smallRectangle">The smaller rectangle.</param>
        /// <returns>The rectangle coordinates.</returns>
        public static Vector2 HalveDifference(Vector2 largeRectangle, Vector2 smallRectangle)
        {
            // A negative result means the smaller size is actually larger on that axis; no
            // clamping is done.
            return new Vector2((largeRectangle.X - smallRectangle.X) / 2, (largeRectangle.Y - smallRectangle.Y) / 2);
        }

        /// <summary>
        /// Centers smaller rectangles in relation to a larger rectangle.
        /// </summary>
        /// <param name="largeRectangle">The larger rectangle.</param>
        /// <param name="textWidth">The text width.</param>
        /// <returns>The text position.</returns>
        public static Vector2 HalveXOffset(Vector2 largeRectangle, float textWidth)
        {
            return new Vector2((largeRectangle.X - textWidth) / 2, largeRectangle.Y);
        }

        /// <summary>
        /// Determines whether the specified rectangle contains the vector.
        /// </summary>
        /// <param name="rectangle">The rectangle.</param>
        /// <param name="vector">The vector.</param>
        /// <returns>True is the rectangle contains the vector; otherwise, false.</returns>
        public static bool ContainsPoint(Rectangle rectangle, Vector2 vector)
        {
            // The left and top edges are exclusive and the right and bottom edges inclusive, so a
            // point exactly on X or Y is outside.
            return rectangle.X < vector.X && rectangle.Y < vector.Y && rectangle.Right >= vector.X && rectangle.Bottom >= vector.Y;
        }

        public static void DoNothing()
        {
        }

        /// <summary>
        /// Handles fatal exceptions.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <param name="exit">if set to <c>true</c> [exit].</param>
        public static void ShowErrorAndExit(object exception, bool exit = true)
        {
            Log.LogError(exception);
            // The session is flushed before any dialog, because the process may exit right after
            // it.
            SessionReporter.Flush();

            var isHandled = false;
            // The whole inner exception chain is searched, so a wrapped device or audio failure
            // still gets its specific message.
            for (Exception e = exception as Exception; e != null; e = e.InnerException)
            {
                if (e is NoSuitableGraphicsDeviceException)
                {
                    isHandled = true;
                    ShowErrorMessageBox(StringTable.Fe());
                    break; 
                }

                if (e is NoAudioHardwareException)
                {
                    isHandled = true;
                    ShowErrorMessageBox(StringTable.FF());
                    break;
                }
            }

            // Only one dialog is ever shown: a specific one if a known cause was found, otherwise
            // the generic one.
            if (!isHandled)
            {
                ShowErrorMessageBox(StringTable.Ff());
            }

            if (exit)
            {
                // Exit code 1 marks an abnormal termination.
                Environment.Exit(1);
            }
        }

        private static void ExitFullScreen()
        {
            // Leaving full screen is best effort; a failure is only logged so the error dialog can
            // still appear.
            try
            {
                if (MainGame.Instance() != null)
                {
                    GraphicsDeviceManager graphics = MainGame.Instance().Graphics();
                    if (graphics != null)
                    {
                        graphics.IsFullScreen = false;
                    }
                }
            }
            catch (Exception e)
            {
                Log.LogWarning(StringTable.FG(), e);
            }
        }

        /// <summary>
        /// Displays a fatal error dialog.
        /// </summary>
        /// <param name="message">The message.</param>
        public static void ShowErrorMessageBox(string message)
        {
            // Full screen is left first so the modal dialog is not hidden behind the game window.
            ExitFullScreen();

            // The thread's windows are destroyed and the cursor shown so the message box is
            // visible and usable.
            ShellInterop.DestroyThreadWindows();
            ShellInterop.ShowCursor(true);

            const ViewFlags UtilityFlags = ViewFlags.Option48
                                                        | ViewFlags.Option8192
                                                        | ViewFlags.Option65536
                                                        | ViewFlags.Option262144;
            ShellInterop.MessageBoxW(IntPtr.Zero, message, StringTable.Text051(), UtilityFlags);
        }

        /// <summary>
        /// Halts execution until the specified action is successfully completed.
        /// </summary>
        /// <param name="maxAttempts">Maximum number of attempts.</param>
        /// <param name="action">The action to attempt.</param>
        /// <param name="errorMessage">The error message.</param>
        /// <returns>True if the action was completed; otherwise, false.</returns>
        /// <remarks>
        /// To stop attempting indefinitely, pass <see cref="int.MaxValue"/> as maximum attempts.
        /// </remarks>
        public static bool TryInvokeWithRetries(int maxAttempts, System.Action action, string errorMessage)
        {
            int attempts = maxAttempts;
            bool success = false;
            Exception exception = null;
            // The action runs until it succeeds or the attempts run out; zero or a negative count
            // never invokes it and returns false.
            while (attempts > 0)
            {
                try
                {
                    action.Invoke();
                    attempts = 0;
                    success = true;
                }
                catch (Exception e)
                {
                    attempts--;
                    exception = e;
                }
            }

            if (!success)
            {
                // Only the last exception is logged, once, after all attempts have failed.
                Log.LogWarning(errorMessage, exception);
            }

            return success;
        }

        public static void DisposeAll<T>(ref T[] values) where T : class, IDisposable
        {
            if (values == null)
            {
                return;
            }

            for (int i = 0; i < values.Length; i++)
            {
                // Each element is disposed and set to null in place; failures in one element do
                // not stop the rest.
                DisposeSafely(ref values[i]);
            }
        }

        /// <summary>
        /// This attribute lets the catch below also receive corrupted-state exceptions, which a
        /// plain catch would not see.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public static void DisposeSafely<T>(ref T value) where T : class, IDisposable
        {
            if (value != null)
            {
                try
                {
                    value.Dispose();
                    // The reference is cleared only when Dispose returns normally; after an
                    // exception it keeps the old instance.
                    value = default(T);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// This matches TryInvokeWithRetries, but corrupted-state exceptions are also caught and
        /// counted as failed attempts.
        /// </summary>
        [SecurityCritical]
        [HandleProcessCorruptedStateExceptions]
        public static bool TryInvokeWithRetriesCritical(int maxAttempts, System.Action action, string errorMessage)
        {
            int attempts = maxAttempts;
            bool success = false;
            Exception exception = null;
            while (attempts > 0)
            {
                try
                {
                    action.Invoke();
                    attempts = 0;
                    success = true;
                }
                catch (Exception e)
                {
                    attempts--;
                    exception = e;
                }
            }

            if (!success)
            {
                Log.LogWarning(errorMessage, exception);
            }

            return success;
        }

        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public static void InvokeSafely(System.Action action, string errorMessage)
        {
            try
            {
                action.Invoke();
            }
            catch (Exception exception)
            {
                if (exception != null)
                {
                    Log.LogWarning(errorMessage, exception);
                }
            }
        }

        /// <summary>
        /// Provides a default value when nullable value is null.
        /// </summary>
        /// <typeparam name="T">Type of the nullable.</typeparam>
        /// <param name="value">The value to check for.</param>
        /// <param name="defaultValue">Value to provide if value is null.</param>
        /// <returns>Nullable value or default value if null.</returns>
        public static T GetValueOr<T>(this T? value, T defaultValue) where T : struct
        {
            if (value.HasValue)
            {
                return value.Value;
            }

            return defaultValue;
        }

        /// <summary>
        /// Determines whether the value differs from the default value of its type.
        /// </summary>
        /// <typeparam name="T">Type of the value.</typeparam>
        /// <param name="value">Value to check.</param>
        /// <returns>True if the value is not the default value; otherwise, false.</returns>
        public static bool IsNotDefault<T>(this T value)
        {
            // This uses object.Equals, so for reference types only null counts as default, and
            // value types are boxed.
            return !object.Equals(default(T), value);
        }

        /// <summary>
        /// Determines whether the value is zero.
        /// </summary>
        /// <typeparam name="T">Type of the value.</typeparam>
        /// <param name="value">Value to check.</param>
        /// <returns>True if the value has no size or is zero; otherwise, false.</returns>
        public static bool IsDefault<T>(this T value) where T : struct
        {
            return value.Equals(default(T));
        }

        /// <summary>
        /// Computes the MD5 hash of the UTF8-encoded string.
        /// </summary>
        /// <param name="value">String to compute the hash for.</param>
        /// <returns>The computed MD5 hash.</returns>
        public static string HashString(string value)
        {
            return ComputeHash(Encoding.UTF8.GetBytes(value));
        }

        /// <summary>
        /// Computes the MD5 hash of the file.
        /// </summary>
        /// <param name="path">Path to the file.</param>
        /// <returns>The computed MD5 hash.</returns>
        public static string HashFile(string path)
        {
            return ComputeHash(File.ReadAllBytes(path));
        }

        /// <summary>
        /// The result is the hex text from BitConverter, with separators replaced, e.g. "0A-1B"
        /// becomes "0A1B" when the replacement is empty.
        /// </summary>
        private static string ComputeHash(byte[] bytes)
        {
            using (var provider = new MD5CryptoServiceProvider())
            {
                return BitConverter.ToString(provider.ComputeHash(bytes)).Replace(StringTable.Text048(), StringTable.Text163());
            }
        }

        /// <summary>
        /// Unloads a screen if it is not null.
        /// </summary>
        /// <param name="manager">Screen to unload.</param>
        public static void UnloadContentSafely(IScreen manager)
        {
            if (manager != null)
            {
                manager.UnloadContent();
            }
        }

        /// <summary>
        /// Dispose of something if it is not null, returning null.
        /// </summary>
        /// <param name="disposable">Value to dispose.</param>
        /// <returns>A null value.</returns>
        public static IDisposable DisposeAndClear(IDisposable disposable)
        {
            if (disposable != null)
            {
                disposable.Dispose();
            }

            // Callers assign the result back to their field so the disposed instance is dropped in
            // the same statement.
            return null;
        }

        /// <summary>
        /// Uses a reference size to calculate a proportional size.
        /// </summary>
        /// <param name="referenceSize">The reference size.</param>
        /// <param name="height">The height to use.</param>
        /// <returns>The calculated reference size.</returns>
        public static Vector2 ScaleKeepingAspect(Vector2 referenceSize, float height)
        {
            // A zero reference size returns zero; a zero Y with nonzero X still divides by zero
            // and gives infinity or NaN.
            if (Vector2.Zero == referenceSize)
            {
                return Vector2.Zero;
            }

            Vector2 result;
            result.Y = height;
            // The width scales by the same ratio as the height, e.g. reference 200x100 at height
            // 50 gives 100x50.
            result.X = height / referenceSize.Y * referenceSize.X;
            return result;
        }

        /// <summary>
        /// Cleanly quits the application.
        /// </summary>
        public static void ShutdownApplication()
        {
            // The process is forced to exit only when neither the game nor a WPF application is
            // running to shut down normally.
            var quit = true;

            if (MainGame.Instance() != null)
            {
                MainGame.Instance().Exit();
                quit = false;
            }

            if (Application.Current != null)
            {
                Application.Current.Shutdown();
                quit = false;
            }

            if (quit)
            {
                Environment.Exit(0);
            }
        }
    }
}
