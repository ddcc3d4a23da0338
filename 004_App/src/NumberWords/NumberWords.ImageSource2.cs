namespace NumberWords {
	/// <summary>
	/// A file for animations to use. Includes texture file path, frame amount and column amount.
	/// <para>A two-dimesional array in a single file.</para>
	/// </summary>
	public class ImageSource2 {
		/// <summary>
		/// The file path for the file which contains a texture. Can also be a full path.
		/// <para>For example: "textures/sprites/char_idle".</para>
		/// </summary>
		public readonly string Path;
		/// <summary>
		/// The frame amount in the file given.
		/// </summary>
		public readonly int Weight;
		/// <summary>
		/// The column amount in the file given.
		/// </summary>
		public readonly int Columns;

		/// <summary>
		/// Frames and columns must be at least 1; columns is used as a divisor when slicing tiles.
		/// </summary>
		public ImageSource2(string file, int frames, int columns) {
			Path = file;
			Weight = frames;
			Columns = columns;
		}
	}
}
