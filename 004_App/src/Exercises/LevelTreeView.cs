/*
 * Builds a menu tree from graded content, describes levels for selection, and provides the
 * logging, environment, text-drawing, markup-parsing and font-loading helpers used around it.
 * RootNode, GroupNode and ItemNode form a three-level tree: each node builds its children only
 * when GetChildren is called. ResourceKey is a flat descriptor that pairs a LevelEntry with a
 * Core.Phase and looks its screen up through that entry. Log forwards to a lazily created
 * FileLogger that appends to a file under a process-wide lock. GlyphTextRenderer and
 * TextureTextRenderer are two TextRendererBase implementations: the first lays out bitmap glyphs
 * one by one, the second caches one rasterized texture and size per distinct string.
 */
namespace Exercises
{
    /// <summary>
    /// Top level of the tree, one per grade. Its only state is the grade, so every GetChildren call
    /// builds new GroupNode objects rather than returning stored ones.
    /// </summary>
    internal class RootNode : Game.MenuItem
    {
        private readonly NumberWords.Grade grade;

        public RootNode(NumberWords.Grade element)
        {
            this.grade = element;
            base.Hint = element.Label;
            base.Label = element.Label;
            base.Detail = App.Strings.StringTable.Tl();
        }

        public override Game.MenuItem Copy()
        {
            // Rebuilds a Grade from the label and the Count() result, then calls CopyTo. Because
            // CopyTo runs after the constructor, anything it assigns replaces the Hint, Label and
            // Detail that the constructor set.
            var cloned = new RootNode(new NumberWords.Grade(this.grade.Label, this.grade.Count()));
            this.CopyTo(cloned);
            return cloned;
        }

        public override Puzzles.TexturedSprite Descriptor()
        {
            return new App.Screens2.CaptionLabel(this);
        }

        public override Game.MenuItem[] GetChildren()
        {
            // Count() is called once for the length and once per child, and the array it returns
            // decides how many children there are. An empty array gives a node with no children.
            var children = new Game.MenuItem[this.grade.Count().Length];
            for (var j = 0; j < children.Length; j++)
            {
                children[j] = new GroupNode(this.grade.Count()[j]);
            }

            return children;
        }
    }

    /// <summary>
    /// Middle level of the tree: it wraps one theme, and its children are that theme's games.
    /// </summary>
    internal class GroupNode : Game.MenuItem
    {
        private readonly NumberWords.MasterTheme theme;

        public GroupNode(NumberWords.MasterTheme section)
        {
            this.theme = section;
            // Hint comes from the theme's Count() result, not from its name as Label does.
            base.Hint = section.Count();
            base.Label = section.name;
            base.Detail = App.Strings.StringTable.TM();
        }

        public override Game.MenuItem Copy()
        {
            // The same games array reference is passed to the new MasterTheme, together with the
            // name and the Count() result.
            var cloned = new GroupNode(new NumberWords.MasterTheme(this.theme.name, this.theme.Count(), this.theme.games));
            this.CopyTo(cloned);
            return cloned;
        }

        public override Puzzles.TexturedSprite Descriptor()
        {
            return new App.Screens2.CaptionLabel(this);
        }

        public override Game.MenuItem[] GetChildren()
        {
            // One ItemNode per entry in games, in array order; an empty games array gives a
            // leaf-like group.
            var entries = new Game.MenuItem[this.theme.games.Length];
            for (var j = 0; j < entries.Length; j++)
            {
                entries[j] = new ItemNode(this.theme.games[j]);
            }

            return entries;
        }
    }

    /// <summary>
    /// Leaf of the tree. It exposes the wrapped item both as a menu entry and through the
    /// descriptor interfaces.
    /// </summary>
    internal class ItemNode : Game.MenuItem, Game.IGameDescriptor, Audio.IGameInfo
    {
        private readonly NumberWords.IDescribedItem item;

        public NumberWords.IDescribedItem Record()
        {
            return this.item;
        }

        /// <summary>
        /// Reports the item's Descriptor() phase, which is the same value the constructor turns
        /// into Title3.
        /// </summary>
        public Core.Phase Phase()
        {
            return this.item.Descriptor();
        }

        public ItemNode(NumberWords.IDescribedItem entry)
        {
            this.item = entry;
            base.Hint = entry.Label();
            base.Label = entry.Caption();
            base.Description2 = Game.MenuItem.DefaultDescription;
            // GetCategoryName throws for any phase it does not list, so constructing an ItemNode
            // fails when the item reports such a phase, for example Core.Phase.Idle.
            base.Title3 = GetCategoryName(entry.Descriptor());
            base.Detail = App.Strings.StringTable.Tm();
        }

        /// <summary>
        /// Maps six phases to string-table values. These are the same six calls that ResourceKey
        /// uses for its subtitles, so both kinds of entry show the same category text for a phase.
        /// Any other value throws Core2.LookupException.
        /// </summary>
        private static string GetCategoryName(Core.Phase category)
        {
            switch (category)
            {
                case Core.Phase.Active:
                    return App.Strings.StringTable.TN();
                case Core.Phase.Paused:
                    return App.Strings.StringTable.Tn();
                case Core.Phase.Resumed:
                    return App.Strings.StringTable.TO();
                case Core.Phase.Failed:
                    return App.Strings.StringTable.To();
                case Core.Phase.Exited:
                    return App.Strings.StringTable.TP();
                case Core.Phase.Completed:
                    return App.Strings.StringTable.Tp();
                default:
                    throw new Core2.LookupException(category);
            }
        }

        /// <summary>
        /// Screen and Copy both go through item.Clone(). Screen returns the result as an
        /// ITimedItem, while Copy also needs that result to be an IDescribedItem.
        /// </summary>
        public Core.ITimedItem Screen()
        {
            return this.item.Clone();
        }

        /// <summary>
        /// The explicit interface member forwards to the override below, so copying through
        /// Game.IGameDescriptor yields the same kind of ItemNode.
        /// </summary>
        Game.IGameDescriptor Game.IGameDescriptor.Copy() => (Game.IGameDescriptor) this.Copy();

