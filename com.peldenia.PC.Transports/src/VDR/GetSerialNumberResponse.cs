using System.Linq;
using System.Text;
using com.peldenia.PC.Util.IEnumerable;

namespace com.peldenia.PC.Transports.VDR
{
    /// <summary>
    /// The response to a <see cref="GetSerialNumber"/> command contains the vehicle's serial number.
    /// </summary>
    public class GetSerialnumberResponse : TransportMessage
    {
        /// <summary>
        /// The whole payload is the serial number, decoded with the same encoder as the friendly
        /// name.
        /// </summary>
        internal GetSerialnumberResponse(VDRMessageBase message)
        {
            Data = message.Data;
        }

        /// <summary>
        /// The serial number of the vehicle.
        /// </summary>
        public string SerialNumber { get { return VDRMessageBase.ANSI_ENCODER.GetString(Data.ToArray()); } }
    }
}
