/*
 * Registers an exercise set whose name and description are both p, lists its supported phases, and
 * holds the Random shared by every strategy. Resolve returns a new exercise for six phases and
 * null for any other.
 */
using System;

namespace Exercises3
{
	internal class StrategyFactory : Core2.Template
	{
		internal static readonly Random Rng = new Random();
		public StrategyFactory(string p, params Core.Phase[] supportedGameTypes)
		{
			base.name = p;
			base.description = p;
			base.items = supportedGameTypes;
		}
		public override Core.ITimedItem Resolve(Core.Phase p)
		{
			switch (p)
			{
			case Core.Phase.Active:
				return new ShuffledDeck();
			case Core.Phase.Failed:
				return new ProfileStrategy();
			case Core.Phase.Paused:
				return new ShuffleStrategy();
			case Core.Phase.Completed:
				return new PairedDeck();
			case Core.Phase.Resumed:
				return new SequenceStrategy();
			case Core.Phase.Exited:
				return new GroupedDeck();
			default:
				return null;
			}
		}
	}
}
