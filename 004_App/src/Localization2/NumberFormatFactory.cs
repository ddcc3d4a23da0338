/*
 * Names the problem group from StringTable. Resolve maps Paused, Resumed and Completed to new
 * decimal-pair, integer-pair and three-value formatters; any other phase throws LookupException.
 */
using Core;
using Core2;
using App.Strings;
using Exercises3;
using Quiz;

namespace Localization2
{
	internal class NumberFormatFactory : ProblemFactory
	{
		public NumberFormatFactory()
		{
			base.name = StringTable.Text1965();
		}
		public override ITimedItem Resolve(Phase p)
		{
			switch (p)
			{
			case Phase.Paused:
				return new TwoValueDecimalFormatter();
			case Phase.Resumed:
				return new TwoValueIntFormatter();
			case Phase.Completed:
				return new ThreeValueDecimalFormatter();
			default:
				throw new LookupException(p);
			}
		}
	}
}
