namespace Core2
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using Audio;

    /// <summary>
    /// Keeps a report of this run of the game: the games being played (registered by the game
    /// screens) and the errors logged. Flush appends it to a file in the personal data folder, one
    /// JSON object a line: the session first, then one line per error recorded since the last
    /// flush.
    /// </summary>
    internal static class SessionReporter
    {
        private const string ReportFileName = "sessions.log";

        /// <summary>
        /// Errors past this many between two flushes are dropped, so a fault repeated every frame
        /// cannot fill memory.
        /// </summary>
        private const int MaxErrors = 100;

        private static readonly object sync = new object();

        private static readonly List<Exception> errors = new List<Exception>();

        private static readonly Session current = new Session();

        public static Session CurrentSession()
        {
            return current;
        }

        public static void RecordError(Exception exception)
        {
            if (exception == null)
            {
                return;
            }

            lock (sync)
            {
                if (errors.Count < MaxErrors)
                {
                    errors.Add(exception);
                }
            }
        }

        /// <summary>
        /// Never throws: it runs on the way out of a crash (CoreHelpers.ShowErrorAndExit).
        /// </summary>
        public static void Flush()
        {
            try
            {
                var builder = new StringBuilder();
                lock (sync)
                {
                    current.Write(builder);
                    builder.AppendLine();
                    foreach (Exception error in errors)
                    {
                        JsonWriter.WriteObjectStart(builder);
                        JsonWriter.WriteGuidMember(builder, "session", current.Id());
                        JsonWriter.WriteStringMember(builder, "type", error.GetType().FullName);
                        JsonWriter.WriteStringMember(builder, "message", error.Message);
                        JsonWriter.WriteStringMember(builder, "stack", error.StackTrace);
                        JsonWriter.WriteObjectEnd(builder);
                        builder.AppendLine();
                    }

                    File.AppendAllText(CoreHelpers.GetPersonalFilePath(ReportFileName), builder.ToString(), Encoding.UTF8);
                    errors.Clear();
                }
            }
            catch (Exception)
            {
                // The report is best effort; a failure to write it must not hide the original error.
            }
        }

        /// <summary>
        /// One run of the game and the game sessions registered in it.
        /// </summary>
        internal sealed class Session
        {
            private readonly Guid id = Guid.NewGuid();

            private readonly DateTime started = DateTime.Now;

            private readonly List<IGameSession> games = new List<IGameSession>();

            public Guid Id()
            {
                return id;
            }

            public void Add(IGameSession game)
            {
                lock (sync)
                {
                    games.Add(game);
                }
            }

            public void Remove(IGameSession game)
            {
                lock (sync)
                {
                    games.Remove(game);
                }
            }

            /// <summary>
            /// Clears every registration of a finished game, before it is played again (Retry on
            /// the result screens).
            /// </summary>
            public void B(IGameSession game)
            {
                lock (sync)
                {
                    games.RemoveAll(registered => registered == game);
                }
            }

            /// <summary>
            /// Writes the session as one JSON object; games lists the keys of the games being
            /// played, separated by ';'. The caller holds the lock.
            /// </summary>
            public void Write(StringBuilder builder)
            {
                var keys = new List<string>();
                foreach (IGameSession game in games)
                {
                    keys.Add(game.Descriptor() != null ? game.Descriptor().Key() : string.Empty);
                }

                JsonWriter.WriteObjectStart(builder);
                JsonWriter.WriteGuidMember(builder, "session", id);
                JsonWriter.WriteDateMember(builder, "started", started);
                JsonWriter.WriteDateMember(builder, "written", DateTime.Now);
                JsonWriter.WriteStringMember(builder, "version", CoreHelpers.GetAppVersion().ToString());
                JsonWriter.WriteStringMember(builder, "games", string.Join(";", keys));
                JsonWriter.WriteObjectEnd(builder);
            }
        }
    }
}
