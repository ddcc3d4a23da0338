namespace Audio
{
    using System.ComponentModel;
    using App.Strings;

    /// <summary>
    /// Process-wide user settings shared by all screens, like GameState not persisted: sound
    /// starts on with every run. Listeners are told of each change through PropertyChanged, with
    /// StringTable.SoundEnabledKey() as the property name.
    /// </summary>
    internal static class Settings2
    {
        private static readonly object sync = new object();

        private static bool soundEnabled = true;

        private static PropertyChangedEventHandler propertyChanged;

        private static bool snapshotsEnabled = true;

        public static bool SoundEnabled()
        {
            return soundEnabled;
        }

        /// <summary>
        /// Setting the value it already has raises no event.
        /// </summary>
        public static void SoundEnabled(bool value)
        {
            if (soundEnabled == value)
            {
                return;
            }

            soundEnabled = value;
            OnPropertyChanged(StringTable.SoundEnabledKey());
        }

        /// <summary>
        /// Whether the body-tracking plug-ins save snapshots of the players at the end of a round.
        /// </summary>
        public static bool SnapshotsEnabled()
        {
            return snapshotsEnabled;
        }

        public static void AddPropertyChanged(PropertyChangedEventHandler handler)
        {
            lock (sync)
            {
                propertyChanged += handler;
            }
        }

        public static void RemovePropertyChanged(PropertyChangedEventHandler handler)
        {
            lock (sync)
            {
                propertyChanged -= handler;
            }
        }

        private static void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = propertyChanged;
            if (handler != null)
            {
                handler(null, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