        public override Game.MenuItem Copy()
        {
            // The cast throws InvalidCastException if Clone returns an object that is not an
            // IDescribedItem.
            var cloned = new ItemNode((NumberWords.IDescribedItem) this.item.Clone());
            this.CopyTo(cloned);
            // Reassigned after CopyTo, so the clone ends with this node's Detail whatever CopyTo
            // did.
            cloned.Detail = base.Detail;
            return cloned;
        }

        public override Puzzles.TexturedSprite Descriptor()
        {
            return new App.Screens2.CaptionLabel(this);
        }

        public override Game.MenuItem[] GetChildren()
        {
            // A leaf returns an empty array, never null, so tree walkers can loop over the result
            // without checking.
            return new Game.MenuItem[0];
        }
    }
}

namespace Exercises
{
    /// <summary>
    /// Identifies one level entry shown in a given phase. Title, subtitle and description are fixed
    /// in the constructor from the phase, and Screen resolves the actual screen through the entry.
    /// </summary>
    public class ResourceKey : Game.IGameDescriptor, Audio.IGameInfo
    {
        private readonly string title;
        private readonly Core.Phase phase;
        private readonly string description;
        private readonly string subtitle;
        private readonly Game.LevelEntry source;

        /// <summary>
        /// Dereferences source, so it throws when source is null, even though GetHashCode allows a
        /// null source.
        /// </summary>
        public string Key() => this.source.GetData().Name;

        public string Subtitle() => subtitle;

        public string Description() => description;

        public string Title() => title;

        public Core.Phase Phase() => phase;

        public Game.LevelEntry Source() => this.source;

        /// <summary>
        /// The description defaults to StringTable.TQ(), and the switch picks the title and
        /// subtitle for the phase.
        /// </summary>
        public ResourceKey(Game.LevelEntry contentFile, Core.Phase category)
        {
            this.source = contentFile;
            this.phase = category;
            description = App.Strings.StringTable.TQ();
            
            // A phase that is not listed leaves title and subtitle null. ToString then returns
            // null, and Equals compares null titles as equal.
            switch(category)
            {
                case Core.Phase.Active:
                    title = App.Strings.StringTable.Text026();
                    subtitle = App.Strings.StringTable.TN();
                    break;
                case Core.Phase.Paused:
                    title = App.Strings.StringTable.Text028();
                    subtitle = App.Strings.StringTable.Tn();
                    break;
				// Idle is the only case with no subtitle, and it also clears the default
				// description, so both are null.
				case Core.Phase.Idle:
					title = App.Strings.StringTable.Text032();
					description = null;
					break;
				case Core.Phase.Resumed:
                    title = App.Strings.StringTable.Text030();
                    subtitle = App.Strings.StringTable.TO();
                    break;
                case Core.Phase.Failed:
                    title = App.Strings.StringTable.Text027();
                    subtitle = App.Strings.StringTable.To();
                    break;
                case Core.Phase.Exited:
                    title = App.Strings.StringTable.Text031();
                    subtitle = App.Strings.StringTable.TP();
                    break;
				case Core.Phase.Completed:
					title = App.Strings.StringTable.Text029();
					subtitle = App.Strings.StringTable.Tp();
					break;
            }
        }

        /// <summary>
        /// The nullable type never carries null here; every key reports the same static
        /// LevelEntry.EntryBounds.
        /// </summary>
        public Microsoft.Xna.Framework.Rectangle? Bounds() => new Microsoft.Xna.Framework.Rectangle?(Game.LevelEntry.EntryBounds);

        /// <summary>
        /// Builds a new key over source.Clone() with the same phase. Equals compares source by
        /// reference, so the copy equals the original only when Clone hands back the same instance.
        /// </summary>
        public Game.IGameDescriptor Copy() => new ResourceKey(this.source.Clone(), this.phase);

        public Core.ITimedItem Screen() => this.source.Lookup(this.phase);

        /// <summary>
        /// Equality uses title, phase and the identity of source; subtitle and description are
        /// ignored. Because the constructor derives title from phase, two keys with the same source
        /// instance and the same phase compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (object.ReferenceEquals(this, obj)) return true;
            if (!(obj is ResourceKey other)) return false;
            return title == other.title && phase == other.phase && object.ReferenceEquals(this.source, other.source);
        }

        public override int GetHashCode()
        {
            // The seed is the constant 31*17 = 527, and each field is folded in with a multiply by
            // 17. A null title or source adds 0. Equal keys share the same title, phase and source
            // instance, so they get the same hash. The unchecked covers only the constant; the
            // later products depend on the project's arithmetic context to wrap on overflow.
            return (((unchecked(31 * 17) + (title != null ? title.GetHashCode() : 0)) * 17 + phase.GetHashCode()) * 17 + (this.source != null ? this.source.GetHashCode() : 0));
        }

        public override string ToString() => title;

        public Puzzles.TexturedSprite Descriptor() => new App.Screens2.CaptionLabel(this, false);
    }
}

namespace Audio
{
    /// <summary>
    /// Static logging front. Messages go to one replaceable handler, and the muted flag silences
    /// that handler.
    /// </summary>
    public static class Log
    {
        private static IErrorHandler logger;
        private static bool isMuted;

        /// <summary>
        /// Creates the default FileLogger, with its default path, on first use. It does the same
        /// again on the next call after the handler has been set to null.
        /// </summary>
        public static IErrorHandler Logger()
        {
            if (logger == null)
            {
                logger = new Game.FileLogger();
            }

            return logger;
        }

        /// <summary>
        /// Replaces the handler for all later calls. Passing null makes the next Logger() call
        /// create a new FileLogger.
        /// </summary>
        public static void Logger(IErrorHandler dialog)
        {
            logger = dialog;
        }

        public static bool IsMuted() => isMuted;

        public static void IsMuted(bool ignore)
        {
            isMuted = ignore;
        }

