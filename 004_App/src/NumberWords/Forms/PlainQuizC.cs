/*
 * Uses the ThousandsLesson base unchanged under its own class name.
 */
namespace NumberWords.Forms {
	internal class PlainQuizC : Quiz.ThousandsLesson
	{
	}
}
