/*
 * Names the addition exercise set and lists three phases. Resolve returns a new puzzle per call: a
 * SequenceChoicePuzzle for Resumed, an AdditionSubtractionPuzzle for Paused and a
 * MixedOperationPuzzle for Failed. Any other phase throws LookupException.
 */
using Core;
using Core2;

namespace Exercises3
{
	internal class ArithmeticPuzzleFactory : Template
	{
		public ArithmeticPuzzleFactory()
		{
			base.name = App.Strings.StringTable.AdditionTitle();
			base.description = App.Strings.StringTable.AdditionDescription();
			base.items = new Phase[]
			{
				Phase.Resumed,
				Phase.Paused,
				Phase.Failed
			};
		}
		public override ITimedItem Resolve(Phase phase)
		{
			switch (phase)
			{
			case Phase.Resumed:
				return new SequenceChoicePuzzle();
			case Phase.Paused:
				return new AdditionSubtractionPuzzle();
			case Phase.Failed:
				return new MixedOperationPuzzle();
			default:
				throw new LookupException(phase);
			}
		}
	}
}
