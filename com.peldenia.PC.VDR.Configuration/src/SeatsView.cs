/*
 * Provides an editor for a vehicle's seat and switch configuration, built from fourteen SeatView
 * controls and three SwitchView controls (emergency master, service brake, park brake). The
 * constructor gathers them in index order into _seats and _other and routes all of their Selected,
 * Changing and Changed events here: selecting one binds the property grid to its configuration,
 * and any change raises ValueChanged. The static UnavailableSources list is shared by every
 * instance, and assigning it pushes per-position data into each seat and switch. A null switch
 * entry disables that switch and removes it from _other. Merge and LoadXml both call Clear then
 * New before copying data by position, and GetXml writes the same positional layout back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Xml;

namespace com.peldenia.PC.VDR.Configuration
{
    public partial class SeatsView : UserControl, IVehicleSwitches, IXmlElement
    {
        /// <summary>
        /// The contract SeatsView relies on for both seats and switches; a Changing handler that
        /// returns false cancels the change.
        /// </summary>
        public interface ISwitchView
        {
            /// <summary>
            /// Show the control as selected
            /// </summary>
            bool IsSelected { get; set; }

            /// <summary>
            /// This control has been selected by user
            /// </summary>
            event Action<ISwitchView> Selected;

            /// <summary>
            /// This control is changing, optionally cancel the change
            /// </summary>
            event Func<ISwitchView, string, object, bool> Changing;

            /// <summary>
            /// This control has been changed
            /// </summary>
            event Action<ISwitchView> Changed;
        }

        /// <summary>
        /// Index i holds _seat{i}View. The same index is used for UnavailableSources[i + 3], for
        /// XML child position and for the order of Seats.
        /// </summary>
        private List<SeatView> _seats = new List<SeatView>(14);
        /// <summary>
        /// Index 0 is emergency master, 1 service brake and 2 park brake. A slot becomes null while
        /// its switch is unsupported, so code that walks _other checks for null.
        /// </summary>
        private List<SwitchView> _other = new List<SwitchView>(3);
        /// <summary>
        /// Starts as a new SeatView that is in no container and matches no entry in _other, so the
        /// first selection has something to deselect.
        /// </summary>
        private ISwitchView _selectedSwitch = new SeatView();

        public SeatsView()
        {
            // Must run first, because it creates every control field used below.
            InitializeComponent();

            // Each instance subscribes to the shared static event, so one assignment to
            // UnavailableSources updates every SeatsView.
            UnavailableSourcesSet += SeatsView_UnavailableSourcesSet;

            // The add order sets each seat's index to its number, matching CommandIdentifier A
            // through N.
            _seats.Add(_seat0View);
            _seats.Add(_seat1View);
            _seats.Add(_seat2View);
            _seats.Add(_seat3View);
            _seats.Add(_seat4View);
            _seats.Add(_seat5View);
            _seats.Add(_seat6View);
            _seats.Add(_seat7View);
            _seats.Add(_seat8View);
            _seats.Add(_seat9View);
            _seats.Add(_seat10View);
            _seats.Add(_seat11View);
            _seats.Add(_seat12View);
            _seats.Add(_seat13View);

            // This order must match the switch statement in SeatsView_UnavailableSourcesSet, which
            // restores slots 0, 1 and 2 from UnavailableSources indexes 18, 19 and 20.
            _other.Add(_eMasterView);
            _other.Add(_serviceBrakeView);
            _other.Add(_parkBrakeView);

            foreach (var seat in _seats)
            {
                seat.Changed += ISwitchView_Changed;
                seat.Changing += ISwitchView_Changing;
                seat.Selected += ISwitchView_Selected;
            }

            foreach (var o in _other)
            {
                o.Changed += ISwitchView_Changed;
                o.Changing += ISwitchView_Changing;
                o.Selected += ISwitchView_Selected;
            }

            // Applies any sources assigned before this instance existed; it does nothing while the
            // list is null.
            SeatsView_UnavailableSourcesSet();

            // The tooltip is active only while the pointer is over the overlay.
            _transparentControl.MouseLeave += _transparentControl_MouseLeave;
            _transparentControl.MouseEnter += _transparentControl_MouseEnter;
        }

        void _transparentControl_MouseEnter(object sender, EventArgs e)
        {
            _unsupportedToolTip.Active = true;
        }

        void _transparentControl_MouseLeave(object sender, EventArgs e)
        {
            _unsupportedToolTip.Active = false;
        }

        /// <summary>
        /// The overlay follows the park brake view's visibility, so it appears only while the
        /// switch block is shown.
        /// </summary>
        private void SetSwitchToolTip()
        {
            _showUnsupportedTooltip = true;
            _transparentControl.Visible = _parkBrakeView.Visible;
        }

        private void UnsetSwitchToolTip()
        {
            _showUnsupportedTooltip = false;
            _transparentControl.Visible = false;
        }

        /// <summary>
        /// Seats take entries 3 to 16 (seat = i - 3) and switches take entries 18 to 20 (slot = i -
        /// 18); the other entries are not read here. A list with fewer than 21 entries throws.
        /// Example: i = 19 gives _other[1], the service brake.
        /// </summary>
        private void SeatsView_UnavailableSourcesSet()
        {
            if (UnavailableSources != null)
            {
                for (var i = 3; i < 17; i++ )
                {
                    _seats[i - 3].SetUnavailableSources(UnavailableSources[i]);
                }

                // A null entry marks the switch unsupported. If it is selected, selection moves to
                // seat 0; the view is cleared but keeps its earlier visibility, is disabled, and
                // then leaves _other.
                for (var i = 18; i < 21; i++)
                {
                    if (UnavailableSources[i] == null)
                    {
                        if (_other[i - 18]!=null)
                        {
                            // If this switch stays selected, the property grid would keep editing
                            // a switch that no longer appears in _other.
                            if (_other[i - 18] == _selectedSwitch)
                            {
                                _seat0View.Select();
                            }
                            SetSwitchToolTip();
                            var visible = _other[i - 18].Visible;
                            _other[i - 18].Clear();
                            _other[i - 18].Visible = visible;
                            _other[i - 18].Enabled = false;
                        }
                        // Set to null after the checks above, so a second update that also finds
                        // null skips them.
                        _other[i - 18] = null;
                    }
                    else
                    {
                        // Restores the field in case an earlier update had nulled this slot.
                        switch (i)
                        {
                            case 18:
                                _other[0] = _eMasterView;
                                break;
                            case 19:
                                _other[1] = _serviceBrakeView;
                                break;
                            case 20:
                                _other[2] = _parkBrakeView;
                                break;
                        }
                        _other[i - 18].Enabled = true;
                        // Each index calls SetSwitchToolTip or UnsetSwitchToolTip in turn, so the
                        // overlay's final state follows entry 20, the park brake.
                        UnsetSwitchToolTip();
                        _other[i - 18].SetUnavailableSources(UnavailableSources[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Only a seat's Source change is checked; switch changes and other properties always go
        /// through. Returning the dialog result lets the user cancel.
        /// </summary>
        private bool ISwitchView_Changing(ISwitchView sender, string property, object value)
        {
            if (sender is SeatView)
            {
                if (property == "Source")
                {
                    // NONE, VMUX and CAN are exempt from the duplicate check, so several seats may
                    // share them without a warning; any other pin already used by a different seat
                    // asks the user to confirm.
                    if ((SeatSource) value != SeatSource.NONE && (SeatSource) value != SeatSource.VMUX &&
                        (SeatSource) value != SeatSource.CAN &&
                        _seats.Any(seat => seat != sender && seat.EncapsulatedSeatConfig.Source == (SeatSource) value))
                    {
                        var result = MessageBox.Show("Another seat exists with the same pin configuration.\r\nWould you like to continue?", "Redundancy Detected", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        return result == DialogResult.Yes;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Clears the old highlight before storing the new selection, then rebinds the grid and
        /// repaints.
        /// </summary>
        void ISwitchView_Selected(ISwitchView obj)
        {
            if (_selectedSwitch != null)
            {
                _selectedSwitch.IsSelected = false;
            }

            _selectedSwitch = obj;
            BindPropertyGrid();

            Invalidate();
        }

        /// <summary>
        /// In read-only mode the grid stays visible but disabled. Any selection that is not a
        /// SeatView is cast to SwitchView.
        /// </summary>
        private void  BindPropertyGrid()
        {
            _propertyGrid.Enabled = !IsReadOnly;
            _propertyGrid.Visible = true;
            _propertyGrid.PropertySort = PropertySort.NoSort;
            if (_selectedSwitch is SeatView)
            {
                _propertyGrid.SelectedObject = ((SeatView) _selectedSwitch).EncapsulatedSeatConfig;
            }
            else
            {
                _propertyGrid.SelectedObject = ((SwitchView)_selectedSwitch).EncapsulatedSwitchConfig;
            }
        }

        void ISwitchView_Changed(ISwitchView obj)
        {
            BindPropertyGrid();

            // raise changed
            OnSwitchChanged(obj);
        }

        /// <summary>
        /// ValueChanged carries no arguments, so listeners learn only that something changed.
        /// </summary>
        private void OnSwitchChanged(ISwitchView seatView)
        {
            if (ValueChanged != null)
            {
                ValueChanged();
            }
        }

        public event Action ValueChanged;

        /// <summary>
        /// The getter reads seat 0 alone, which holds because the setter writes the same value to
        /// every seat and switch.
        /// </summary>
        public bool IsReadOnly
        {
            get { return _seat0View.IsReadOnly; }
            set
            {
                foreach (var seat in _seats)
                {
                    seat.IsReadOnly = value;
                }
                _parkBrakeView.IsReadOnly = value;
                _serviceBrakeView.IsReadOnly = value;
                _eMasterView.IsReadOnly = value;
            }
        }

        /// <summary>
        /// Lazily yields the fourteen seat configs in index order each time it is enumerated.
        /// </summary>
        public IEnumerable<ISwitch<SeatSource>> Seats
        {
            get { return _seats.Select((seatView) => seatView.EncapsulatedSeatConfig); }
        }

        public IEnumerable<ISwitch<SwitchSource>> Other
        {
            // Always yields three entries, with null in any slot whose switch is unsupported.
            get { return _other.Select(switchView => switchView != null ? switchView.EncapsulatedSwitchConfig : null); }
        }

        /// <summary>
        /// Starts from a reset, visible editor, so a null argument leaves empty but shown controls.
        /// Data is copied by position: fewer than fourteen seats leaves the rest cleared, and more
        /// throws.
        /// </summary>
        public void Merge(IVehicleSwitches switches)
        {
            Clear();
            New();
            if (switches != null)
            {
                if (switches.Seats != null)
                {
                    var s = switches.Seats.ToList();
                    for(var i = 0; i<s.Count; i++)
                    {
                        _seats[i].Merge(s[i]);
                    }
                }

                if (switches.Other != null)
                {
                    var o = switches.Other.ToList();
                    for(var i = 0; i<o.Count; i++)
                    {
                        if(_other[i] != null && o[i] != null)
                            _other[i].Merge(o[i]);
                    }
                }
            }
        }

        public void LoadXml(XmlElement element)
        {
            Clear();
            New();

            // In this flat layout the element's children are the seats themselves, with no switch
            // data.
            if (element.FirstChild.LocalName == "SourceConfig" || element.FirstChild.LocalName=="PinConfig")
            {
                for (var i = 0; i < element.ChildNodes.Count; i++)
                {
                    _seats[i].LoadXml((XmlElement) element.ChildNodes[i]);
                }
                return;
            }

            // In the nested layout, a Seats child fills seats by position and an Other child fills
            // switches.
            foreach (var node in element.ChildNodes)
            {
                var child = node as XmlElement;
                if (child != null)
                {
                    switch (child.LocalName)
                    {
                        case "Seats":
                            for (var i = 0; i < child.ChildNodes.Count; i++)
                            {
                                _seats[i].LoadXml((XmlElement) child.ChildNodes[i]);
                            }
                            break;

                        case "Other":

                            for (var i = 0; i < child.ChildNodes.Count; i++)
                            {
                                // An unsupported slot is skipped but still takes up its position,
                                // so later switches keep their indexes.
                                if (_other[i] != null)
                                {
                                    _other[i].LoadXml((XmlElement) child.ChildNodes[i]);
                                }
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Writes a VehicleSwitches element holding a Seats list and an Other list, each in index
        /// order, which the nested layout in LoadXml reads back.
        /// </summary>
        public XmlElement GetXml(XmlDocument document)
        {
            var vs = document.CreateElement("VehicleSwitches");
            var seats = document.CreateElement("Seats");
            foreach (var seat in _seats)
            {
                seats.AppendChild(seat.GetXml(document));
            }
            vs.AppendChild(seats);
            var other = document.CreateElement("Other");
            // Loading maps children by position, so an unsupported switch keeps its place with an
            // empty SourceConfig.
            foreach (var o in _other)
            {
                other.AppendChild(o != null ? o.GetXml(document) : document.CreateElement("SourceConfig"));
            }
            vs.AppendChild(other);

            return vs;
        }

        /// <summary>
        /// Set to this by New and to null by Clear, so it tells whether a configuration is
        /// currently being edited.
        /// </summary>
        private SeatsView _value;

        public SeatsView Value { get { return _value; } }

        /// <summary>
        /// Resets every child, hides the editor and shows only the add button, then raises
        /// ValueChanged.
        /// </summary>
        public void Clear()
        {
            _value = null;
            foreach (var seat in _seats)
            {
                seat.Clear();
            }
            _parkBrakeView.Clear();
            _serviceBrakeView.Clear();
            _eMasterView.Clear();

            _transparentControl.Visible = false;
            _additionalBox.Visible = false;
            _propertyGrid.Visible = false;
            _addSeatConfigButton.Visible = true;
            _removeButton.Visible = false;


            if (ValueChanged != null)
            {
                ValueChanged();
            }
        }

        /// <summary>
        /// Shows the editor. The overlay appears only if the last unavailability update marked a
        /// switch unsupported, and the remove button is hidden when read-only.
        /// </summary>
        private void New()
        {
            _value = this;

            foreach (var seat in _seats)
            {
                seat.Visible = true;
            }
            _parkBrakeView.Visible = true;
            _serviceBrakeView.Visible = true;
            _eMasterView.Visible = true;
            _transparentControl.Visible = _showUnsupportedTooltip;

            _additionalBox.Visible = true;
            _propertyGrid.Visible = true;
            _addSeatConfigButton.Visible = false;
            _removeButton.Visible = !IsReadOnly;

            if (ValueChanged != null)
            {
                ValueChanged();
            }
        }

        private void _removeButton_Click(object sender, EventArgs e)
        {
            Clear();
        }

        private void _addSeatConfigButton_Click(object sender, EventArgs e)
        {
            New();
        }

        /// <summary>
        /// Shared by all instances, and null until first assigned.
        /// </summary>
        private static IList<IList<object>> _unavailableSources = null;

        /// <summary>
        /// Remembers the overlay state so New can show the overlay again after Clear hid it.
        /// </summary>
        private bool _showUnsupportedTooltip;
    }
}
