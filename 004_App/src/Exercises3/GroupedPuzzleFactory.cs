/*
 * Names the number-patterns set and lists three phases. Resolve creates a fresh puzzle per call: a
 * MultiDigitPuzzle for Active, a CompareNumbersExercise for Resumed and a DecompositionExercise
 * for Paused. Any other phase throws LookupException.
 */
using Core;
using Core2;

namespace Exercises3
{
	internal class GroupedPuzzleFactory : Template
	{
		public GroupedPuzzleFactory()
		{
			base.name = App.Strings.StringTable.NumberPatternsTitle();
			base.description = App.Strings.StringTable.NumberPatternsDescription();
			base.items = new Phase[]
			{
				Phase.Active,
				Phase.Paused,
				Phase.Resumed
			};
		}
		public override ITimedItem Resolve(Phase phase)
		{
			switch (phase)
			{
			case Phase.Active:
				return new MultiDigitPuzzle();
			case Phase.Resumed:
				return new CompareNumbersExercise();
			case Phase.Paused:
				return new DecompositionExercise();
			default:
				throw new LookupException(phase);
			}
		}
	}
}
