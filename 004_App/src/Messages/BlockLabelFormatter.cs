/*
 * Supplies DigitCardTask's texts: the prompt comes from StringTable.mJ(), the answer is the answer
 * number's decimal string, and each card is its digit followed by a suffix chosen by card kind.
 */
namespace Messages
{
    using System.Text;
    using App.Strings;
    using Quiz;

    internal class BlockLabelFormatter: DigitCardTask
    {
        protected override string FormatPrompt()
        {
            return StringTable.mJ();
        }

        protected override string FormatAnswerText(int value, int answer)
        {
            return answer.ToString();
        }

        protected override string FormatCard(DigitCard card)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(card.digit);
            // The enum's zero value gets mn(), CardKind.Tens gets mO(), and any other kind falls
            // to mo().
            if (card.kind == default(CardKind))
            {
                sb.Append(StringTable.mn());
            } else if (card.kind == CardKind.Tens)
            {
                sb.Append(StringTable.mO());
            } else
            {
                sb.Append(StringTable.mo());
            }

            return sb.ToString();
        }
    }
}
