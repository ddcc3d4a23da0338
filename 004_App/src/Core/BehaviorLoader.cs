/*
 * Chooses and builds the level controller the app runs, drawing on up to two plug-in assemblies.
 * CreateBehavior maps an alignment to one of four loaders, and the settings loader reads a number
 * from a file to pick among the other three. Each loader first probes an assembly by name in a
 * throwaway load context, then loads the file from the app directory and creates its one type that
 * implements ILevelController. When both plug-ins are present they are wrapped in a
 * TransitionComponent that races them. When nothing can be built a DefaultComponent is returned,
 * and the source actually used is logged.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using App.Strings;
using Audio;
using Exercises;
using Game;
using NumberWords;

namespace Core
{
    internal static class BehaviorLoader
    {
        /// <summary>
        /// These names go to ProbeAssembly only; CreatePrimary and CreateSecondary load files named
        /// by separate string-table entries.
        /// </summary>
        private static readonly string PrimaryAssemblyName;
        private static readonly string SecondaryAssemblyName;

        static BehaviorLoader()
        {
            PrimaryAssemblyName = StringTable.Text046();
            SecondaryAssemblyName = StringTable.Text077();
        }

        /// <summary>
        /// Top and any unlisted value read the choice from the settings file; Bottom forces the
        /// primary plug-in, Start the secondary, and End tries both.
        /// </summary>
        public static ILevelController CreateBehavior(Alignment2 alignment)
        {
            switch (alignment)
            {
                case Alignment2.Top:
                    return LoadFromSettings();
                case Alignment2.Bottom:
                    return LoadPrimary();
                case Alignment2.Start:
                    return LoadSecondary();
                case Alignment2.End:
                    return LoadCombined();
                default:
                    return LoadFromSettings();
            }
        }

        /// <summary>
        /// Every LoadSource member has a case, so the throw is reached only by a value cast from
        /// outside the enum.
        /// </summary>
        private static void LogSource(LoadSource source)
        {
            switch (source)
            {
                case LoadSource.None:
                    Log.LogInfo(StringTable.Text062());
                    break;
                case LoadSource.Primary:
                    Log.LogInfo(StringTable.Text063());
                    break;
                case LoadSource.Secondary:
                    Log.LogInfo(StringTable.Text064());
                    break;
                case LoadSource.Combined:
                    Log.LogInfo(StringTable.Text065());
                    break;
                default:
                    throw new NotSupportedException(StringTable.Text066());
            }
        }

        /// <summary>
        /// Returns true only when the named assembly loads and its probe type can be instantiated;
        /// the using block unloads the temporary context whether or not that succeeds.
        /// </summary>
        internal static bool ProbeAssembly(string assemblyName)
        {
            using (var domain = new ProbeDomain(assemblyName))
            {
                return domain.TryLoad();
            }
        }

        private static ILevelController LoadFromSettings()
        {
            Log.LogInfo(StringTable.Text067());
            // With a license file present the setting is read from the shared data folder,
            // otherwise from the user's personal folder.
            string file = !ProductInfo.HasLicenseFile ? CoreHelpers.GetPersonalFilePath(StringTable.Text068()) : CoreHelpers.GetCommonDataFilePath(StringTable.Text068());

            try
            {
                // The whole file must parse as an integer: 1 picks primary, 2 picks secondary, and
                // any other number picks combined. A missing file or text that is not a number
                // lands in the catch, which also falls back to combined.
                switch (int.Parse(File.ReadAllText(file, Encoding.UTF8)))
                {
                    case 1:
                        return LoadPrimary();
                    case 2:
                        return LoadSecondary();
                    default:
                        return LoadCombined();
                }
            }
            catch (Exception e)
            {
                Log.LogWarning(StringTable.Text069(), e);
                return LoadCombined();
            }
        }

        private static ILevelController LoadPrimary()
        {
            Log.LogInfo(StringTable.Text070());

            var main = default(ILevelController);
            var loaded = LoadSource.None;

            if (ProbeAssembly(PrimaryAssemblyName))
            {
                main = CreatePrimary();
                loaded = LoadSource.Primary;
            }

            // A passing probe does not guarantee a controller, because CreatePrimary returns null
            // on failure; this fallback means the method never returns null.
            if (main == null)
            {
                main = new DefaultComponent();
                loaded = LoadSource.None;
            }

            LogSource(loaded);
            return main;
        }

        private static ILevelController LoadSecondary()
        {
            Log.LogInfo(StringTable.Text071());

            var main = default(ILevelController);
            var loaded = LoadSource.None;

            if (ProbeAssembly(SecondaryAssemblyName))
            {
                main = CreateSecondary();
                loaded = LoadSource.Secondary;
            }

            // Same null fallback as in LoadPrimary, for when CreateSecondary fails.
            if (main == null)
            {
                main = new DefaultComponent();
                loaded = LoadSource.None;
            }

            LogSource(loaded);
            return main;
        }

        private static ILevelController LoadCombined()
        {
            Log.LogInfo(StringTable.Text072());

            var main = default(ILevelController);
            var loaded = LoadSource.None;

            var hasPrimary = ProbeAssembly(PrimaryAssemblyName);
            var hasSecondary = ProbeAssembly(SecondaryAssemblyName);

            // With both probes passing, the two controllers race inside a TransitionComponent;
            // with only one, that controller is used alone. Example: the primary is missing and
            // the secondary is present, so hasPrimary is false and hasSecondary is true, the
            // secondary branch runs, and the result is logged as Secondary.
            if (hasPrimary && hasSecondary)
            {
                main = new TransitionComponent(CreatePrimary(), CreateSecondary());
                loaded = LoadSource.Combined;
            }
            else if (hasSecondary)
            {
                main = CreateSecondary();
                loaded = LoadSource.Secondary;
            }
            else if (hasPrimary)
            {
                main = CreatePrimary();
                loaded = LoadSource.Primary;
            }

            if (main == null)
            {
                main = new DefaultComponent();
                loaded = LoadSource.None;
            }

            LogSource(loaded);
            return main;
        }

        private static ILevelController CreatePrimary()
        {
            try
            {
                var path = Path.Combine(CoreHelpers.GetAppDirectory(), StringTable.Text073());
                var assembly = Assembly.LoadFrom(path);
                // Exactly one type must implement ILevelController. With none, SingleOrDefault
                // gives null and CreateInstance throws; with two or more, SingleOrDefault itself
                // throws. Either way the catch logs and returns null. The type also needs a public
                // parameterless constructor.
                var main = assembly.DefinedTypes.Where(p => typeof (ILevelController).IsAssignableFrom(p)).SingleOrDefault();
                return (ILevelController) Activator.CreateInstance(main);
            }
            catch (Exception e)
            {
                Log.LogWarning(StringTable.Text074() + e);
                return null;
            }
        }

        private static ILevelController CreateSecondary()
        {
            try
            {
                var path = Path.Combine(CoreHelpers.GetAppDirectory(), StringTable.Text075());
                var assembly = Assembly.LoadFrom(path);
                // Mirrors CreatePrimary, with the secondary file name and warning text.
                var main = assembly.DefinedTypes.Where(p => typeof (ILevelController).IsAssignableFrom(p)).SingleOrDefault();
                return (ILevelController) Activator.CreateInstance(main);
            }
            catch (Exception e)
            {
                Log.LogWarning(StringTable.Text076() + e);
                return null;
            }
        }

        /// <summary>
        /// Records which path produced the returned controller; only LogSource reads it.
        /// </summary>
        private enum LoadSource
        {
            None,
            Primary,
            Secondary,
            Combined
        }
    }
}
