namespace NumberWords {
	/// <summary>
	/// Describes where  in a given texture array the animation starts.
	/// </summary>
	public class SheetCell {
		/// <summary>
		/// The index of the file to start at.
		/// </summary>
		public readonly int Index;
		/// <summary>
		/// The tile y position to start at.
		/// </summary>
		public readonly int Row;
		/// <summary>
		/// The tile x position to start at.
		/// </summary>
		public readonly int Column;

		/// <summary>
		/// Start animation at the first file and at tile position (x,y).
		/// </summary>
		/// <param name="y">The tile y starting position.</param>
		/// <param name="x">The tile x starting position.</param>
		public SheetCell(int y, int x) : this(0, y, x) {
			// Nothing to do here.
		}

		/// <summary>
		/// Start animation at index in array and at tile position (x,y).
		/// </summary>
		/// <param name="file">The index of the file to start at.</param>
		/// <param name="y">The tile y starting position.</param>
		/// <param name="x">The tile x starting position.</param>
		public SheetCell(int file, int y, int x) {
			// The index picks an entry in the source array; row and column are tile positions, not
			// pixels.
			Index = file;
			Row = y;
			Column = x;
		}
	}
}
