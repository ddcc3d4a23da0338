namespace Core2;

/// <summary>
/// かけ算の因数と積を保持する構造体
/// </summary>
internal struct FactorPair
{
	/// <summary>
	/// 1 つ目の因数
	/// </summary>
	public int FirstFactor;

	/// <summary>
	/// 2 つ目の因数
	/// </summary>
	public int SecondFactor;

	/// <summary>
	/// 積
	/// </summary>
	public int Product;

	/// <summary>
	/// 現在のインスタンスが、指定したオブジェクトと等しいかどうかを判断します。
	/// 因数の順序は区別しない
	/// </summary>
	/// <param name="p">現在のインスタンスと比較する object</param>
	public override bool Equals(object p)
	{
		if (!(p is FactorPair))
		{
			return false;
		}

		FactorPair other = (FactorPair)p;
		// The factors are compared in either order, and Product is not compared. Any pair of the
		// same two numbers counts as already asked.
		return (this.FirstFactor == other.FirstFactor && this.SecondFactor == other.SecondFactor)
			   || (this.FirstFactor == other.SecondFactor && this.SecondFactor == other.FirstFactor);
	}

	/// <summary>
	/// 現在のインスタンスのハッシュ コードを返す
	/// </summary>
	/// <returns>このインスタンスのハッシュ コード</returns>
	public override int GetHashCode()
	{
		// The hash does not depend on field order, like Equals. Equal pairs written in swapped
		// order therefore hash the same.
		return (31 * 17 + (this.FirstFactor + this.SecondFactor)) * 17 + this.FirstFactor * this.SecondFactor;
	}

	/// <summary>
	/// このインスタンスの値を <see cref="string" /> に変換します
	/// </summary>
	/// <returns>このインスタンスの値を表す文字列</returns>
	public override string ToString()
	{
		return string.Format(App.Strings.StringTable.FactorPairFormat(), this.FirstFactor, this.SecondFactor, this.Product);
	}
}
