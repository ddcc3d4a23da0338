/*
 * Names the lesson group with a StringTable entry. Resolve maps the Active, Paused and Completed
 * phases to new DurationFormatter, LongRangeFormatter and ClockFormatter instances; any other
 * phase throws LookupException.
 */
using Core;
using Core2;
using App.Strings;
using Exercises3;
using Quiz;

namespace Localization2
{
	internal class ClockFormatFactory : MeasurementLessonFactory
	{
		public ClockFormatFactory()
		{
			base.name = StringTable.Text1972();
		}
		public override ITimedItem Resolve(Phase p)
		{
			switch (p)
			{
			case Phase.Active:
				return new DurationFormatter();
			case Phase.Paused:
				return new LongRangeFormatter();
			case Phase.Completed:
				return new ClockFormatter();
			default:
				throw new LookupException(p);
			}
		}
	}
}