        /// <summary>
        /// The error is recorded with Core2.SessionReporter whether or not logging is muted. When
        /// the caption is itself an exception, that caption is recorded instead of e. With a
        /// non-exception caption and no e, RecordError receives null. The handler then receives
        /// both arguments unchanged.
        /// </summary>
        public static void LogError(object caption, System.Exception e)
        {
            if (caption is System.Exception exception)
            {
                Core2.SessionReporter.RecordError(exception);
            }
            else
            {
                Core2.SessionReporter.RecordError(e);
            }

            if (!IsMuted())
            {
                Logger().OnError(caption, e);
            }
        }

        public static void LogError(object caption) => LogError(caption, null);

        public static void LogError(System.Exception e) => LogError(null, e);

        /// <summary>
        /// Unlike LogError, warnings are not recorded with SessionReporter; muting drops them
        /// completely.
        /// </summary>
        public static void LogWarning(object caption, System.Exception e)
        {
            if (!IsMuted())
            {
                Logger().OnWarning(caption, e);
            }
        }

        public static void LogWarning(object caption) => LogWarning(caption, null);

        public static void LogWarning(System.Exception e) => LogWarning(null, e);

        /// <summary>
        /// Info messages are routed to OnFatal; with FileLogger as the handler, they are written as
        /// Audio.Grade.Grade1 entries.
        /// </summary>
        public static void LogInfo(object caption, System.Exception e)
        {
            if (!IsMuted())
            {
                Logger().OnFatal(caption, e);
            }
        }

        public static void LogInfo(object caption) => LogInfo(caption, null);

        public static void LogInfo(System.Exception e) => LogInfo(null, e);
    }
}

namespace Game
{
    /// <summary>
    /// Default error handler. Each entry is formatted into one text block and appended to a single
    /// file path.
    /// </summary>
    internal class FileLogger : Audio.IErrorHandler
    {
        private string filePath;

        public FileLogger(string logname)
        {
            // A null or empty name falls back to StringTable.oM(), the same path that the
            // parameterless constructor passes.
            if (string.IsNullOrEmpty(logname))
            {
                this.FilePath(App.Strings.StringTable.oM());
            }
            else
            {
                this.FilePath(logname);
            }
        }

        public FileLogger() : this(App.Strings.StringTable.oM()) { }

        public string FilePath() => this.filePath;

        public void FilePath(string value)
        {
            this.filePath = value;
        }

        public void OnError(object caption, System.Exception e)
        {
            this.WriteEntry(Audio.Grade.Grade3, caption, e);
        }

        public void OnWarning(object caption, System.Exception e)
        {
            this.WriteEntry(Audio.Grade.Grade2, caption, e);
        }

        public void OnFatal(object caption, System.Exception e)
        {
            this.WriteEntry(Audio.Grade.Grade1, caption, e);
        }

        /// <summary>
        /// Fills in a missing caption, adds an environment block when an exception is present,
        /// picks the grade label, formats the entry and appends it. The method is virtual, so
        /// subclasses can replace the whole entry format.
        /// </summary>
        protected virtual void WriteEntry(Audio.Grade type, object caption, System.Exception e)
        {
            // The caption is replaced only when it is missing and an exception exists. If both are
            // null, string.Format renders the null caption as an empty string.
            if (caption == null && e != null)
            {
                caption = e.Message;
            }

            var more = string.Empty;
            // The environment lookups and the exception text are gathered only for entries that
            // carry an exception; otherwise the extra part stays empty.
            if (e != null)
            {
                string osInfo = Audio.EnvironmentInfo.GetOperatingSystem();
                string cliInfo = Audio.EnvironmentInfo.GetRuntimeVersion();
                string appDirInfo = Audio.EnvironmentInfo.GetExecutableDirectory();

                more = string.Format(App.Strings.StringTable.om(), System.Environment.NewLine, osInfo, cliInfo, appDirInfo, System.Environment.NewLine, e.ToString());
            }

            var now = Audio.EnvironmentInfo.GetAssemblyVersion();
            string typeS;
            // Only the three grades have labels. Any other value throws NotSupportedException
            // before anything is written, and the exception reaches the Log caller.
            switch (type)
            {
                case Audio.Grade.Grade1:
                    typeS = App.Strings.StringTable.oN();
                    break;
                case Audio.Grade.Grade2:
                    typeS = App.Strings.StringTable.on();
                    break;
                case Audio.Grade.Grade3:
                    typeS = App.Strings.StringTable.Text032();
                    break;
                default:
                    throw new System.NotSupportedException();
            }

            var text = string.Format(App.Strings.StringTable.oO(), System.DateTime.Now, typeS, now, caption, more, System.Environment.NewLine);
            // A newline is appended after the formatted text, in addition to the NewLine passed to
            // the format string as argument 5.
            this.AppendToFile(this.FilePath(), text + System.Environment.NewLine);
        }

        /// <summary>
        /// Holds the static lock, so writes from every FileLogger instance in the process are
        /// serialized. AppendAllText creates the file if it is missing and closes it after each
        /// call. Any failure goes to Trace and is not rethrown, so a failed write loses the entry
        /// without affecting the caller.
        /// </summary>
        protected void AppendToFile(string logFile, string text)
        {
            lock (SyncRoot)
            {
                try
                {
                    System.IO.File.AppendAllText(logFile, text, System.Text.Encoding.UTF8);
                }
                catch (System.Exception e)
                {
                    System.Diagnostics.Trace.WriteLine(e.ToString());
                }
            }
        }

        /// <summary>
        /// Static rather than per instance, because several loggers may point at the same file.
        /// </summary>
        private static object SyncRoot = new object();
    }
}

