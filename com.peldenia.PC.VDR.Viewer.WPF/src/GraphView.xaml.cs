/*
 * Links a graph view to its data: whenever its DataContext is set to a RecordDataProvider, the
 * view gives the provider its named Graph, and each colour key label is painted in its row's
 * palette colour.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using com.peldenia.PC.VDR;

namespace com.peldenia.PC.VDR.Viewer.WPF {
    public partial class GraphView : UserControl {
        public GraphView() {
            InitializeComponent();
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(GraphView_DataContextChanged);
        }

        void GraphView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
            // A cleared DataContext is ignored, so the provider set last keeps its Graph.
            if(this.DataContext != null) {
                Graph graph = (Graph)this.FindName("Graph");
                RecordDataProvider provider = (RecordDataProvider)this.DataContext;
                provider.Graph = graph;
            }
        }

        /// <summary>
        /// A row name of the colour key, on its palette colour as the row's pattern fills it by
        /// default.
        /// </summary>
        void ColorKey_Loaded(object sender, RoutedEventArgs e) {
            TextBlock key = (TextBlock)sender;
            string name = (string)key.DataContext;
            RecordDataProvider provider = (RecordDataProvider)this.DataContext;
            // The pattern is chosen from the row's value in the provider's FirstValue.
            IValuePattern pattern = provider.GetValuePattern(provider.FirstValue[name]);
            key.Background = (Brush)pattern.DefaultFillBrushChooser.Convert(Graph.ColorPalette[name], typeof(Brush), null, CultureInfo.CurrentCulture);
        }
    }
    
}
