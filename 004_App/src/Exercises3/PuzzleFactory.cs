/*
 * Names the times-table set. Resolve creates a new puzzle per call for its three listed phases: a
 * choice puzzle for Paused, a TimesTablePuzzle for Active and a hint puzzle for Completed. Other
 * phases throw LookupException.
 */
using Core;
using Core2;

namespace Exercises3
{
	internal class PuzzleFactory : Template
	{
		public PuzzleFactory()
		{
			base.name = App.Strings.StringTable.TimesTableTitle();
			base.description = App.Strings.StringTable.TimesTableDescription();
			base.items = new Phase[]
			{
				Phase.Paused,
				Phase.Active,
				Phase.Completed
			};
		}
		public override ITimedItem Resolve(Phase phase)
		{
			switch (phase)
			{
			case Phase.Paused:
				return new TimesTableChoicePuzzle();
			case Phase.Active:
				return new TimesTablePuzzle();
			case Phase.Completed:
				return new TimesTableHintPuzzle();
			default:
				throw new LookupException(phase);
			}
		}
	}
}
