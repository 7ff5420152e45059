/*
 * Holds the size of the area a graph is drawn in and derives the plot box from it. ContainerWidth
 * and ContainerHeight are dependency properties whose change callback raises PropertyChanged for
 * GraphBox, so bindings to the box follow either size. One ColorPalette, held in a static field,
 * is shared by every Graph.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;

using com.peldenia.PC.VDR;

namespace com.peldenia.PC.VDR.Viewer.WPF {
    public class Graph : UserControl, INotifyPropertyChanged {
        public static readonly DependencyProperty ContainerWidthProperty = DependencyProperty.Register("ContainerWidth", typeof(double), typeof(Graph), new FrameworkPropertyMetadata(1024.0, ContainerPropertyChanged));

        static void ContainerPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) {
            Graph graph = (Graph)obj;
            graph.OnPropertyChanged("GraphBox");
        }

        public static readonly DependencyProperty ContainerHeightProperty = DependencyProperty.Register("ContainerHeight", typeof(double), typeof(Graph), new FrameworkPropertyMetadata(480.0, ContainerPropertyChanged));

        private static readonly ColorPalette _colorPalette = new ColorPalette();
        public static ColorPalette ColorPalette {
            get { return _colorPalette; }
        }

        public double ContainerWidth {
            get { return (double)GetValue(ContainerWidthProperty); }
            set {
                if(this.ContainerWidth != value)
                    this.SetValue(ContainerWidthProperty, value);
            }
        }

        public double ContainerHeight {
            get { return (double)GetValue(ContainerHeightProperty); }
            set {
                if(this.ContainerHeight != value) {
                    this.SetValue(ContainerHeightProperty, value);
                    OnPropertyChanged("GraphBox");
                }
            }
        }

        public Rect GraphBox {
            // Inset 30 on every side and clamped at zero: the default 1024 by 480 gives a box at
            // (30,30) of 964 by 420, and a width under 60 gives width 0.
            get { return new Rect(30.0, 30.0, Math.Max(0.0, this.ContainerWidth - 60.0), Math.Max(0.0, this.ContainerHeight - 60.0)); ; }
            // Assignments are ignored; the box is always derived from the container size.
            set { return; }
        }

        private void OnPropertyChanged(string propertyName) {
            if(PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
