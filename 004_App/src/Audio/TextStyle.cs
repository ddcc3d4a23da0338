/*
 * Describes how a text run is styled (DirectWrite font, weight, size, fills, shadow, alignment,
 * margin) and supplies one preset per puzzle operation. Default builds a shared base style once.
 * Every preset starts from a copy of it, because TextStyle is a struct, and changes only the
 * fields it needs. Fills are classes: a gradient is a list of stops, and a drop shadow is a black
 * solid fill with an offset. Colors given as HTML strings are parsed with System.Drawing and
 * converted to 0-1 float channels by ToColor4.
 */
using System;
using System.Drawing;
using App.Strings;
using DWrite = SharpDX.DirectWrite;
using XNA = Microsoft.Xna.Framework;

namespace Audio {
    public partial struct TextStyle {
        public const string BoldFontPath = "Content/Fonts/Ubuntu-B.ttf";
        public const string RegularFontPath = "Content/Fonts/Ubuntu-R.ttf";
        public const string DisplayFontPath = "Content/Fonts/ZalronixFont.ttf";
        public const string DefaultFontFamily = "Ubuntu";

        public string FontFamily;
        public string Locale;
        public DWrite.FontStyle Style;
        public DWrite.FontWeight Weight;
        public int FontSize;
        public TextFill Fill;
        public TextFill Stroke;
        public float Opacity;
        public DropShadow Shadow;
        public SharpDX.Color4 Background;
        /// <summary>
        /// These nullable fields stay null unless a caller sets them; no preset here assigns them.
        /// </summary>
        public DWrite.TextAlignment? HorizontalAlignment;
        public DWrite.ParagraphAlignment? VerticalAlignment;
        public DWrite.WordWrapping? WordWrap;
        public XNA.Vector2 Margin;

        public class GradientFill : TextFill {
            public GradientStop[] Stops;

            public GradientFill(params GradientStop[] stops) {
                Stops = stops;
            }
        }

        public struct GradientStop {
            public SharpDX.Color4 Color;
            public float Offset;

            /// <summary>
            /// The color string goes through ColorTranslator.FromHtml, so a malformed string makes
            /// that call throw. Offset is the stop's position along the gradient, from 0 to 1.
            /// </summary>
            public GradientStop(string html, float offset) {
                Color = ToColor4(ColorTranslator.FromHtml(html));
                Offset = offset;
            }
        }

        public class SolidFill : TextFill {
            public SharpDX.Color4 Color;

            /// <summary>
            /// Lets DropShadow set its color directly instead of parsing an HTML string.
            /// </summary>
            protected SolidFill() { }

            public SolidFill(string html) {
                Color = ToColor4(ColorTranslator.FromHtml(html));
            }
        }

        public class DropShadow : SolidFill {
            public XNA.Vector2 Offset;

            public DropShadow(float opacity, XNA.Vector2 offset) {
                // Opacity is a percentage: 20 gives black at alpha 0.2, and 50 gives 0.5.
                Color = new SharpDX.Color4(0.0f, 0.0f, 0.0f, opacity / 100.0f);
                Offset = offset;
            }
        }
        
        /// <summary>
        /// Cache for Default. The flag marks it as built so the StringTable lookups run only once.
        /// </summary>
        private static TextStyle defaultStyle;
        private static bool defaultInitialized;

        public static TextStyle Default() {
            // Only the fields set here differ from zero. Fill, Stroke and Shadow stay null, and
            // Margin stays zero.
            if (!defaultInitialized) {
                defaultInitialized = true;
                defaultStyle.FontFamily = StringTable.ft();
                defaultStyle.Locale = StringTable.fv();
                defaultStyle.Style = DWrite.FontStyle.Normal;
                defaultStyle.Background = SharpDX.Color.Transparent;
                defaultStyle.Weight = DWrite.FontWeight.Bold;
                defaultStyle.FontSize = 60;
                defaultStyle.Opacity = 1.0f;
            }
            // Returned by value, so a caller's edits never reach the cache.
            return defaultStyle;
        }
        
        /// <summary>
        /// Each call builds new fill objects, so two returned styles never share a fill instance.
        /// </summary>
        public static TextStyle GetPreset(Operation operation) {
            switch (operation) {
                case Operation.Add:
                    return CreateAddStyle();
                
                case Operation.Subtract:
                    return CreateSubtractStyle();

                case Operation.Multiply:
                    return CreateMultiplyStyle();

                case Operation.Divide:
                    return CreateDivideStyle();

                case Operation.Compare:
                    return CreateCompareStyle();

                case Operation.Round:
                    return CreateRoundStyle();

                case Operation.Sequence:
                    return CreateSequenceStyle();

                case Operation.Place:
                    return CreatePlaceStyle();
                    
                case Operation.Fraction:
                    return CreateFractionStyle();

                // Any Operation value without a case here throws.
                default:
                    throw new NotImplementedException(StringTable.fW());
            }
        }
        