namespace Audio
{
    /// <summary>
    /// Each getter starts from a string-table fallback and replaces it only if the real lookup
    /// succeeds, so callers always get a string back.
    /// </summary>
    internal static class EnvironmentInfo
    {
        public static string GetAssemblyVersion()
        {
            // time is replaced only when the lambda reaches its last statement; if any earlier
            // step throws, the fallback value is returned.
            var time = App.Strings.StringTable.fO();
            CoreHelpers.InvokeSafely(() =>
            {
                // Assembly.GetEntryAssembly() returns null when there is no managed entry point,
                // which would make this line throw.
                var info = System.Reflection.AssemblyName.GetAssemblyName(
                    System.Reflection.Assembly.GetEntryAssembly().Location
                );
                time = info.Version.ToString();
            }, null);

            return time;
        }

        public static string GetOperatingSystem()
        {
            string version = App.Strings.StringTable.fo();
            try
            {
                // The empty catch keeps the fallback if reading the OS version fails.
                version = System.Environment.OSVersion.ToString();
            }
            catch {}

            return version;
        }

        public static string GetRuntimeVersion()
        {
            string version = App.Strings.StringTable.fP();
            try
            {
                version = System.Environment.Version.ToString();
            }
            catch {}

            return version;
        }

        public static string GetExecutableDirectory()
        {
            var dirInfo = App.Strings.StringTable.fp();
            try
            {
                // The same fallback pattern applies here: a null entry assembly or a path error
                // leaves the fallback string in place.
                dirInfo = System.IO.Path.GetDirectoryName(
                    System.Reflection.Assembly.GetEntryAssembly().Location
                );
            }
            catch {}

            return dirInfo;
        }
    }
}

namespace Game
{
    using System;

    using Core2;
    using Audio;
    using SharpDX.DirectWrite;
    
    using System.Runtime.ExceptionServices;
    using System.Security;

    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;

    /// <summary>
    /// Draws text from a BitmapFont one glyph at a time, handling spacing, line breaks and rotation
    /// itself. The lifecycle order is constructor, then Initialize2, then LoadContent2;
    /// UnloadContent or Dispose reverses it.
    /// </summary>
    internal class GlyphTextRenderer : Audio.TextRendererBase, Core2.IScreen, System.IDisposable
    {
        private readonly BitmapFont font;
        private readonly string fontPath;

        public GlyphTextRenderer(Audio.Status vertical)
        {
            this.font = new BitmapFont();
            this.IsLoaded(false);

            // Idle and Busy have their own font paths; every other status uses StringTable.op().
            switch(vertical)
            {
                case Audio.Status.Idle:
                    this.fontPath = App.Strings.StringTable.oo();
                    break;

                case Audio.Status.Busy:
                    this.fontPath = App.Strings.StringTable.oP();
                    break;

                default:
                    this.fontPath = App.Strings.StringTable.op();
                    break;
            }
        }

        public void Initialize2(Audio.IScreenHost host)
        {
            // The only place where the font receives its path, so this must run before
            // LoadContent2.
            this.font.FilePath(this.fontPath);
        }

        public void LoadContent2(Microsoft.Xna.Framework.Content.ContentManager p)
        {
            this.font.LoadContent2(p);
            // The flag is set only after the font has loaded; if loading throws, the renderer
            // stays marked as not loaded.
            this.IsLoaded(true);
        }

        public void UnloadContent()
        {
            this.IsLoaded(false);
            this.font.UnloadContent();
        }

        /// <summary>
        /// Dispose only unloads, so each call clears the flag and unloads the font again.
        /// </summary>
        public void Dispose()
        {
            this.UnloadContent();
        }

        /// <summary>
        /// The new keyword hides the base bool IsLoaded(). Which one a call reaches depends on the
        /// reference type: through GlyphTextRenderer it returns the line height, through
        /// TextRendererBase it returns the loaded flag.
        /// </summary>
        public new float IsLoaded() => this.font.LineHeight();    // global font height

        public override void Draw(
            SpriteBatch spriteBatch, string text,
            Vector2 position, Microsoft.Xna.Framework.Color color,
            float rotation,
            Vector2 origin, Vector2 scale,
            SpriteEffects effects, float layerDepth)
        {
            // Pen positions are laid out unrotated relative to position and then turned about
            // position by this matrix, while spriteBatch rotates each glyph quad by the same
            // angle.
            var matrix = Matrix.CreateRotationZ(rotation);

            var referencedPosition = position;
            var acumulativePosition = position;

            // Splitting only on '\n' with RemoveEmptyEntries drops blank lines, so "a\n\nb" draws
            // as two adjacent lines. A null text throws NullReferenceException here.
            var lineBreakStrings = text.Split(LineSeparators, StringSplitOptions.RemoveEmptyEntries);

            float currentBiggestCharHeight = 0;
            for (var i = 0; i < lineBreakStrings.Length; i++)
            {
                var paragraphs = lineBreakStrings[i];
                for (var k = 0; k < paragraphs.Length; k++)
                {
                    var character = paragraphs[k];
                    var charData = this.font.GetGlyph(character);

                    if (charData != null)
                    {
                        referencedPosition = position + Vector2.Transform(acumulativePosition - position, matrix);
                        spriteBatch.Draw(
                            charData.Texture(),
                            referencedPosition, charData.Bounds(),
                            color, rotation,
                            origin, scale,
                            effects, layerDepth
                        );

                        // The pen advances only when the next character also has a glyph. For
                        // example, Size.X 10, Offset().Second 1, next Offset().First 2 and scale.X
                        // 2 give (10+1+2)*2 = 26. If the next character has no glyph, the pen
                        // stays put and the glyph after it is drawn over this one.
                        if (k + 1 < paragraphs.Length)
                        {
                            var nextCharData = this.font.GetGlyph(paragraphs[k + 1]);
                            if (nextCharData != null)
                            {
                                acumulativePosition.X +=
                                    (charData.Size().X + charData.Offset().Second + nextCharData.Offset().First) * scale.X;
                            }
                        }

                        // The line's advance is the tallest (Size.Y + LineHeight) among drawn
                        // glyphs, scaled. For example, glyphs 12 and 14 high with LineHeight 4 and
                        // scale.Y 1 give 18.
                        currentBiggestCharHeight =
                            Math.Max(currentBiggestCharHeight, (charData.Size().Y + this.font.LineHeight()) * scale.Y);
                    }
                }

                // The next line starts back at the left edge, in unrotated space, one line advance
                // lower. A line with no drawable glyphs adds 0 height.
                acumulativePosition.X = position.X;
                acumulativePosition.Y += currentBiggestCharHeight;
                currentBiggestCharHeight = 0;
            }
        }

