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
    /// SummaryControl.Settings[row].ValidValues, or with the parameter "Value" the mode in force.
    /// </summary>
    public class SummaryModesConverter : IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            RecordDataProvider provider = values[1] as RecordDataProvider;
            RecordDataProvider.SummaryController.ISetting setting;
            if(!RecordCollectionView.MultibindingIsValid(values) || provider == null || provider.SummaryControl == null
                || !(values[0] is string) || !provider.SummaryControl.Settings.TryGetValue((string)values[0], out setting))
                return null;
            return "Value".Equals(parameter) ? (object)setting.Value : setting.ValidValues;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// A column's time, held in UTC, in local time as the rest of the viewer shows it.
    /// </summary>
    public class LocalTimeConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            return value is DateTime ? (object)((DateTime)value).ToLocalTime() : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
