/*
 * Builds a SET_SEAT_CONFIG dialog whose payload is the bytes from SeatConfigData.GetBytes, one per
 * seat.
 */
using System.Text;

namespace com.peldenia.PC.Transports.VDR
{
    public class SetSeatConfig : VDRDialogBase
    {
        #region Fields

        #endregion

        #region Public Methods

        public SetSeatConfig(SeatConfigData value)
            : base(value.GetBytes(), CommandValue.SET_SEAT_CONFIG)
        {
           
        }
        #endregion
    }
}