        /// <summary>
        /// Returns unscaled size: the width of the widest line, and line heights summed with one
        /// LineHeight between lines. Empty text gives Vector2.Zero, and null throws
        /// ArgumentNullException.
        /// </summary>
        public override Vector2 Measure(string text)
        {
            if (text == null)
            {
                throw new ArgumentNullException(App.Strings.StringTable.EJ());
            }

            var lineBreakStrings = text.Split(LineSeparators, StringSplitOptions.RemoveEmptyEntries);

            var stringMeasure = new Vector2();
            float currentBiggestCharHeight = 0;
            float currentLineChractersWidth = 0;
            for (var i = 0; i < lineBreakStrings.Length; i++)
            {
                currentLineChractersWidth = 0;
                currentBiggestCharHeight = 0;

                var paragraphs = lineBreakStrings[i];
                for (var k = 0; k < paragraphs.Length; k++)
                {
                    var character = paragraphs[k];
                    var charData = this.font.GetGlyph(character);
                    if (charData != null)
                    {
                        // Width uses the same advance rule as Draw, but without scale and counting
                        // the full width of the last glyph.
                        currentLineChractersWidth += charData.Size().X;

                        if (k + 1 < paragraphs.Length)
                        {
                            var nextCharData = this.font.GetGlyph(paragraphs[k + 1]);
                            if (nextCharData != null)
                            {
                                currentLineChractersWidth += charData.Offset().Second + nextCharData.Offset().First;
                            }
                        }

                        currentBiggestCharHeight = Math.Max(charData.Size().Y, currentBiggestCharHeight);
                    }
                }

                stringMeasure.X = Math.Max(stringMeasure.X, currentLineChractersWidth);

                stringMeasure.Y += currentBiggestCharHeight;
                if (i != lineBreakStrings.Length - 1)
                {
                    stringMeasure.Y += this.font.LineHeight();
                }
            }

            return stringMeasure;
        }

        /// <summary>
        /// Only '\n' separates lines; a '\r' stays in the line and is looked up as an ordinary
        /// glyph.
        /// </summary>
        private static readonly char[] LineSeparators = new[] { '\n' };
    }
}

namespace Audio
{
    /// <summary>
    /// Base for text renderers. Subclasses supply the full nine-argument Draw and Measure, and the
    /// overloads here fill in the remaining arguments.
    /// </summary>
    public abstract class TextRendererBase
    {
        private bool isLoaded;

        public abstract void Draw(
            Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch, string text,
            Microsoft.Xna.Framework.Vector2 position, Microsoft.Xna.Framework.Color color,
            float rotation,
            Microsoft.Xna.Framework.Vector2 origin, Microsoft.Xna.Framework.Vector2 scale,
            Microsoft.Xna.Framework.Graphics.SpriteEffects effects, float layerDepth
        );

        public abstract Microsoft.Xna.Framework.Vector2 Measure(string text);

        public bool IsLoaded() => this.isLoaded;

        /// <summary>
        /// Only subclasses can change the flag; outside code can only read it.
        /// </summary>
        protected void IsLoaded(bool initiated)
        {
            this.isLoaded = initiated;
        }

        public void Draw(
            Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch, string text,
            Microsoft.Xna.Framework.Vector2 position)
        {
            // The defaults are white, no rotation, zero origin, scale One, no sprite effects and
            // depth 0.
            this.Draw(spriteBatch, text,
                position, Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero,
                Microsoft.Xna.Framework.Vector2.One,
                Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0f);
        }

        public void Draw(
            Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch, string text,
            Microsoft.Xna.Framework.Vector2 position, Microsoft.Xna.Framework.Color color)
        {
            this.Draw(spriteBatch, text,
                position, color, 0f, Microsoft.Xna.Framework.Vector2.Zero, Microsoft.Xna.Framework.Vector2.One,
                Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0f);
        }

        public void Draw(
            Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch, string text,
            Microsoft.Xna.Framework.Vector2 position,
            float scale)
        {
            // Passing a float scale selects the float-scale overload at the end of this class,
            // which widens it to a vector.
            this.Draw(spriteBatch, text,
                position, Microsoft.Xna.Framework.Color.White, 0f,
                Microsoft.Xna.Framework.Vector2.Zero, scale, Microsoft.Xna.Framework.Graphics.SpriteEffects.None,
                0f);
        }

        public void Draw(
            Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch, string text,
            Microsoft.Xna.Framework.Vector2 position, Microsoft.Xna.Framework.Color color,
            float scale)
        {
            this.Draw(spriteBatch, text,
                position, color, 0f, Microsoft.Xna.Framework.Vector2.Zero, scale,
                Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0f);
        }

        public void Draw(
            Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch, string text,
            Microsoft.Xna.Framework.Vector2 position,
            float scale, float rotation, Microsoft.Xna.Framework.Vector2 origin)
        {
            this.Draw(spriteBatch, text,
                position, Microsoft.Xna.Framework.Color.White, rotation, origin, scale,
                Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0f);
        }

        public void Draw(
            Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch, string text,
            Microsoft.Xna.Framework.Vector2 position, Microsoft.Xna.Framework.Color color,
            float rotation,
            Microsoft.Xna.Framework.Vector2 origin, float scale,
            Microsoft.Xna.Framework.Graphics.SpriteEffects effects, float layerDepth)
        {
            // A uniform scale becomes a vector before the abstract Draw is called; for example,
            // 1.5 becomes (1.5, 1.5).
            this.Draw(spriteBatch, text, position, color, rotation, origin,
                Microsoft.Xna.Framework.Vector2.One * scale, effects, layerDepth);
        }
    }
}

