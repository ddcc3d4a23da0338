namespace Core
{
    using System.Globalization;
    using System.Threading;
    using App.Strings;

    /// <summary>
    /// Culture and display names for text shown to the player.
    /// </summary>
    internal static class DisplayTextExtensions
    {
        private static CultureInfo culture;

        /// <summary>
        /// Gives the calling thread the game's culture (the locale of its texts, as in
        /// TextStyle.Default), since pool threads do not take it from the main thread. A locale the
        /// system does not know leaves the thread's culture as it is.
        /// </summary>
        public static void ApplyCulture()
        {
            if (culture == null)
            {
                try
                {
                    culture = CultureInfo.GetCultureInfo(StringTable.fv());
                }
                catch (CultureNotFoundException)
                {
                    return;
                }
            }

            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
        }

        /// <summary>
        /// The name of the game type that plays a phase (ScreenManager.CreateScreen), as the
        /// launcher's Games page names them.
        /// </summary>
        public static string ToDisplayName(this Phase phase)
        {
            switch (phase)
            {
                case Phase.Active:
                    return GameText.BalloonsLabel;
                case Phase.Failed:
                    return GameText.SortingLabel;
                case Phase.Paused:
                    return GameText.FootballLabel;
                case Phase.Completed:
                    return GameText.EventsLabel;
                case Phase.Exited:
                    return GameText.BasketsLabel;
                case Phase.Resumed:
                    return GameText.RoutesLabel;
                default:
                    return phase.ToString();
            }
        }
    }
}
