/*
 * Mutable holder for two values in public fields; equality stays reference-based.
 */
namespace com.peldenia.PC.Util {
    public class Pair<TypeA, TypeB> {
        public TypeA A;
        public TypeB B;
    }
}
