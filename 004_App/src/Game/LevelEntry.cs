/*
 * Game-info entry backed by a Template. The constructor makes one ResourceKey per phase in the
 * template's Items, lookups go to template.Resolve, and the title and name come from the template.
 */
using App.Screens2;
using App.Strings;
using Audio;
using Core;
using Core2;
using Exercises;
using Microsoft.Xna.Framework;
using Puzzles;
using System.Collections.Generic;

namespace Game
{
    public class LevelEntry : IGameInfo
    {
        private readonly string subtitle;

        private readonly ISet<ResourceKey> entries;

        private readonly Template template;

        public Template GetData()
        {
            return template;
        }

        public string Title()
        {
            return template.Description;
        }

        public ISet<ResourceKey> GetEntries()
        {
            return entries;
        }

        public string Subtitle()
        {
            return subtitle;
        }

        public string Description()
        {
            return StringTable.DefaultDescription();
        }

        public LevelEntry(Template template)
        {
            this.template = template;
            subtitle = StringTable.DefaultSubtitle();
            // Entries are kept in a HashSet, so whether repeated phases produce one key or several
            // depends on ResourceKey equality.
            entries = new HashSet<ResourceKey>();
            foreach (Phase phase in template.Items)
            {
                entries.Add(new ResourceKey(this, phase));
            }
        }

        /// <summary>
        /// Clones the template and builds a new entry, so the new keys refer to the clone rather
        /// than to this entry.
        /// </summary>
        public LevelEntry Clone()
        {
            return new LevelEntry(template.Clone());
        }

        public ITimedItem Lookup(Phase phase)
        {
            return template.Resolve(phase);
        }

        public Rectangle? Bounds()
        {
            return EntryBounds;
        }

        public override string ToString()
        {
            return template.Name;
        }

        public TexturedSprite Descriptor()
        {
            return new CaptionLabel(this);
        }

        /// <summary>
        /// Every entry reports the same fixed bounds, equal to MenuItem.DefaultBounds.
        /// </summary>
        public static readonly Rectangle EntryBounds = new Rectangle(63, 45, 132, 211);
    }
}
