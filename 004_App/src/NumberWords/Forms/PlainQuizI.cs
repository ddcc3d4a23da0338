/*
 * Uses the FactorPairTask base unchanged under its own class name.
 */
namespace NumberWords.Forms {
	internal class PlainQuizI : Quiz.FactorPairTask
	{
	}
}
