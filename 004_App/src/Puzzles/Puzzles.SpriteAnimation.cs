using System;
using System.Linq;
using Audio;
using Exercises;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NumberWords;

namespace Puzzles {
	/// <summary>
	/// A class which holds a texture array and a tile position for it to animate from.
	/// <para>Has tick controlled tile movements.</para>
	/// </summary>
	public class SpriteAnimation : Component2 {
		/// <summary>
		/// The loaded textures.
		/// </summary>
		Texture2D[] textures;
		/// <summary>
		/// The index on the textures array to animate from.
		/// </summary>
		int textureIndex;
		/// <summary>
		/// The current frame of the texture.
		/// </summary>
		Rectangle frame;
		/// <summary>
		/// The files to load the textures from.
		/// </summary>
		ImageSource2[] sources;
		/// <summary>
		/// Keeps track of the time within the current texture in ticks.
		/// </summary>
		long elapsedTicks;
		/// <summary>
		/// The total runtime of the animation in ticks.
		/// </summary>
		readonly long durationTicks;
		/// <summary>
		/// The runtime of each texture in ticks.
		/// </summary>
		long[] textureTicks;
		/// <summary>
		/// The tile to animate from.
		/// </summary>
		readonly SheetCell start;
		/// <summary>
		/// The holder which receives the current texture.
		/// </summary>
		TextureHolder textureTarget;
		/// <summary>
		/// The bounding box which receives the current frame.
		/// </summary>
		RectangleBox rectTarget;

		/// <summary>
		/// The full frame of an animation from a texture.
		/// </summary>
		public Rectangle FrameRect { get => frame; }
		/// <summary>
		/// The total runtime of the animation in seconds.
		/// </summary>
		public double Duration { get => durationTicks / 10000000d; }

		/// <summary>
		/// The current texture in the array.
		/// </summary>
		public Texture2D CurrentFrame { get => textures[textureIndex]; }
		/// <summary>
		/// The bounding container to specify a global position as well as bounding box.
		/// </summary>
		public RectangleBox RectTarget { get => rectTarget; set => rectTarget = value; }
		/// <summary>
		/// The holder which receives the current texture.
		/// </summary>
		public TextureHolder TextureTarget { get => textureTarget; set => textureTarget = value; }

		public SpriteAnimation(double duration, params ImageSource2[] files) : this(null, null, duration, null, files) {
			// Nothing to do here.
		}

		public SpriteAnimation(RectangleBox box, TextureHolder holder, double duration, params ImageSource2[] files) : this(box, holder, duration, null, files) {
			// Nothing to do here.
		}

		public SpriteAnimation(double duration, SheetCell start, params ImageSource2[] files) : this(null, null, duration, start, files) {
			// Nothing to do here.
		}

		/// <summary>
		/// The files array is kept as given and read again at Initialize2 and LoadContent2, so it
		/// must not be empty or changed in between.
		/// </summary>
		public SpriteAnimation(RectangleBox box, TextureHolder holder, double duration, SheetCell start, params ImageSource2[] files) {
			sources = files;
			elapsedTicks = 0;
			durationTicks = (long)(10000000 * duration);
			this.start = start;
			rectTarget = box;
			textureTarget = holder;
		}

		public override void Initialize2(IScreenHost host) {
			base.Initialize2(host);
			// Start at the texture given by the start tile, if any.
			textureIndex = (start != null) ? start.Index : 0;

			// Get the total frame count from all files.
			int totalFrames = sources.Sum(i => i.Weight);

			// Create a time share for each texture in the array based on the total frames.
			textureTicks = new long[sources.Length];
			// Textures are only allocated here and loaded in LoadContent2, so Initialize2 must run
			// first.
			textures = new Texture2D[sources.Length];
			for (int i = 0; i < textures.Length; i++) {
				double amount = (double)sources[i].Weight / totalFrames;
				// Each file gets time in proportion to its frames: with 4 and 12 frames over 2
				// seconds, 0.5 and 1.5 seconds.
				textureTicks[i] = (long)(amount * durationTicks);
			}
		}

