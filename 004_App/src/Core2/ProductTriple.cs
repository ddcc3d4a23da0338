namespace Core2;

/// <summary>
/// かけ算の積と因数を保持する構造体
/// </summary>
internal struct ProductTriple
{
	/// <summary>
	/// 積
	/// </summary>
	public int Product;

	/// <summary>
	/// 1 つ目の因数
	/// </summary>
	public int FirstFactor;

	/// <summary>
	/// 2 つ目の因数
	/// </summary>
	public int SecondFactor;

	/// <summary>
	/// 現在のインスタンスが、指定したオブジェクトと等しいかどうかを判断します
	/// </summary>
	/// <param name="p">現在のインスタンスと比較する object</param>
	public override bool Equals(object p)
	{
		if (!(p is ProductTriple))
		{
			return false;
		}

		ProductTriple other = (ProductTriple)p;
		// Unlike FactorPair, all three fields must match in order. 3×4 and 4×3 are separate
		// entries.
		return this.Product == other.Product
			   && this.FirstFactor == other.FirstFactor
			   && this.SecondFactor == other.SecondFactor;
	}

	/// <summary>
	/// 現在のインスタンスのハッシュ コードを返す
	/// </summary>
	/// <returns>このインスタンスのハッシュ コード</returns>
	public override int GetHashCode()
	{
		// The hash uses the same fields in the same order as Equals, so equal values hash alike.
		return ((17 * 31 + this.Product) * 31 + this.FirstFactor) * 31 + this.SecondFactor;
	}

	/// <summary>
	/// このインスタンスの値を <see cref="string" /> に変換します
	/// </summary>
	/// <returns>このインスタンスの値を表す文字列</returns>
	public override string ToString()
	{
		return string.Format(App.Strings.StringTable.ProductTripleFormat(), this.Product, this.FirstFactor, this.SecondFactor);
	}
}
