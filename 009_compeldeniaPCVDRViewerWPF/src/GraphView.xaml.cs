using System.Windows;
using System.Windows.Controls;
using com.peldenia.PC.VDR;

namespace com.peldenia.PC.VDR.Viewer.WPF {
    public partial class GraphView : UserControl {
        public GraphView() {
            InitializeComponent();
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(GraphView_DataContextChanged);
        }

        /// <summary>
        /// The DataContext must be a RecordDataProvider, otherwise the cast throws. Clearing it
        /// leaves the old provider still holding the graph.
        /// </summary>
        void GraphView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
            if(this.DataContext != null) {
                Graph graph = (Graph)this.FindName("Graph");
                RecordDataProvider provider = (RecordDataProvider)this.DataContext;
                provider.Graph = graph;
            }
        }
    }
    
}
