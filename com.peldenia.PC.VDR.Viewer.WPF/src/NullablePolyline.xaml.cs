/*
 * A user control whose DataContext must be a pair of a value name and its point collections; it
 * exposes that name and looks up its colour in Graph.ColorPalette.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace com.peldenia.PC.VDR.Viewer.WPF
{
    /// <summary>
    /// Interaction logic for NullablePolyline.xaml
    /// </summary>
    public partial class NullablePolyline : UserControl
    {
        public NullablePolyline()
        {
            InitializeComponent();
        }

        public string ValueName
        {
            // Unboxing a null DataContext to this struct throws NullReferenceException, and any
            // other type throws InvalidCastException.
            get { return ((KeyValuePair<string, List<PointCollection>>)DataContext).Key; }
        }

        public Color Color
        {
            get{return Graph.ColorPalette[ValueName];}
        }
    }
}