		public override void LoadContent2(ContentManager content) {
			base.LoadContent2(content);

			// Load all textures.
			for (int i = 0; i < textures.Length; i++) {
				textures[i] = content.Load<Texture2D>(sources[i].Path);
			}

			// Set the dimensions from the first texture.
			if (textures.Length != 0) {
				// All tiles are sized from the first file, so every sheet must share its tile
				// size.
				frame.Width = textures[0].Width / sources[0].Columns;
				// A partly filled last row still counts: 10 frames in 4 columns gives 3 rows.
				int tilesY = (int)Math.Ceiling((double)sources[0].Weight / sources[0].Columns);
				frame.Height = textures[0].Height / tilesY;

				// If any holder is bound, give it the current texture.
				if (textureTarget != null) {
					textureTarget.SetTexture(textures[textureIndex]);
				}

				// If any container is bound, give it the dimensions of the animation.
				if (rectTarget != null) {
					rectTarget.SetWidth(frame.Width);
					rectTarget.SetHeight(frame.Height);

					// Set the correct tile to animate from based on user input.
					if (start != null) {
						// The start tile is only applied when a bounding box is bound.
						frame.X = start.Column * frame.Width;
						frame.Y = start.Row * frame.Height;
					}
				}
			}
		}

		/// <summary>
		/// Slices the next frame from a texture and keeps track of its time.
		/// </summary>
		public override void Update(GameTime gameTime) {
			if (textureIndex < textures.Length) {
				// Using <= lets the elapsed time reach the full share, where ShowTile gives a
				// frame index equal to the frame count.
				if (elapsedTicks <= textureTicks[textureIndex]) {
					// Move this texture to the tile for the elapsed time.
					ShowTile();
					elapsedTicks += gameTime.ElapsedGameTime.Ticks;
				}
				else {
					// Check for extra textures to shift to.
					textureIndex++;

					if (textureIndex < textures.Length) {
						if (textureTarget != null) {
							textureTarget.SetTexture(textures[textureIndex]);
						}
						// Carrying the overshoot into the next texture keeps the total runtime in
						// step with the duration.
						elapsedTicks -= textureTicks[textureIndex - 1];
						ShowTile();
						elapsedTicks += gameTime.ElapsedGameTime.Ticks;
					}
					else {
						// Stay on the last texture and stop.
						textureIndex--;
						Restart();
					}
				}
			} else {
				Restart();
			}
		}

		/// <summary>
		/// Moves the current texture to the tile for the elapsed time.
		/// </summary>
		private void ShowTile() {
			// For 8 frames over 8000 ticks, 3500 ticks gives frame 3; in 4 columns that is tile
			// (3, 0).
			int pos = (int)((double)elapsedTicks / textureTicks[textureIndex] * sources[textureIndex].Weight);
			frame.X = frame.Width * (pos % sources[textureIndex].Columns);
			frame.Y = frame.Height * (pos / sources[textureIndex].Columns);

			// Update the bounding box in case any truth has been changed.
			if (rectTarget != null) {
				rectTarget.SetBounds(frame);
			}
		}

		/// <summary>
		/// Stops the animation and, if a start tile was given via constructor, moves to it.
		/// </summary>
		private void Restart() {
			// Close sets the elapsed time to the total, which exceeds any one texture's share, so
			// a later Update moves straight on.
			Close();
			if (start != null) {
				textureIndex = start.Index;
				frame.X = start.Column * frame.Width;
				frame.Y = start.Row * frame.Height;
				Sync();
			}
		}

		/// <summary>
		/// Updates continuous systems.
		/// </summary>
		private void Sync() {
			// Update the bounding box in case any truth has been changed.
			if (rectTarget != null) {
				rectTarget.SetBounds(frame);
			}

			// Give the holder the current texture, if any is loaded.
			if (textureTarget != null && textures != null) {
				// Textures are null before Initialize2, so Sync can run early without touching
				// them.
				textureTarget.SetTexture(textures[textureIndex]);
			}
		}

		/// <summary>
		/// Resets animation.
		/// </summary>
		public override void Open() {
			base.Open();
			textureIndex = 0;
			elapsedTicks = 0;
			frame.X = 0;
			frame.Y = 0;
			Sync();
		}

		/// <summary>
		/// Stops the animation and moves to the first texture and tile.
		/// </summary>
		public void ResetPlayback() {
			Close();
			textureIndex = 0;
			elapsedTicks = 0;
			frame.X = 0;
			frame.Y = 0;
			Sync();
		}

		/// <summary>
		/// Stops the animation by moving the elapsed time to its end.
		/// </summary>
		public override void Close() {
			base.Close();
			elapsedTicks = durationTicks;
		}

		/// <summary>
		/// Moves first texture to first tile.
		/// </summary>
		public override void Refresh() {
			textureIndex = 0;
			frame.X = 0;
			frame.Y = 0;

			Sync();
		}

		/// <summary>
		/// Returns a string representation of this animation.
		/// </summary>
		public override string ToString() {
			// Throws when no files were given.
			return string.Format("{0}", sources[0].Path);
		}
	}
}
