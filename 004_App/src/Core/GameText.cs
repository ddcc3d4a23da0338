/*
 * Holds the text shown inside the games as constants: error and title formats, play-style labels,
 * captions, fruit names, movement names and answer words. Entries ending in Format take arguments
 * through string.Format; DifficultyFormat takes two, so arguments 2 and 3 give Difficulty level 2
 * out of 3.
 */
namespace Core
{
	internal static class GameText
	{
		#region Fields
		public const string ThemeCreateErrorFormat = "Theme {0} could not be created: {1}";
		/// <summary>
		/// The leading and trailing spaces are part of the value and show around the quoted name.
		/// </summary>
		public const string ThemeTitleFormat = " Theme '{0}' ";
		public const string GameCreateErrorFormat = "Game {0} could not be created: {1}";
		public const string BalloonsLabel = "Balloons";
		public const string BasketsLabel = "Baskets";
		public const string EventsLabel = "Events";
		public const string FootballLabel = "Football";
		public const string RoutesLabel = "Routes";
		public const string SortingLabel = "Sorting";
		/// <summary>
		/// Begins with two spaces, which are kept in the formatted output.
		/// </summary>
		public const string GameTitleFormat = "  Game {0}";
		public const string DifficultyFormat = "Difficulty level {0} out of {1}";
		public const string ChallengeErrorFormat = "Could not create challenge: {0}";
		public const string BasketsCaption = "Baskets:";
		public const string DensCaption = "Dens:";
		public const string Apple = "Apple";
		public const string Pear = "Pear";
		public const string Plum = "Plum";
		public const string Plum2 = "Plum2";
		public const string Strawberry = "Strawberry";
		public const string Clap = "Clap";
		public const string RaiseHand = "Raise hand";
		public const string JumpLabel = "Jump";
		public const string Squat = "Squat";
		public const string SpreadOutHands = "Spread out hands";
		public const string LeftFormat = "Left: {0}";
		public const string RightFormat = "Right: {0}";
		public const string TimeoutFormat = "Timeout (in secs): {0}";
		public const string LeftLabel = "Left";
		public const string RightLabel = "Right";
		/// <summary>
		/// Correct and Wrong are lower case, unlike the other labels here.
		/// </summary>
		public const string Correct = "correct";
		public const string Wrong = "wrong";
		public const string CategoriesCaption = "Categories:";
		#endregion
	}
}