namespace Game
{
    using System;
    using System.Collections.Concurrent;
    using System.Runtime.ExceptionServices;
    using System.Security;

    using Core2;
    using Audio;

    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;

    using SharpDX.DirectWrite;
    using Operation = Audio.Operation;

    /// <summary>
    /// Renders each whole string to its own texture through a GlyphRasterizer and caches both
    /// textures and measured sizes by exact text. The device and rasterizer come from the host in
    /// Initialize2, and after Dispose every public method returns early.
    /// </summary>
    public class TextureTextRenderer : Audio.TextRendererBase, IScreen, IDisposable
    {
        #region Private Fields

        /// <summary>
        /// Both maps are keyed by the exact string. An entry stays until Remove, UnloadContent or
        /// Dispose, so each distinct string drawn keeps its texture.
        /// </summary>
        private ConcurrentDictionary<string, Microsoft.Xna.Framework.Vector2> sizes;
        private ConcurrentDictionary<string, Microsoft.Xna.Framework.Graphics.Texture2D> textures;
        private GlyphRasterizer rasterizer;
        private readonly TextStyle style;
        private Microsoft.Xna.Framework.Graphics.GraphicsDevice device;

        private bool disposed;

        #endregion

        #region Constructors

        public TextureTextRenderer(Operation fs) : this(TextStyle.GetPreset(fs))
        {
        }

        public TextureTextRenderer(TextStyle pfs)
        {
            sizes = new ConcurrentDictionary<string, Microsoft.Xna.Framework.Vector2>();
            textures = new ConcurrentDictionary<string, Microsoft.Xna.Framework.Graphics.Texture2D>();
            style = pfs;
            disposed = false;
        }

        #endregion

        #region IScreen Members

        /// <summary>
        /// Must run before Draw or Measure. Until then the rasterizer is null, so texture creation
        /// fails and nothing is drawn, and Measure returns zero. The loaded flag is set here, not
        /// in LoadContent2.
        /// </summary>
        public void Initialize2(IScreenHost host)
        {
            if (disposed) return;

            var ds = host.GetService<Microsoft.Xna.Framework.Graphics.IGraphicsDeviceService>();
            device = ds.GraphicsDevice;

            rasterizer = host.GetService<GlyphRasterizer>();

            base.IsLoaded(true);
        }

        /// <summary>
        /// Nothing comes from the content manager; textures are made on demand in Draw.
        /// </summary>
        public void LoadContent2(ContentManager content)
        {
        }

        /// <summary>
        /// Textures and sizes are cleared, and later Draw or Measure calls rebuild them as needed.
        /// </summary>
        public void UnloadContent()
        {
            this.ClearTextures();
            this.ClearSizes();
        }

        #endregion

        #region Public Methods

        public override void Draw(
            Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch, string text,
            Microsoft.Xna.Framework.Vector2 position, Microsoft.Xna.Framework.Color color,
            float rotation, Microsoft.Xna.Framework.Vector2 origin, Microsoft.Xna.Framework.Vector2 scale,
            Microsoft.Xna.Framework.Graphics.SpriteEffects effects, float layerDepth
        )
        {
            if (disposed)
            {
                return;
            }

            var texture = this.GetTexture(text);
            // Skips a null texture from failed creation, and any texture that has already been
            // disposed.
            if ((object)texture != null && (!texture.IsDisposed))
            {
                spriteBatch.Draw(texture, position, null, color, rotation, origin, scale, effects, layerDepth);
            }
        }

        #endregion

        private Microsoft.Xna.Framework.Graphics.Texture2D GetTexture(string text)
        {
            if (disposed)
            {
                return null;
            }

            // A failed creation is not cached, so it is retried on every Draw of that text. A null
            // text throws ArgumentNullException from the dictionary.
            if (!textures.TryGetValue(text, out Microsoft.Xna.Framework.Graphics.Texture2D tex))
            {
                tex = this.CreateTexture(this.device, text, this.style);
                if ((object)tex != null)
                {
                    // If another thread stored a texture for this text in the meantime, the map
                    // keeps this one.
                    textures.AddOrUpdate(text, tex, (t, _) => tex);
                }
            }

            return tex;
        }

