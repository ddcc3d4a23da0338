/*
 * Names the quiz group from StringTable. Resolve maps Paused, Exited and Failed to new caption,
 * integer-range and label formatters; any other phase throws LookupException.
 */
using Core;
using Core2;
using App.Strings;
using Exercises3;
using Quiz;

namespace Localization2
{
	internal class TextFormatFactory : QuizFactory
	{
		public TextFormatFactory()
		{
			base.name = StringTable.Text1967();
		}
		public override ITimedItem Resolve(Phase p)
		{
			switch (p)
			{
			case Phase.Paused:
				return new CaptionFormatter();
			case Phase.Exited:
				return new IntRangeFormatter();
			case Phase.Failed:
				return new LabelFormatter();
			default:
				throw new LookupException(p);
			}
		}
	}
}
