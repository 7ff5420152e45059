/*
 * Backs the record collection view and offers a check for multi-value converters that fails if any
 * bound value is still DependencyProperty.UnsetValue.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace com.peldenia.PC.VDR.Viewer.WPF
{
    /// <summary>
    /// Interaction logic for RecordCollectionView.xaml
    /// </summary>
    public partial class RecordCollectionView : UserControl
    {
        public RecordCollectionView()
        {
            InitializeComponent();
        }

        static public bool MultibindingIsValid(Object[] values)
        {
            // An empty array gives true, and a null array makes Any throw.
            return !values.Any(value => Object.Equals(value, DependencyProperty.UnsetValue));
        }
    }
}
