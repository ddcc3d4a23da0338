/*
 * Produces single-step addition or subtraction questions at a small or large size, with numeric
 * options. The kind of each question comes from m_modes. Each builder writes the statement through
 * RetryWhile so that it avoids the recent scenarios, records the text, and passes the result to
 * RandomUtil.FillIntOptions to fill the option list. The constructor sets the level range to 0 to
 * 1.
 */
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;

namespace App.MathQuiz
{
  internal class ModeExercise : CoreGridSelector, ICounter
  {
    private BoundedList<string> m_usedScenarios;
    private ShuffledCycle<ProblemMode> m_modes;

    public ModeExercise()
    {
      category = StringTable.PrimaryCategory();

      leafName = StringTable.ModeTitle();

      // These are assigned before AdaptiveLevel is constructed, because that constructor reads
      // them.
      maximum = 1;

      minimum = 0;

      range = new AdaptiveLevel( maximum, minimum );

      m_usedScenarios = new BoundedList<string>( 10 );

      m_modes = new ShuffledCycle<ProblemMode>( new ProblemMode[0] );
    }

    /// <summary>
    /// Level 0 is small and 1 is large; any other value falls back to small.
    /// </summary>
    public override void SetValue( int level )
    {
      switch ( level )
      {
      case 0:
        SetModel( CreateSmallProblem() );
        break;
      case 1:
        SetModel( CreateLargeProblem() );
        break;
      default:
        SetModel( CreateSmallProblem() );
        break;
      }
    }

    private QuizContent CreateSmallProblem()
    {
      var mode = m_modes.Next();
      var content = new QuizContent();
      var result = 0;

      // result is assigned through out on every attempt, so after the retry it matches the text
      // left in content.
      RandomUtil.RetryWhile<string>( () =>
      {
        ((ContentItem)content).Content( mode == ProblemMode.Addition
          ? SmallAddition( out result )
          : SmallSubtraction( out result ) );
        return ((ContentItem)content).Content();
      }, text => m_usedScenarios.Contains( text ), 20 );

      m_usedScenarios.Add( ((ContentItem)content).Content() );

      // The option count is 3 or 4; the remaining arguments are passed to FillIntOptions as given.
      RandomUtil.FillIntOptions( RandomUtil.GetRandom().Next( 3, 5 ), content.Content(), result, 1, 11, 1, 6, null, null );

      return content;
    }

    /// <summary>
    /// The result is 2 to 10 and first is 1 to result - 1, so both addends are at least 1; for
    /// example result 7 and first 3 give 3 + 4.
    /// </summary>
    private string SmallAddition( out int result )
    {
      result = RandomUtil.GetRandom().Next( 2, 11 );
      var first = RandomUtil.GetRandom().Next( 1, result );
      var second = result - first;
      return string.Format( StringTable.AdditionFormat(), first, second );
    }

    /// <summary>
    /// The total is 2 to 9 and the result is 1 to total - 1, so both the subtrahend and the answer
    /// are at least 1.
    /// </summary>
    private string SmallSubtraction( out int result )
    {
      var total = RandomUtil.GetRandom().Next( 2, 10 );
      result = RandomUtil.GetRandom().Next( 1, total );
      var subtrahend = total - result;
      return string.Format( StringTable.SubtractionFormat(), total, subtrahend );
    }

    private QuizContent CreateLargeProblem()
    {
      var mode = m_modes.Next();
      var content = new QuizContent();
      var result = 0;

      RandomUtil.RetryWhile<string>( () =>
      {
        ((ContentItem)content).Content( mode == ProblemMode.Addition
          ? LargeAddition( out result )
          : LargeSubtraction( out result ) );
        return ((ContentItem)content).Content();
      }, text => m_usedScenarios.Contains( text ), 20 );

      m_usedScenarios.Add( ((ContentItem)content).Content() );

      // The large tier fills 4 or 5 options.
      RandomUtil.FillIntOptions( RandomUtil.GetRandom().Next( 4, 6 ), content.Content(), result, 1, 21, 1, 6, null, null );

      return content;
    }

    /// <summary>
    /// The result is 11 to 19 and first is 10 to result - 1, so second is 1 to 9.
    /// </summary>
    private string LargeAddition( out int result )
    {
      result = RandomUtil.GetRandom().Next( 11, 20 );
      var first = RandomUtil.GetRandom().Next( 10, result );
      var second = result - first;
      return string.Format( StringTable.AdditionFormat(), first, second );
    }

    /// <summary>
    /// The total is 11 to 19 and the result is 10 to total - 1, so the subtrahend is 1 to 9.
    /// </summary>
    private string LargeSubtraction( out int result )
    {
      var total = RandomUtil.GetRandom().Next( 11, 20 );
      result = RandomUtil.GetRandom().Next( 10, total );
      var subtrahend = total - result;
      return string.Format( StringTable.SubtractionFormat(), total, subtrahend );
    }

    private enum ProblemMode
    {
      Addition = 0,
      Subtraction = 1
    }
  }
}
