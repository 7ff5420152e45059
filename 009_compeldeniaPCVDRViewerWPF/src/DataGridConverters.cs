using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace com.peldenia.PC.VDR.Viewer.WPF {
    /// <summary>
    /// A grid cell's text: the row name and the column (a time and its values by row) give
    /// RecordDataProvider.FormatDataValue of that row's value; no value gives no text.
    /// </summary>
    public class CellTextConverter : IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            if(!RecordCollectionView.MultibindingIsValid(values) || !(values[1] is KeyValuePair<DateTime, Dictionary<string, object>>))
                return String.Empty;
            string row = (string)values[0];
            object value;
            if(!((KeyValuePair<DateTime, Dictionary<string, object>>)values[1]).Value.TryGetValue(row, out value) || value == null)
                return String.Empty;
            return RecordDataProvider.FormatDataValue(row, value);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// The summary modes a row offers: the row name and the provider give
    /// SummaryControl.Settings[row].ValidValues.
    /// </summary>
    public class SummaryModesConverter : IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            RecordDataProvider provider = values[1] as RecordDataProvider;
            if(!RecordCollectionView.MultibindingIsValid(values) || provider == null || provider.SummaryControl == null)
                return null;
            RecordDataProvider.SummaryController.ISetting setting;
            return provider.SummaryControl.Settings.TryGetValue((string)values[0], out setting) ? setting.ValidValues : null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
