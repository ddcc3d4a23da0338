/*
 * A timed exercise that displays a run of one repeated symbol to be counted. SetValue applies the
 * settings for Pacer's current level and takes the layout from the Question parent. It then picks
 * a symbol through the weighted selector and chooses an even count for the stacked layout or an
 * odd count otherwise.
 */
using System;
using System.Text;
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;

namespace Exercises2
{
  internal class PatternRenderer : TimedExerciseBase
  {
    private const Layout StackedLayout = Layout.Stacked;

    private WeightedSelector m_selector;

    public PatternRenderer()
    {
      Category = StringTable.PatternCategory();
      Title4 = StringTable.PatternTitle();
      Pacer = new AdaptiveLevel( 2, 1 );
      // This holds one weight per entry in RandomUtil.Symbols, so Pick always yields a valid
      // index.
      m_selector = new WeightedSelector( RandomUtil.Symbols.Length );
      Hint = StringTable.PatternHint();
      Explanation = StringTable.PatternExplanation();
    }

    public override void SetValue( int level )
    {
      var pattern = new Placement();
      ((Question)this).Model( TimedExerciseBase.Model( Pacer.GetLevel() ) );
      pattern.Position = ((Question)this).Parent();
      var symbol = RandomUtil.Symbols[m_selector.Pick()];
      var count = RandomUtil.RandomItem( pattern.Position == StackedLayout ? s_evenCounts : s_oddCounts );
      // Counts of 5 or more are split over two lines, with floor(count / 2) on the first; 7 gives
      // 3 and 4, and 10 gives 5 and 5. Smaller counts stay on one line.
      if ( count >= 5 )
      {
        var firstRow = (int) Math.Floor( count / 2d );
        ((ContentItem)pattern).Content( new StringBuilder()
          .AppendLine( new string( symbol, firstRow ) )
          .Append( new string( symbol, count - firstRow ) )
          .ToString() );
      }
      else
      {
        ((ContentItem)pattern).Content( new string( symbol, count ) );
      }
      SetModel( pattern );
    }

    /// <summary>
    /// Together these cover the counts 1 to 10, split by parity to match the layout.
    /// </summary>
    private static readonly int[] s_oddCounts = { 1, 3, 5, 7, 9 };
    private static readonly int[] s_evenCounts = { 2, 4, 6, 8, 10 };
  }
}
