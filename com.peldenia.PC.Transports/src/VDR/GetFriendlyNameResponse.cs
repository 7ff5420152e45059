using System.Linq;
using System.Text;
using com.peldenia.PC.Util.IEnumerable;

namespace com.peldenia.PC.Transports.VDR
{
    /// <summary>
    /// The response to a <see cref="GetFriendlyName"/> command contains the vehicle's friendly name.
    /// </summary>
    public class GetFriendlyNameResponse : TransportMessage
    {
        /// <summary>
        /// The whole payload is the name, with no length prefix or terminator, so any trailing byte
        /// sent ends up in the string.
        /// </summary>
        internal GetFriendlyNameResponse(VDRMessageBase message)
        {
            Data = message.Data;
        }

        /// <summary>
        /// The friendly name of the vehicle.
        /// </summary>
        public string FriendlyName { get { return VDRMessageBase.ANSI_ENCODER.GetString(Data.ToArray()); } }
    }
}