        /// <summary>
        /// Add and Multiply build the same style: a three-stop gradient whose middle stop sits at
        /// 80%, a solid stroke and a 20% shadow 7 pixels down, at the default size 60.
        /// </summary>
        private static TextStyle CreateAddStyle() {
            TextStyle style = Default();
            style.Fill = new GradientFill(
                new GradientStop(StringTable.fw(), 0.0f),
                new GradientStop(StringTable.fX(), 0.8f),
                new GradientStop(StringTable.fx(), 1.0f)
            );
            style.Stroke = new SolidFill(StringTable.fY());
            style.Shadow = new DropShadow(20.0f, new XNA.Vector2(0, 7));
            return style;
        }

        private static TextStyle CreateMultiplyStyle() {
            TextStyle style = Default();
            style.Fill = new GradientFill(
                new GradientStop(StringTable.fw(), 0.0f),
                new GradientStop(StringTable.fX(), 0.8f),
                new GradientStop(StringTable.fx(), 1.0f)
            );
            style.Stroke = new SolidFill(StringTable.fY());
            style.Shadow = new DropShadow(20.0f, new XNA.Vector2(0, 7));
            return style;
        }
        
        /// <summary>
        /// Subtract, Divide, Compare and Fraction share a two-stop gradient starting at 0.3, no
        /// stroke and a 50% shadow offset by (2,3). They differ only in size: 200, 120, the default
        /// 60 and 90.
        /// </summary>
        private static TextStyle CreateSubtractStyle() {
            TextStyle style = Default();
            style.FontSize = 200;
            style.Fill = new GradientFill(
                new GradientStop(StringTable.fw(), 0.3f),
                new GradientStop(StringTable.fy(), 1.0f)
            );
            style.Stroke = null;
            style.Shadow = new DropShadow(50.0f, new XNA.Vector2(2.0f, 3.0f));
            return style;
        }

        private static TextStyle CreateDivideStyle() {
            TextStyle style = Default();
            style.FontSize = 120;
            style.Fill = new GradientFill(
                new GradientStop(StringTable.fw(), 0.3f),
                new GradientStop(StringTable.fy(), 1.0f)
            );
            style.Stroke = null;
            style.Shadow = new DropShadow(50.0f, new XNA.Vector2(2.0f, 3.0f));
            return style;
        }
        
        private static TextStyle CreateCompareStyle() {
            TextStyle style = Default();
            style.Fill = new GradientFill(
                new GradientStop(StringTable.fw(), 0.3f),
                new GradientStop(StringTable.fy(), 1.0f)
            );
            style.Stroke = null;
            style.Shadow = new DropShadow(50.0f, new XNA.Vector2(2.0f, 3.0f));
            return style;
        }

        /// <summary>
        /// Flat single-color text at the default bold 60, without stroke or shadow.
        /// </summary>
        private static TextStyle CreateRoundStyle() {
            TextStyle style = Default();
            style.Fill = new SolidFill(StringTable.fw());
            style.Stroke = null;
            style.Shadow = null;
            return style;
        }
        
        /// <summary>
        /// Sets family and weight to the values Default already holds, then shrinks the size to 14
        /// and uses its own fill color.
        /// </summary>
        private static TextStyle CreateSequenceStyle() {
            TextStyle style = Default();
            style.FontFamily = StringTable.ft();
            style.Weight = DWrite.FontWeight.Bold;
            style.FontSize = 14;
            style.Fill = new SolidFill(StringTable.fZ());
            style.Stroke = null;
            style.Shadow = null;
            return style;
        }

        /// <summary>
        /// The only preset that swaps the font family and drops to normal weight, at size 26.
        /// </summary>
        private static TextStyle CreatePlaceStyle() {
            TextStyle style = Default();
            style.FontFamily = StringTable.fU();
            style.Weight = DWrite.FontWeight.Normal;
            style.FontSize = 26;
            style.Fill = new SolidFill(StringTable.fw());
            style.Stroke = null;
            style.Shadow = null;
            return style;
        }

        private static TextStyle CreateFractionStyle() {
            TextStyle style = Default();
            style.FontSize = 90;
            style.Fill = new GradientFill(
                new GradientStop(StringTable.fw(), 0.3f),
                new GradientStop(StringTable.fy(), 1.0f)
            );
            style.Stroke = null;
            style.Shadow = new DropShadow(50.0f, new XNA.Vector2(2.0f, 3.0f));
            return style;
        }
        
        /// <summary>
        /// Scales each 0-255 channel to 0-1: a channel of 128 becomes about 0.502, and 255 becomes
        /// 1.0.
        /// </summary>
        public static SharpDX.Color4 ToColor4(Color color) {
            return new SharpDX.Color4() { 
                Red = color.R / 255.0f, 
                Green = color.G / 255.0f, 
                Blue = color.B / 255.0f, 
                Alpha = color.A / 255.0f 
            };
        }

        /// <summary>
        /// The same conversion for XNA colors, so either color type can feed SharpDX.
        /// </summary>
        public static SharpDX.Color4 ToColor4(XNA.Color color) {
            return new SharpDX.Color4 {
                Red = color.R / 255.0f,
                Green = color.G / 255.0f,
                Blue = color.B / 255.0f,
                Alpha = color.A / 255.0f
            };
        }
    }
}
