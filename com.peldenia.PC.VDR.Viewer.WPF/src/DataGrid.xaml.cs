using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using com.peldenia.PC.VDR;
using System.Windows.Controls.Primitives;

namespace com.peldenia.PC.VDR.Viewer.WPF {
    public partial class DataGrid : UserControl {
        public DataGrid() {
            InitializeComponent();
        }

        // This just works.... magically.
        private void VSP_MouseWheel(object sender, MouseWheelEventArgs e) {
            // Turns vertical wheel movement into a horizontal line scroll, and marks the event
            // handled so the outer controls do not scroll too.
            if(sender is VirtualizingStackPanel) {
                VirtualizingStackPanel vsp = (VirtualizingStackPanel)sender;
                if(e.Delta < 0) {
                    vsp.ScrollOwner.LineRight();
                    e.Handled = true;
                } else {
                    vsp.ScrollOwner.LineLeft();

                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// removes annoying borders and paddings that are added by the system. Intimate knowledge of the ListBox and its control
        /// template required to determine what component needs to be hacked down to make the top borders line up.
        /// </summary>
        private void ListBox_Loaded(object sender, RoutedEventArgs e) {
            ListBox listBox = (ListBox)sender;
            listBox.BorderThickness = new Thickness(0.0);
            // Bd is the border named in the ListBox template; its padding is cleared so the top
            // edge lines up with the row headers.
            object bd = listBox.Template.FindName("Bd", listBox);
            if(bd is Border) {
                Border internalBorder = (Border)bd;
                internalBorder.Padding = new Thickness(0.0);
            }
        }

        private void Summary_Mode_ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // Acts only on a real choice: setting the mode rebuilds the row headers, and WPF then
            // raises this again on the discarded combo, whose DataContext is no longer the row
            // name and which adds nothing.
            if(sender is ComboBox && this.DataContext != null && ((ComboBox)sender).DataContext is string && e.AddedItems.Count > 0) {
                string tag = (string)((ComboBox)sender).DataContext;
                RecordDataProvider dataProvider = (RecordDataProvider)this.DataContext;
                dataProvider.SummaryControl.Settings[tag].Value = (string)e.AddedItems[0];
            }
        }

        private void Close_Row_Button_Click(object sender, RoutedEventArgs e) {
            string name = (string)((Button)sender).Tag;
            RecordDataProvider dataProvider = (RecordDataProvider)this.DataContext;
            // Hiding a row means adding its name to HideRows; the combo box lists hidden rows so
            // they can be restored.
            dataProvider.SummaryControl.HideRows.Add(name);
        }

        private void Row_ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if(sender is ComboBox) {
                string addedItem = (string)((ComboBox)sender).SelectedValue;
                if(addedItem != null) {
                    RecordDataProvider dataProvider = (RecordDataProvider)this.DataContext;
                    // Picking a hidden row from the combo box shows it again.
                    dataProvider.SummaryControl.HideRows.Remove(addedItem);
                }
            }
        }
        
        private void ZoomIn_Button_Click(object sender, RoutedEventArgs e) {
            RecordDataProvider dataProvider = (RecordDataProvider)this.DataContext;
            dataProvider.SummaryControl.Precision.Increase();
        }

        private void ZoomOut_Button_Click(object sender, RoutedEventArgs e) {
            RecordDataProvider dataProvider = (RecordDataProvider)this.DataContext;
            dataProvider.SummaryControl.Precision.Decrease();
        }
        
        private void HorizontalScrollBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            ScrollBar bar = (ScrollBar)sender;
            // The template's own scroll bar is hidden, so this external bar drives the offset.
            ScrollViewer viewer = (ScrollViewer)DataBox.Template.FindName("HorizontalScrollViewer", DataBox);
            viewer.ScrollToHorizontalOffset(bar.Value);
        }

        /// <summary>
        /// Zoom, hide and restore change the columns, the mouse wheel the offset: the bar's range,
        /// steps and position follow each change of the viewer.
        /// </summary>
        private void HorizontalScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e) {
            DataBox_SizeChanged(sender, null);
            HorizontalScrollBar.Value = ((ScrollViewer)sender).HorizontalOffset;
        }

        private void DataBox_SizeChanged(object sender, SizeChangedEventArgs e) {
            ScrollBar horizontalScrollBar = (ScrollBar)this.FindName("HorizontalScrollBar");
            ScrollViewer viewer = (ScrollViewer)DataBox.Template.FindName("HorizontalScrollViewer", DataBox);
            // With no overflow the viewer has nothing to scroll; the maximum is 0 and the bar
            // cannot move.
            if(viewer.ScrollableWidth <= 0) {
                horizontalScrollBar.Maximum = 0;
            } else {
                horizontalScrollBar.Maximum = viewer.ScrollableWidth;
            }
            horizontalScrollBar.ViewportSize = viewer.ViewportWidth;
            
            if(DataBox.Items.Count != 0) {
                // Roughly one item's width per small step, e.g. a scrollable width of 900 over 30
                // items gives 30.
                horizontalScrollBar.SmallChange = viewer.ScrollableWidth / DataBox.Items.Count;
                // A page is one viewport wide; a zero viewport width leaves the step as it was.
                if(viewer.ViewportWidth != 0) {
                    horizontalScrollBar.LargeChange = viewer.ViewportWidth;
                }
            }


        }
    }
}
