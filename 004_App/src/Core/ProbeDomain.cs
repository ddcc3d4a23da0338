using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using App.Strings;

namespace Core
{
    /// <summary>
    /// Owns a temporary collectible load context named after the probed assembly (.NET has no
    /// AppDomains to create); Dispose unloads it and is safe to call twice.
    /// </summary>
    internal class ProbeDomain : IDisposable
    {
        private static readonly string AssemblyNameFormat = StringTable.Text078();
        private static readonly string ProbeTypeName = StringTable.Text079();
        private AssemblyLoadContext domain;
        private string assemblyName;

        public ProbeDomain(string name)
        {
            domain = new AssemblyLoadContext(name, true);
            assemblyName = name;
        }

        /// <summary>
        /// True only if the named type can be created in the probe domain; any exception means the
        /// assembly counts as unavailable.
        /// </summary>
        public bool TryLoad()
        {
            try
            {
                var name = new AssemblyName(string.Format(AssemblyNameFormat, assemblyName));
                domain.LoadFromAssemblyName(name).CreateInstance(ProbeTypeName).ToString();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void Dispose()
        {
            if (domain != null)
            {
                domain.Unload();
                domain = null;
            }
        }
    }
}
