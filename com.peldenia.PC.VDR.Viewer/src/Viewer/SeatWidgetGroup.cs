using System.Windows.Forms;

namespace com.peldenia.PC.VDR.Viewer
{
    /// <summary>
    /// A group of widgets that only comes into play if there is data for the particular seat position.
    /// It is intended to be flexible and work for all seats in a vehicle, regardless of the number of seats.
    /// It will help determine if the seat is used, so that the form doesn't have to do this itself.
    /// 
    /// However, it does also explicitly allow you to show and hide this group of controls.
    /// </summary>
    public class SeatWidgetGroup
    {
        Label _complianceTimeLabel = null;
        PictureBox _seatIcon = null;
        Label _identificationLabel = null;
        Label _violationsCountLabel = null;
        TextBox _identificationTextbox = null;

        bool _installed = false;
        MsgID _seatID;

        public SeatWidgetGroup()
        {
        }

        /// <summary>
        /// All five controls must be set here or through the properties before Tag, Show or Hide is
        /// called. The parameterless constructor leaves them null.
        /// </summary>
        public SeatWidgetGroup(Label complianceTimeLabel, PictureBox seatIcon, Label identificationLabel, Label violationsCountLabel, TextBox identificationTextbox)
        {
            _complianceTimeLabel = complianceTimeLabel;
            _seatIcon = seatIcon;
            _identificationLabel = identificationLabel;
            _violationsCountLabel = violationsCountLabel;
            _identificationTextbox = identificationTextbox;
        }

        public Label ComplianceTimeLabel
        {
            get { return _complianceTimeLabel; }
            set { _complianceTimeLabel = value; }
        }

        public PictureBox SeatIcon
        {
            get { return _seatIcon; }
            set { _seatIcon = value; }
        }

        public Label IdentificationLabel
        {
            get { return _identificationLabel; }
            set { _identificationLabel = value; }
        }

        public Label ViolationsCountLabel
        {
            get { return _violationsCountLabel; }
            set { _violationsCountLabel = value; }
        }

        public TextBox IdentificationTextbox
        {
            get { return _identificationTextbox; }
            set { _identificationTextbox = value; }
        }

        public MsgID SeatID
        {
            get { return _seatID; }
            set { _seatID = value; }
        }

        /// <summary>
        /// Only stored. Nothing in this class reads it, so Show and Hide act whatever its value.
        /// </summary>
        public bool Installed
        {
            get { return _installed; }
            set { _installed = value; }
        }

        /// <summary>
        /// Puts the seat's MsgID on every control, so the seat can be read back from any one
        /// control's Tag.
        /// </summary>
        public void Tag(MsgID msgID)
        {
            _complianceTimeLabel.Tag = msgID;
            _seatIcon.Tag = msgID;
            _identificationLabel.Tag = msgID;
            _violationsCountLabel.Tag = msgID;

            _seatID = msgID;

            _identificationTextbox.Tag = msgID;
        }


        /// <summary>
        /// Leaves the identification textbox as it is, whereas Hide also hides it.
        /// </summary>
        public void Show()
        {
            _complianceTimeLabel.Show();
            _seatIcon.Show();
            _identificationLabel.Show();
            _violationsCountLabel.Show();
        }

        public void Hide()
        {
            _complianceTimeLabel.Hide();
            _seatIcon.Hide();
            _identificationLabel.Hide();
            _violationsCountLabel.Hide();
            _identificationTextbox.Hide();
        }



    }
}
