using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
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

        /// <summary>
        /// A bar covers X1 to X2. It is filled with its value's pattern, tiled: the pattern
        /// geometry (found from this bar, under the view that holds the geometries) filled and
        /// outlined with the brushes that the bar's ValuePattern chooses for the value and the
        /// row's Color.
        /// </summary>
        private void Bar_Loaded(object sender, RoutedEventArgs e) {
            Rectangle bar = (Rectangle)sender;
            MultibarGraph.BarInfo info = (MultibarGraph.BarInfo)bar.DataContext;
            object[] valueAndColor = { info.Value, this.Color };
            bar.Margin = new Thickness(info.X1, 0.0, 0.0, 0.0);
            bar.Width = Math.Max(0.0, info.X2 - info.X1);
            GeometryDrawing pattern = new GeometryDrawing(
                (Brush)info.ValuePattern.FillBrushChooser.Convert(valueAndColor, typeof(Brush), null, CultureInfo.CurrentCulture),
                new Pen((Brush)info.ValuePattern.StrokeBrushChooser.Convert(valueAndColor, typeof(Brush), null, CultureInfo.CurrentCulture), 1.0),
                (Geometry)info.ValuePattern.PatternGeometryChooser.Convert(new object[] { info.Value, this }, typeof(Geometry), null, CultureInfo.CurrentCulture));
            bar.Fill = new DrawingBrush(pattern) { TileMode = TileMode.Tile, Viewport = new Rect(0.0, 0.0, 8.0, 8.0), ViewportUnits = BrushMappingMode.Absolute };
        }
    }
}
