/*
 * Maps three phases to new addition quiz objects. The items array holds the same three phases that
 * Resolve handles, and each Resolve call builds a fresh instance, so levels and histories are
 * never shared between calls. Any other phase throws LookupException.
 */
namespace Exercises3;

/// <summary>
/// 足し算の問題の種類ごとに作問クラスを提供する
/// </summary>
internal class ExerciseFactory : Core2.Template
{
	/// <summary>
	/// <see cref="ExerciseFactory"/> クラスのインスタンスを初期化する
	/// </summary>
	public ExerciseFactory()
	{
		this.name = App.Strings.StringTable.ExerciseFactoryName();
		this.description = App.Strings.StringTable.ExerciseFactoryDescription();
		this.items = new Core.Phase[] { Core.Phase.Completed, Core.Phase.Exited, Core.Phase.Resumed };
	}

	/// <summary>
	/// 引数で指定した種類の問題を作問するクラスを返す
	/// </summary>
	/// <param name="p">問題の種類</param>
	public override Core.ITimedItem Resolve(Core.Phase p)
	{
		switch (p)
		{
			// Each case constructs a new object, so a quiz always starts from its own initial
			// level and an empty history.
			case Core.Phase.Completed: { return new ThreeNumberQuiz(); }
			case Core.Phase.Resumed: { return new SumPuzzle(); }
			case Core.Phase.Exited: { return new TripleSumQuiz(); }
			default: { throw new Core2.LookupException(p); }
		}
	}
}
