/*
 * Mutable value type holding three public fields of independent types.
 */
namespace com.peldenia.PC.Util
{
	public struct Triplet<TFirst, TSecond, TThird>
	{
		public TFirst First;
		public TSecond Second;
		public TThird Third;
	}
}
