/*
 * Declares, nested in DataGrid, a read-only source of rows keyed by DateTime, each value a
 * dictionary, which also exposes its first value and can be enumerated whole.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Collections;
using com.peldenia.PC.VDR;

namespace com.peldenia.PC.VDR.Viewer.WPF {
    public partial class DataGrid : UserControl {
        public interface IGridDataProvider<V> : IEnumerable where V : IDictionary {
            bool Contains(DateTime key);
            IEnumerable<DateTime> Keys { get; }
            IEnumerable<V> Values { get; }
            V this[DateTime key] { get; }
            V FirstValue { get; }
        }
    }
}
