/*
 * Declares a subclass with no members; the base trial supplies all behavior.
 */
using Quiz;

namespace Localization.Phrases
{
	internal class GenderBlankFormatter : ProductTrial
	{
	}
}