        /// <summary>
        /// The attributes let AccessViolationException be caught on .NET Framework. That case is
        /// logged as a warning; any other exception returns null without logging.
        /// </summary>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        private Microsoft.Xna.Framework.Graphics.Texture2D CreateTexture(
            Microsoft.Xna.Framework.Graphics.GraphicsDevice device,
            string text, TextStyle tfs)
        {
            try
            {
                var texFragments = this.rasterizer.A(device, text, tfs, null);
                return texFragments;
            }
            catch (AccessViolationException)
            {
                Log.LogWarning(App.Strings.StringTable.oQ());
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Fills both caches ahead of the first Draw or Measure of this text.
        /// </summary>
        public void Preload(string value)
        {
            if (disposed) return;

            this.GetTexture(value);
            this.GetSize(value);
        }

        /// <summary>
        /// Removes the size and the texture for this text; the texture is disposed only if it was
        /// actually cached.
        /// </summary>
        public void Remove(string text)
        {
            if (disposed) return;

            Microsoft.Xna.Framework.Vector2 vectRemoved;
            sizes.TryRemove(text, out vectRemoved);

            Microsoft.Xna.Framework.Graphics.Texture2D textureRemoved;
            if (this.textures.TryRemove(text, out textureRemoved))
            {
                DisposeTexture(textureRemoved);
            }
        }

        public override Microsoft.Xna.Framework.Vector2 Measure(string text)
        {
            if (disposed) return Microsoft.Xna.Framework.Vector2.Zero;
            return this.GetSize(text);
        }

        /// <summary>
        /// A failed measurement returns zero and is not cached, so the next call tries again.
        /// </summary>
        private Microsoft.Xna.Framework.Vector2 GetSize(string text)
        {
            if (disposed) return Microsoft.Xna.Framework.Vector2.Zero;

            if (!sizes.TryGetValue(text, out Microsoft.Xna.Framework.Vector2 size))
            {
                try
                {
                    size = rasterizer.A(text, style);
                }
                catch (Exception)
                {
                    return Microsoft.Xna.Framework.Vector2.Zero;
                }

                sizes.AddOrUpdate(text, size, (t, _) => size);
            }

            return size;
        }

        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        private static void DisposeTexture(Texture2D texture)
        {
            // Null or already-disposed textures are skipped, and disposal errors are downgraded to
            // warnings.
            if ((object)texture == null)
            {
                return;
            }

            try
            {
                if (!texture.IsDisposed)
                {
                    texture.Dispose();
                }
            }
            catch (Exception e)
            {
                Log.LogWarning(e);
            }
        }

        private void ClearSizes()
        {
            sizes.Clear();
        }

        private void ClearTextures()
        {
            // Taking a snapshot and clearing the map before disposing means the entries are out of
            // the map before their textures are disposed.
            var pairs = textures.ToArray();
            textures.Clear();
            for (int j = 0; j < pairs.Length; j++)
            {
                DisposeTexture(pairs[j].Value);
            }
        }

        public void Dispose()
        {
            // UnloadContent runs on every call, even after disposal. Only the first call sets the
            // flag and drops the device and rasterizer references.
            this.UnloadContent();
            
            if (disposed)
            {
                return;
            }
            
            disposed = true;

            rasterizer = null;
            device = null;
        }
    }

    /// <summary>
    /// A plain-text run produced by MarkupParser. Its Keyboard kind sets it apart from TagNode,
    /// which reports Gesture through the same interface.
    /// </summary>
    internal class TextNode : Audio.IProfileProvider
    {
        public string Text;

        public TextNode()
        {
            Text = string.Empty;
        }

        public TextNode(string value)
        {
            Text = value;
        }

        public override string ToString()
        {
            return Text;
        }


        public readonly Audio.ControllerMode Kind = Audio.ControllerMode.Keyboard;
        Audio.ControllerMode Audio.IProfileProvider.CurrentProfile() => this.Kind;
    }
}

namespace Audio
{
    using SharpDX;
    using SharpDX.DirectWrite;

    /// <summary>
    /// Splits text into plain runs and tags of the form [name]/[value]. For example, "ab[c]/[d]e"
    /// gives TextNode "ab", TagNode c with value d, then TextNode "e". Text between ']' and '/' and
    /// between '/' and '[' is skipped. Errors are collected rather than thrown.
    /// </summary>
    internal static class MarkupParser
    {
        const char TagOpen = '[';
        const char TagClose = ']';
        const char Separator = '/';

        /// <summary>
        /// Always returns a result. Nodes found before the first error are kept, and parsing stops
        /// at that error.
        /// </summary>
        public static MarkupParseResult Parse(string mapping)
        {
            var tree = new MarkupParseResult();
            ParseText(mapping, 0, tree);
            return tree;
        }

        /// <summary>
        /// Recurses once per tag, continuing at the index just past each tag's value.
        /// </summary>
        static void ParseText(string mapping, int j, MarkupParseResult tree)
        {
            // At the end of the text nothing is added, so "" yields no nodes and a trailing tag
            // gets no empty text node after it.
            if (j >= mapping.Length)
            {
                return;
            }

            var i = mapping.IndexOf(TagOpen, j);
            if (i == -1) // If there is no '[', we reached the end of the mapping
            {
                var e = new Game.TextNode(mapping.Substring(j));
                tree.Nodes.Add(e);
                return;
            }

            // No empty text node is added when a tag starts right at the current position.
            if (j != i)
            {
                var sbs = new Game.TextNode(mapping.Substring(j, i - j));
                tree.Nodes.Add(sbs);
            }

            var k = ParseTagName(mapping, i, i + 1, tree);
            // -1 means an error has been recorded; the rest of the text is not parsed and the
            // half-built tag is not added.
            if (k != -1)
            {
                ParseText(mapping, k, tree);
            }
        }

        /// <summary>
        /// The name is everything between '[' and the next ']', so it may be empty or contain
        /// another '['.
        /// </summary>
        static int ParseTagName(string text, int start, int j, MarkupParseResult tree)
        {
            if (j >= text.Length)
            {
                tree.Errors.Add(App.Strings.StringTable.fQ());
                return -1;
            }

            var i = text.IndexOf(TagClose, j);
            if (i == -1)
            {
                tree.Errors.Add(string.Format(App.Strings.StringTable.fq(), start, TagClose));
                return -1;
            }

            var charEntry = new Game.TagNode();
            charEntry.Name = text.Substring(j, i - j);
            return ParseSeparator(text, start, i + 1, charEntry, tree);
        }

        static int ParseSeparator(string text, int start, int j, Game.TagNode de, MarkupParseResult tree)
        {
            // Fails when nothing follows the name's closing ']'.
            if (j >= text.Length)
            {
                tree.Errors.Add(string.Format(App.Strings.StringTable.fR(), Separator));
                return -1;
            }

            // Any characters between the name's ']' and the next '/' are skipped, not stored.
            var i = text.IndexOf(Separator, j);
            if (i == -1)
            {
                tree.Errors.Add(string.Format(App.Strings.StringTable.fr(), Separator, start, j));
                return -1;
            }

            return ParseTagValue(text, start, i + 1, de, tree);
        }

