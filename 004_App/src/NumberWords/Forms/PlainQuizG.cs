/*
 * Uses the MixedArithmeticTask base unchanged under its own class name.
 */
namespace NumberWords.Forms {
	internal class PlainQuizG : Quiz.MixedArithmeticTask
	{
	}
}
