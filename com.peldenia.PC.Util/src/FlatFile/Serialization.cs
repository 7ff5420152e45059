/*
 * Writes items to a text stream through a caller's serializer and reads them back lazily through a
 * caller's deserializer. The writer adds no separators between items, so the deserializer must
 * find where each item ends by itself. Reading returns an object that is its own enumerator. Every
 * enumeration therefore shares one position in the reader, and a second foreach continues where
 * the first stopped unless Reset is called.
 */
namespace com.peldenia.PC.Util.FlatFile {
    using System;
    using System.Collections.Generic;
    using System.IO;

    public static class Serialization {
        public static void WriteObjectsToStream<T>(this StreamWriter writer,
                                                   IEnumerable<T> enumerable,
                                                   Func<T, String> serializationDelegate) {
            foreach (var item in enumerable)
                writer.Write(serializationDelegate(item));
            // Flushed once, after the last item, so nothing written stays buffered when the method
            // returns.
            writer.Flush();
        }

        public static IEnumerable<T> ReadObjectsFromStream<T>(this StreamReader reader,
                                                              Func<StreamReader, T> deserializationDelegate) {
            return new ObjectReadEnumerable<T>(reader, deserializationDelegate);
        }

        private sealed class ObjectReadEnumerable<T> : IEnumerable<T>, IEnumerator<T> {
            public ObjectReadEnumerable(StreamReader reader, Func<StreamReader, T> deserializationDelegate) {

                _reader = reader;
                _deserializationDelegate = deserializationDelegate;
            }

            private StreamReader _reader;
            private Func<StreamReader, T> _deserializationDelegate;
            private T _current = default(T);

            #region IEnumerator<T> Members

            public T Current { get { return _current; } }

            /// <summary>
            /// Disposing does nothing and leaves the reader open; the caller still owns it.
            /// </summary>
            public void Dispose() {
            }

            #endregion

            #region IEnumerator Members

            Object System.Collections.IEnumerator.Current { get { return _current; } }
            public bool MoveNext() {
                if (_reader.EndOfStream)
                    return false;

                _current = _deserializationDelegate(_reader);

                // Reading stops at end of stream or when the deserializer returns null. For a
                // value type T the result is never null, so only end of stream stops it.
                return _current != null;
            }

            /// <summary>
            /// Needs a seekable stream, since setting Position on one that cannot seek throws
            /// NotSupportedException.
            /// </summary>
            public void Reset() {
                // The reader's buffer is dropped too, so reading starts again at the beginning.
                _reader.BaseStream.Position = 0;
                _reader.DiscardBufferedData();
            }

            #endregion

            #region IEnumerable<T> Members

            public IEnumerator<T> GetEnumerator() {
                return this;
            }

            #endregion

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
                return this;
            }
        }
    }
}
