/*
 * Resolves sound names to files under a root directory and builds SoundClip objects, keeping each
 * one so the loader's Dispose can release them all. Lookup tries the name as given first. It then
 * tries the extension chosen for the format, and finally a fallback extension. If none of these
 * files exists, it throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using App.Strings;

namespace Audio
{
    internal class SoundLoader : IDisposable
    {
        private readonly List<IDisposable> sounds;
        private readonly string rootDirectory;

        public SoundLoader(string rootDirectory)
        {
            this.sounds = new List<IDisposable>();
            // Swaps the alternate directory separator for the platform separator, so both '/' and
            // '\' work in the root and in names.
            this.rootDirectory = rootDirectory.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
        }

        public SoundClip Open(string name)
        {
            return this.OpenWithFormat(name, AudioState.On);
        }

        public SoundClip OpenStreamed(string name)
        {
            return this.OpenWithFormat(name, AudioState.Off);
        }

        /// <summary>
        /// Each step is tried only if the one before found no file. ChangeExtension replaces any
        /// extension the name already has. If none of the paths exists, an ArgumentException that
        /// includes the requested name is thrown.
        /// </summary>
        public SoundClip OpenWithFormat(string name, AudioState format)
        {
            string relativePath = name.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            string path = Path.Combine(this.rootDirectory, relativePath);
            if (!File.Exists(path))
            {
                path = this.ResolvePath(format, relativePath, path);
                if (!File.Exists(path))
                {
                    path = Path.ChangeExtension(Path.Combine(this.rootDirectory, relativePath), StringTable.FallbackSoundExtension());
                }
            }

            if (!File.Exists(path))
            {
                throw new ArgumentException(StringTable.SoundNotFound() + name);
            }

            SoundClip clip = new SoundClip(path, format);
            // Every clip opened here is owned by the loader, and it is disposed when the loader is
            // disposed.
            this.sounds.Add(clip);
            return clip;
        }

        /// <summary>
        /// AudioState.On selects the primary extension and the enum's default value selects the
        /// secondary one. Any other value throws NotSupportedException, though only when the exact
        /// path was missing.
        /// </summary>
        private string ResolvePath(AudioState format, string relativePath, string path)
        {
            AudioState state = format;
            if (state != AudioState.On)
            {
                if (state != default(AudioState))
                {
                    throw new NotSupportedException(StringTable.UnsupportedSoundFormat() + format);
                }

                path = Path.ChangeExtension(Path.Combine(this.rootDirectory, relativePath), StringTable.SecondarySoundExtension());
            }
            else
            {
                path = Path.ChangeExtension(Path.Combine(this.rootDirectory, relativePath), StringTable.PrimarySoundExtension());
            }

            return path;
        }

        /// <summary>
        /// The list is not cleared, so a second call disposes the clips again, and
        /// SoundClip.Dispose returns early on that repeat.
        /// </summary>
        public void Dispose()
        {
            foreach (IDisposable sound in this.sounds)
            {
                sound.Dispose();
            }
        }
    }
}
