/*
 * Loads a bitmap font from an XML description whose path must be set with FilePath before
 * LoadContent2 runs; Initialize2 does nothing. Loading reads the line height and loads each
 * texture atlas in index order through the content manager. It then builds a glyph for each
 * character entry, linking it to its atlas by index. GetGlyph looks characters up afterwards, and
 * UnloadContent or Dispose release the atlases and empty the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using App.Strings;
using Audio;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Game {
    class BitmapFont : Core2.IScreen, IDisposable {
        private int lineHeight;
        private Texture2D[] textures;
        private Dictionary<char, Glyph> glyphs;
        private string filePath;


        public int LineHeight() {
            return lineHeight;
        }

        public string FilePath() {
            return filePath;
        }

        public void FilePath(string path) {
            filePath = path;
        }

        public void Initialize2(IScreenHost host) {
        }
        
        public void LoadContent2(ContentManager content) {
            XElement root = XDocument.Load(filePath).Root;

            // Read letter information.
            lineHeight = ReadInt(root.Element("size"), 10);

            // Read texture atlas information.
            XElement texturesElement = root.Element("textures");
            string directory = texturesElement.Attribute("directory").Value;
            // Atlases are sorted by their index attribute so each array position matches the index
            // the char entries refer to. A missing or non-numeric index throws.
            XElement[] textureElements = texturesElement.Elements("texture").OrderBy(node => int.Parse(node.Attribute("index").Value)).ToArray();
            string contentRoot = CoreHelpers.GetContentSlashReplacement(content);

            // Load texture atlases.
            textures = new Texture2D[textureElements.Length];
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < textureElements.Length; i++) {
                builder.Clear();

                builder.Append(contentRoot);
                builder.Append(directory);
                
                string fileName = textureElements[i].Value;
                // A slash is appended unless the directory ends with a backslash and the file name
                // also starts with one, so "Fonts" plus "main_0.png" gives contentRoot +
                // "Fonts/main_0".
                if (!directory.EndsWith("\\") || !fileName.StartsWith("\\")) {
                    builder.Append('/');
                }
                
                // The extension is dropped because content assets are loaded by name. A name with
                // its only dot at position 0, or with no dot, is kept whole.
                int extensionIndex = fileName.LastIndexOf('.');
                if (extensionIndex > 0) {
                    builder.Append(fileName.Substring(0, extensionIndex));
                } else {
                    builder.Append(fileName);
                }

                textures[i] = content.Load<Texture2D>(builder.ToString());
            }
            
            // Read character information.
            glyphs = new Dictionary<char, Glyph>();
            foreach (XElement element in root.Element("characters").Elements("char")) {
                // The code is decimal and is cast to char, so only the low 16 bits are kept. A
                // repeated code makes Dictionary.Add throw.
                int code = int.Parse(element.Attribute("char").Value);
                int textureIndex = int.Parse(element.Attribute("index").Value);
                IntPair offset = IntPair.Parse(element.Attribute("offset").Value);
                Rectangle bounds = ParseRectangle(element.Attribute("bounds"));
                
                glyphs.Add((char)code, new Glyph(code, textures[textureIndex], offset, bounds));
            }
        }
        
        public void UnloadContent() {
            if (textures != null) {
                for (int i = 0; i < textures.Length; i++) {
                    textures[i] = (Texture2D)CoreHelpers.DisposeAndClear(textures[i]);
                }
                
                textures = null;
            }

            if (glyphs != null) {
                glyphs.Clear();
            }
        }
        
        public void Dispose() {
            UnloadContent();
        }

        public Glyph GetGlyph(char character) {
            Glyph glyph;
            // Returns null for characters absent from the font. Calling this before LoadContent2
            // throws, since the table has not been built yet.
            glyphs.TryGetValue(character, out glyph);
            return glyph;
        }
        
        private int ReadInt(XElement element, int defaultValue) {
            int value;
            // A missing element or non-numeric text yields the default, for example 10 for the
            // line height.
            if (element != null && int.TryParse(element.Value, out value)) {
                return value;
            }
            return defaultValue;
        }

        private Rectangle ParseRectangle(XAttribute attribute) {
            // Expects at least four integers in x, y, width, height order; fewer parts throw.
            string[] parts = attribute.Value.Split(StringTable.oy().ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            return new Rectangle(
                int.Parse(parts[0]),
                int.Parse(parts[1]),
                int.Parse(parts[2]),
                int.Parse(parts[3])
            );
        }
    }
}
