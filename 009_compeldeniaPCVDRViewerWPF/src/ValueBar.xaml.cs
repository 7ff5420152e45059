using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using com.peldenia.PC.VDR;



namespace com.peldenia.PC.VDR.Viewer.WPF {
    public partial class ValueBar : ItemsControl {
        public ValueBar() {
            InitializeComponent();
        }

        public string ValueName {
            get {
                // Only works while the DataContext is a KeyValuePair of name and bar list; any
                // other context makes the cast throw.
                return ((KeyValuePair<string,List<MultibarGraph.BarInfo>>)this.DataContext).Key;
            }
        }

        /// <summary>
        /// Reading the color may create a palette entry for this name.
        /// </summary>
        public Color Color {
            get {
                return Graph.ColorPalette[ValueName];
            }
        }
    }
}
