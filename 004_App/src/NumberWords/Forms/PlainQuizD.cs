/*
 * Uses the MultiplicationTrial base unchanged under its own class name.
 */
namespace NumberWords.Forms {
	internal class PlainQuizD : Quiz.MultiplicationTrial
	{
	}
}