        static int ParseTagValue(string text, int start, int j, Game.TagNode de, MarkupParseResult tree)
        {
            if (j >= text.Length)
            {
                tree.Errors.Add(App.Strings.StringTable.fS());
                return -1;
            }

            // Text after '/' up to the next '[' is skipped; the value starts at that bracket.
            var i = text.IndexOf(TagOpen, j);
            if (i == -1)
            {
                tree.Errors.Add(string.Format(App.Strings.StringTable.fs(), Separator, start, j));
                return -1;
            }

            var k = text.IndexOf(TagClose, i);
            if (k == -1)
            {
                tree.Errors.Add(string.Format(App.Strings.StringTable.fs(), TagClose, start, i));
                return -1;
            }

            // The value must be non-empty. For example, in "[a]/[]" i is 4 and k is 5, so the
            // length is 0 and an error is recorded.
            var charsLength = k - i - 1;
            if (charsLength <= 0)
            {
                tree.Errors.Add(string.Format(App.Strings.StringTable.fT(), i, k, charsLength));
                return -1;
            }

            de.Value = text.Substring(i + 1, charsLength);
            // The tag is added only once its value is found, and the returned index points just
            // past the value's ']'.
            tree.Nodes.Add(de);
            return k + 1;
        }
    }

    internal class MarkupParseResult
    {
        public readonly System.Collections.Generic.List<string> Errors;
        public readonly System.Collections.Generic.List<string> Notes;
        public readonly System.Collections.Generic.List<Audio.IProfileProvider> Nodes;

        public MarkupParseResult()
        {
            this.Errors = new System.Collections.Generic.List<string>();
            this.Notes = new System.Collections.Generic.List<string>();
            // Parse fills Errors and Nodes; Nodes starts with room for one entry and grows as
            // needed.
            this.Nodes = new System.Collections.Generic.List<Audio.IProfileProvider>(1);
        }
    }
}

namespace Game
{
    /// <summary>
    /// A parsed [name]/[value] tag. Both fields start empty and are filled in by the parser.
    /// </summary>
    internal class TagNode : Audio.IProfileProvider
    {
        public string Name;
        public string Value;

        public TagNode()
        {
            this.Name = string.Empty;
            this.Value = string.Empty;
        }

        public readonly Audio.ControllerMode kind = Audio.ControllerMode.Gesture;
        Audio.ControllerMode Audio.IProfileProvider.CurrentProfile() => this.kind;

        public override string ToString()
        {
            // Rebuilds a display string with Name and Value placed between three string-table
            // pieces.
            return App.Strings.StringTable.oq() + this.Name + App.Strings.StringTable.oR() + this.Value + App.Strings.StringTable.@or();
        }
    }
}

namespace Audio
{
    /// <summary>
    /// Enumerator over font files for DirectWrite. It walks a fixed list created up front and can
    /// start over after reaching the end.
    /// </summary>
    internal class FontFileCursor : SharpDX.CallbackBase, SharpDX.DirectWrite.FontFileEnumerator, SharpDX.ICallbackable,
        System.IDisposable
    {
        private int index;
        private readonly System.Collections.Generic.List<SharpDX.DirectWrite.FontFile> fontFiles;

        /// <summary>
        /// A FontFile is created for every path immediately; all of them live until Dispose.
        /// </summary>
        public FontFileCursor(SharpDX.DirectWrite.Factory factory, string[] fs)
        {
            this.index = -1;
            this.fontFiles = new System.Collections.Generic.List<SharpDX.DirectWrite.FontFile>(fs.Length);

            foreach (var f in fs)
            {
                this.fontFiles.Add(new SharpDX.DirectWrite.FontFile(factory, f));
            }
        }

        /// <summary>
        /// Valid only after MoveNext has returned true; at index -1 the List indexer throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public SharpDX.DirectWrite.FontFile CurrentFontFile
        {
            get { return this.fontFiles[this.index]; }
        }

        public bool MoveNext()
        {
            // With three files the index moves 0, 1, 2. The fourth call resets it to -1 and
            // returns false, so the next call starts again at 0.
            if (this.index + 1 < this.fontFiles.Count)
            {
                this.index++;
                return true;
            }
            else
            {
                this.index = -1;
                return false;
            }
        }

        protected override void Dispose(bool disposeManagedResources)
        {
            // Every file created in the constructor is disposed before the base cleanup runs.
            foreach (var f in this.fontFiles)
            {
                f.Dispose();
            }

            base.Dispose(disposeManagedResources);
        }
    }

    /// <summary>
    /// Font collection loader with three default paths plus any paths added later.
    /// </summary>
    internal class FontCollectionProvider : SharpDX.CallbackBase, SharpDX.DirectWrite.FontCollectionLoader, SharpDX.ICallbackable,
        System.IDisposable
    {
        private System.Collections.Generic.List<string> fontPaths;

        public FontCollectionProvider()
        {
            this.fontPaths = new System.Collections.Generic.List<string>();
            this.fontPaths.Add(App.Strings.StringTable.ft());
            this.fontPaths.Add(App.Strings.StringTable.fU());
            this.fontPaths.Add(App.Strings.StringTable.fu());
        }

        public void AddFontPath(string jumpPath)
        {
            // Duplicates are detected by exact, case-sensitive string match, so two spellings of
            // the same path are both kept.
            if (!this.fontPaths.Contains(jumpPath))
            {
                this.fontPaths.Add(jumpPath);
            }
        }

        /// <summary>
        /// The key is ignored. Each enumerator gets its own snapshot of the paths and its own
        /// FontFile objects, so paths added later affect only enumerators created after that.
        /// </summary>
        public SharpDX.DirectWrite.FontFileEnumerator CreateEnumeratorFromKey(SharpDX.DirectWrite.Factory factory,
            SharpDX.DataPointer c)
        {
            return new FontFileCursor(factory, this.fontPaths.ToArray());
        }
    }
}

namespace Audio
{
    /// <summary>
    /// Holds a FontSource together with the descriptor taken from it and an ownership flag.
    /// </summary>
    internal class FontResourceWrapper : SharpDX.ComObject
    {
        public readonly bool OwnsHandle;
        public readonly FontDescriptor Descriptor;
        public readonly FontSource Source;

        public FontResourceWrapper(FontSource fontFile, bool ignoreWarnings = false)
        {
            // The descriptor is taken once, at construction, from fontFile.B(); OwnsHandle comes
            // from the ignoreWarnings argument, which defaults to false.
            this.Descriptor = fontFile.B();
            this.Source = fontFile;
            this.OwnsHandle = ignoreWarnings;
        }
    }
}
