namespace Audio {
    public partial struct TextStyle {
        /// <summary>
        /// The paint of a text's fill or stroke: a GradientFill or a SolidFill.
        /// </summary>
        public abstract class TextFill {
        }
    }
}
