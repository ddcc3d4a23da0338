/*
 * A balloon-selector exercise that asks for the total of two or three small addends, with the
 * correct answer and numeric distractors shuffled together. SetValue maps level 0 to easy, 1 to
 * normal and every other value to hard. It regenerates until the statement is not among the recent
 * sequences, then records the statement. Generate supplies the wrong answers for all three
 * builders.
 */
using System;
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;

namespace App.MathQuiz
{
  internal class SequenceExercise : CoreBalloonSelector, ICounter
  {
    private BoundedList<string> m_recentSequences;

    public SequenceExercise()
    {
      category = StringTable.PrimaryCategory();
      leafName = StringTable.SequenceTitle();

      range = new AdaptiveLevel( maximum, minimum );

      m_recentSequences = new BoundedList<string>( 5 );
    }

    public override void SetValue( int level )
    {
      Func<QuizContent> generate;
      if ( level == 0 )
      {
        generate = CreateEasyProblem;
      }
      else if ( level == 1 )
      {
        generate = CreateNormalProblem;
      }
      else
      {
        generate = CreateHardProblem;
      }

      // This loop has no attempt limit; it ends only when a fresh random draw produces text
      // outside the recent list.
      do
      {
        SetModel( generate() );
      }
      while ( m_recentSequences.Contains( ((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content() ) );

      m_recentSequences.Add( ((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content() );
    }

    private QuizContent CreateEasyProblem()
    {
      var content = new QuizContent();

      // The total is 5 to 20 and first is 1 to total - 1, so both addends are at least 1. The easy
      // tier adds two distractors, for three options.
      var scenarioDifficulty = RandomUtil.GetRandom().Next( 5, 21 );

      var firstNumber = RandomUtil.GetRandom().Next( 1, scenarioDifficulty );

      var secondNumber = scenarioDifficulty - firstNumber;

      ((ContentItem)content).Content( FormatTwoPart( firstNumber, secondNumber ) );

      content.Content().Add( new Answer( scenarioDifficulty.ToString(), true ) );

      Generate( scenarioDifficulty, 2, content );

      RandomUtil.Shuffle( content.Content() );

      return content;
    }

    private QuizContent CreateNormalProblem()
    {
      var content = new QuizContent();

      var scenarioDifficulty = RandomUtil.GetRandom().Next( 5, 21 );

      var firstNumber = RandomUtil.GetRandom().Next( 1, scenarioDifficulty );

      var secondNumber = scenarioDifficulty - firstNumber;

      ((ContentItem)content).Content( FormatTwoPart( firstNumber, secondNumber ) );

      content.Content().Add( new Answer( scenarioDifficulty.ToString(), true ) );

      // The normal tier uses the same addends as easy but adds four distractors, for five options.
      Generate( scenarioDifficulty, 4, content );

      RandomUtil.Shuffle( content.Content() );

      return content;
    }

    private QuizContent CreateHardProblem()
    {
      var content = new QuizContent();

      var scenarioDifficulty = RandomUtil.GetRandom().Next( 7, 21 );

      // For a total of 7 the bound is 5, so the partial sum is 3 or 4. From a total of 12 upward
      // the bound is capped at 10, giving 3 to 9. The third number = total - partial is at least
      // 2. Example: total 15, partial 6 and first 2 give 2 + 4 + 9.
      var partialSum = RandomUtil.GetRandom().Next( 3, Math.Min( 10, scenarioDifficulty - 2 ) );

      var firstNumber = RandomUtil.GetRandom().Next( 1, partialSum );

      var secondNumber = partialSum - firstNumber;

      var thirdNumber = scenarioDifficulty - partialSum;

      ((ContentItem)content).Content( FormatThreePart( firstNumber, secondNumber, thirdNumber ) );

      content.Content().Add( new Answer( scenarioDifficulty.ToString(), true ) );

      Generate( scenarioDifficulty, 4, content );

      RandomUtil.Shuffle( content.Content() );

      return content;
    }

    /// <summary>
    /// Each wrong value is expectedResult ± 1 to 4. It is kept only if it lies in 1 to 20 and
    /// differs from the answer and from the earlier wrong values. The zeros still unfilled in
    /// falses never match, because every kept candidate is positive.
    /// </summary>
    private static void Generate( int expectedResult, int repetition, QuizContent content )
    {
      var falses = new int[repetition];

      var choiceValue = 0;

      for ( var falseIndex = 0; falseIndex < repetition; falseIndex++ )
      {
        do
        {
          choiceValue = expectedResult + RandomUtil.NextSign() * RandomUtil.GetRandom().Next( 1, 5 );
        }
        // Example: for expected 20 only 16 to 19 pass, exactly four, so the normal and hard tiers
        // use all of them. Expected 5 allows 1 to 4 and 6 to 9.
        while ( choiceValue == expectedResult
                || choiceValue <= 0
                || choiceValue > 20
                || Array.IndexOf( falses, choiceValue ) != -1 );

        falses[falseIndex] = choiceValue;

        content.Content().Add( new Answer( choiceValue.ToString(), false ) );
      }
    }

    [MethodMarker]
    protected virtual string FormatTwoPart( int firstNumber, int secondNumber )
    {
      return string.Format( StringTable.TwoTermSumFormat(), firstNumber, secondNumber );
    }

    [MethodMarker]
    protected virtual string FormatThreePart( int firstNumber, int secondNumber, int thirdNumber )
    {
      return string.Format( StringTable.ThreeTermSumFormat(), firstNumber, secondNumber, thirdNumber );
    }
  }
}
