/*
 * Hosts the multi-bar graph control and defines BarInfo, a mutable record of one bar's horizontal
 * span from X1 to X2 and its raw value. BarInfo keeps the RecordDataProvider it was built with for
 * its whole life.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using com.peldenia.PC.VDR;

namespace com.peldenia.PC.VDR.Viewer.WPF
{
    /// <summary>
    /// Interaction logic for MultibarGraph.xaml
    /// </summary>
    public partial class MultibarGraph : UserControl
    {
        public MultibarGraph()
        {
            InitializeComponent();
        }

        public class BarInfo
        {
            RecordDataProvider _data;
            double _x1 = 0;
            double _x2 = 0;
            Object _value;

            public BarInfo(RecordDataProvider rdp)
            {
                _data = rdp;
            }

            public double X1
            {
                get { return _x1; }
                set { _x1 = value; }
            }

            public double X2
            {
                get { return _x2; }
                set { _x2 = value; }
            }

            public Object Value
            {
                get { return _value; }
                set { _value = value; }
            }

            /// <summary>
            /// Asks the provider again on each read, so after Value changes, the next read returns
            /// the pattern for the new value.
            /// </summary>
            public IValuePattern ValuePattern
            {
                get { return _data.GetValuePattern(_value); }
            }
        }
    }
}
