namespace com.peldenia.PC.Transports.VDR
{
    /// <summary>
    /// The response to a <see cref="GetSeatConfig"/> command containing the VDR's
    /// seat configuration.
    /// </summary>
    public class GetSeatConfigResponse : TransportMessage
    {
        /// <summary>
        /// Parsed once on first read and cached, since Data is not expected to change after
        /// construction.
        /// </summary>
        SeatConfigData _seatConfigData = null;
        internal GetSeatConfigResponse(VDRMessageBase message)
        {
            Data = message.Data;
        }

        /// <summary>
        /// The <see cref="SeatConfigData"/> availible in the VDR.
        /// </summary>
        public SeatConfigData SeatConfigData
        {
            get
            {
                if (_seatConfigData == null) _seatConfigData = SeatConfigData.FromDataBytes(Data);
                return _seatConfigData;
            }
        }
    }
}
